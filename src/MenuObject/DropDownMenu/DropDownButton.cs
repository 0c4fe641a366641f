/*
 * The button that opens its parent DropDownController's list when clicked while the list is
 * closed, and closes it on any later left click. clickedButton stops the opening click from
 * closing the list again in the same LateUpdate, because Clicked runs inside LateUpdateActions
 * before the close check.
 */
using UnityEngine;
using MenuObject.Bases;

namespace MenuObject.DropDownMenu
{
    public class DropDownButton : HoverPressBase
    {
        bool clickedButton;

        void Awake()
        {
            dropDownController = transform.parent.GetComponent<DropDownController>();
        }
        new void LateUpdate()
        {
            LateUpdateActions();

            if (Input.GetMouseButtonDown(0) && dropDownController.droppedDown && !clickedButton)
            {
                dropDownController.PullUp();
            }
            clickedButton = false;
        }
        public override void Clicked()
        {
            if (!dropDownController.droppedDown)
            {
                dropDownController.DropDown();
                clickedButton = true;
            }
        }
        public override bool HoverCondition()
        {
            // A disabled menu takes no hover, so its button can't be clicked open.
            if (dropDownController.disabled)
            {
                return false;
            }
            return true;
        }
    }
}
