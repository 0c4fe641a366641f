/*
 * Each frame places this object at the mouse's world position from the main camera, with z set to
 * 0, for the hover triggers that look for a collider named "MouseCollider".
 */
using UnityEngine;

namespace MenuObject
{
    public class MouseCollider : MonoBehaviour
    {
        Vector3 tempVector;

        void Start()
        {

        }
        void Update()
        {
            tempVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tempVector.z = 0;
            transform.position = tempVector;
        }
    }
}
