/*
 * One selectable entry of a drop-down list. A click while the list is open, or a forced call with
 * skipCondition, makes it the controller's chosen option: the previous choice moves back, this
 * option's parent moves to the front, the index is saved, and each behaviour in enableOnChosen is
 * enabled. It takes hover only while its menu is open and not disabled.
 */
using UnityEngine;
using MenuObject.Bases;

namespace MenuObject.DropDownMenu
{
    public class DropOption : HoverPressBase
    {
        public MonoBehaviour[] enableOnChosen;
        
        void Start()
        {
            if (enableOnChosen.Length == 0)
            {
                Debug.LogError("DROPMENU: Please set enableOnChosen to DropOption");
            }
        }

        public override void Clicked()
        {
            // Mouse clicks never skip the open-list check.
            Clicked(false);
        }
        public void Clicked(bool skipCondition)
        {
            if (dropDownController.droppedDown || skipCondition == true)
            {
                // chosenOption is null only before the first choice, which the controller makes
                // from Awake.
                if (dropDownController.chosenOption != null) //just for first call
                {
                    dropDownController.MoveOptionToBack(dropDownController.chosenOption.transform.parent.gameObject);
                }
                dropDownController.chosenOption = this;
                dropDownController.MoveOptionToFront(dropDownController.chosenOption.transform.parent.gameObject);

                dropDownController.AttemptSave();

                for (int a = 0; a < enableOnChosen.Length; a++)
                {
                    enableOnChosen[a].enabled = true;
                }
            }
        }
        public override bool HoverCondition()
        {
            if (dropDownController.disabled)
            {
                return false;
            }
            // A closed list takes no hover, so options can't be clicked until the drop button
            // opens it.
            return dropDownController.droppedDown;
        }
    }
}
