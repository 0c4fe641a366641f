/*
 * Each frame while its renderer is visible, turns the object to face the way the main camera
 * faces. Any axis whose flag is off keeps the Euler angle it had before the turn.
 */
using UnityEngine;

public class BillboardToCamera : MonoBehaviour
{
    public bool billboardX = true;
    public bool billboardY = true;
    public bool billboardZ = true;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (renderer.isVisible)
        {
            Vector3 angle = transform.rotation.eulerAngles;
            // Subtracting the camera's back vector adds its forward vector, so the object looks
            // along the camera's view direction, using the camera's up.
            transform.LookAt(transform.position - Camera.main.transform.rotation * Vector3.back, Camera.main.transform.rotation * Vector3.up);

            if (billboardX)
            {
                angle.x = transform.rotation.eulerAngles.x;
            }
            if (billboardY)
            {
                angle.y = transform.rotation.eulerAngles.y;
            }
            if (billboardZ)
            {
                angle.z = transform.rotation.eulerAngles.z;
            }
            transform.rotation = Quaternion.Euler(angle);
        }
    }
}
