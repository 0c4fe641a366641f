/*
 * Copies another object's rotation after a delay. One rotation is buffered per physics step, and
 * once the buffer spans delay seconds the oldest entry is applied. Any axis whose follow flag is
 * off keeps this object's own current Euler angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowBehindRotation : MonoBehaviour
{
    public GameObject toFollow;
    bool oldFollowingEh;
    public bool followX = true;
    public bool followY = true;
    public bool followZ = true;

    public float delay;
    List<Quaternion> rotationAtDelay = new List<Quaternion>();

    void Start()
    {
    }
    void FixedUpdate()
    {
        rotationAtDelay.Add(toFollow.transform.rotation);
        // The check is count times step length, so with delay 0 or less every sample is applied on
        // the same step it is recorded.
        if (rotationAtDelay.Count * Time.fixedDeltaTime >= delay)
        {
            transform.rotation = Quaternion.Euler(new Vector3(
                followX ? rotationAtDelay[0].eulerAngles.x : transform.rotation.eulerAngles.x,
                followY ? rotationAtDelay[0].eulerAngles.y : transform.rotation.eulerAngles.y,
                followZ ? rotationAtDelay[0].eulerAngles.z : transform.rotation.eulerAngles.z));
            rotationAtDelay.RemoveAt(0);
        }
    }
}
