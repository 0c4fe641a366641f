/*
 * Makes this object trail another object's path with a time lag. While following, each physics
 * step records the target's position, and once the buffer covers delay seconds the object jumps to
 * the oldest recorded position. When following switches on, an iTween move toward the target
 * starts first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowBehind : MonoBehaviour
{
    public bool followingEh;
    public GameObject toFollow;
    bool oldFollowingEh;

    public float delay;
    List<Vector3> positionAtDelay = new List<Vector3>();
        

    void Start()
    {
        Changed();
    }
    void FixedUpdate()
    {
        if (oldFollowingEh != followingEh)
        {
            Changed();
        }

        if (followingEh)
        {
            positionAtDelay.Add(toFollow.transform.position);
            // With fixedDeltaTime 0.02 and delay 0.5, the first move comes on the 25th sample;
            // after that one sample is added and one removed per step, so the lag stays at 25
            // steps.
            if (positionAtDelay.Count * Time.fixedDeltaTime >= delay)
            {
                transform.position = positionAtDelay[0];
                positionAtDelay.RemoveAt(0);
            }
        }

        oldFollowingEh = followingEh;
    }

    void Changed()
    {
        if (followingEh)
        {
            iTween.MoveTo(gameObject, toFollow.transform.position, .5f);
        }
    }
}
