/*
 * Enables each behaviour in toEnable once, either after delay seconds through a coroutine Start,
 * or earlier on any key or mouse press if skipOnAnythingPressed is set. enablingStarted stops
 * whichever trigger comes second from repeating the work.
 */
using UnityEngine;
using System.Collections;

namespace Scripts
{
    public class EnableAfterTime : MonoBehaviour
    {
        public float delay;
        public bool skipOnAnythingPressed;

        public MonoBehaviour[] toEnable;
        bool enablingStarted;

        IEnumerator Start()
        {
            yield return new WaitForSeconds(delay);
            Enabling();
        }
        void Update()
        {
            // Input.anyKeyDown also counts mouse buttons, so a click skips the wait too.
            if (skipOnAnythingPressed && Input.anyKeyDown)
            {
                Enabling();
            }
        }
        void Enabling()
        {
            if (!enablingStarted)
            {
                enablingStarted = true;
                for (int a = 0; a < toEnable.Length; a++)
                {
                    toEnable[a].enabled = true;
                }
            }
        }
    }
}
