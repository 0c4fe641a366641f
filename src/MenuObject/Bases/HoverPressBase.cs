/*
 * Shared base for menu items that highlight under the mouse and react to left clicks. A trigger
 * collider named "MouseCollider" entering an item stores the item's parent name in
 * G.dropDownHovering when HoverCondition allows, and leaving clears it to "NULL". Each LateUpdate,
 * the item whose parent name matches calls Clicked on a left-button press and shows hoverColor.
 * Every other item shows regularColor.
 */
using UnityEngine;
using MenuObject.DropDownMenu;

namespace MenuObject.Bases
{
    public abstract class HoverPressBase : MonoBehaviour
    {
        [System.NonSerialized]
        public DropDownController dropDownController;//can be null if it's not a drop down system

        public Color regularColor = new Color(.5f, .5f, .5f);
        public Color hoverColor = new Color(.4f, .4f, .4f);

        public abstract void Clicked();
        public abstract bool HoverCondition();

        private void CallHovered()
        {
            if (HoverCondition())
            {
                // Items are matched by parent name, so items under parents with the same name
                // highlight and click together.
                G.dropDownHovering = transform.parent.name; //hacked
            }
        }

        void LateUpdate()
        {
            LateUpdateActions();
        }
        public void LateUpdateActions()
        {
            // Clicked runs before the colour update, so a Clicked that changes hover state takes
            // effect on the colour in the same call.
            if (G.dropDownHovering == transform.parent.name && Input.GetMouseButtonDown(0))
            {
                Clicked();
            }
            if (G.dropDownHovering == transform.parent.name && renderer.material.color != hoverColor)
            {
                ChangeColour(hoverColor);
            }
            else if (G.dropDownHovering != transform.parent.name)
            {
                ChangeColour(regularColor);
            }
        }

        void OnTriggerEnter(Collider col)
        {
            if (col.name == "MouseCollider")
            {
                CallHovered();
            }
        }
        void OnTriggerExit(Collider col)
        {
            // Clears only when this item is the one recorded, so leaving it does not erase a hover
            // that another item has already taken.
            if (col.name == "MouseCollider" && G.dropDownHovering == transform.parent.name)
            {
                G.dropDownHovering = "NULL";
            }
        }

        void ChangeColour(Color color)
        {
            renderer.material.color = color;
        }
    }
}
