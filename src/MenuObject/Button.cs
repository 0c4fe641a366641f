/*
 * A menu button that enables each behaviour in enableOnClicked when clicked. If
 * waitBeforeClickable is positive, clicks are ignored until a coroutine has waited that many
 * seconds after Awake.
 */
using UnityEngine;
using System.Collections;
using MenuObject.Bases;

namespace MenuObject
{
    public class Button : HoverPressBase
    {
        public float waitBeforeClickable;
        bool canBePressed;

        public MonoBehaviour[] enableOnClicked;

        void Awake()
        {
            canBePressed = false;
            // Zero or a negative wait makes the button clickable at once, without a coroutine.
            if (waitBeforeClickable > 0)
            {
                StartCoroutine(WaitBeforeClickable());
            }
            else
            {
                canBePressed = true;
            }
        }
        IEnumerator WaitBeforeClickable()
        {
            yield return new WaitForSeconds(waitBeforeClickable);
            canBePressed = true;
        }

        public override void Clicked()
        {
            if (canBePressed)
            {
                // Clicking only sets enabled to true; nothing here disables those behaviours
                // again.
                for (int a = 0; a < enableOnClicked.Length; a++)
                {
                    enableOnClicked[a].enabled = true;
                }
            }
        }
        public override bool HoverCondition()
        {
            return true;
        }
    }
}
