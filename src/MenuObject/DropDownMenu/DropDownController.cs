/*
 * Builds and runs a drop-down menu. Awake has the ControllerOptionsBase on the same object
 * generate options, clones the DropOption template once for each DropValueBase component, restores
 * the saved choice, and closes the list. DropDown spreads the option objects downward in local y,
 * and PullUp collapses them all to y 0, where only the chosen option, pushed forward in z, shows.
 * Disable and Enable shift the whole menu in z and toggle a covering background. An optional
 * DropDownSaver stores the chosen index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MenuObject.DropDownMenu
{
    public class DropDownController : MonoBehaviour
    {
        public string dropMenuName;

        [System.NonSerialized]
        public bool disabled;
        public bool droppedDown;
        [System.NonSerialized]
        public DropOption chosenOption;

        ControllerOptionsBase controllerOptions;
        /// <summary>
        /// Cloned option roots in creation order; an option's index in this list is the ID that is
        /// saved and loaded.
        /// </summary>
        List<GameObject> dropOptions = new List<GameObject>();

        GameObject dropButton;
        public GameObject dropOptionOriginal;

        GameObject disableBG;
        /// <summary>
        /// Background whose alpha and z change as the list opens, closes, or is disabled.
        /// </summary>
        GameObject BG;

        DropDownSaver dropDownSaver;//can be null

        void Awake()
        {
            controllerOptions = GetComponent<ControllerOptionsBase>(); //has to be on it
            if (controllerOptions == null)
            {
                Debug.LogError("DROPMENU: ControllerOption not found, please create one and attach");
            }

            dropButton = transform.FindChild("DropDownButton").gameObject;
            dropOptionOriginal = transform.FindChild("DropOption").gameObject;
            disableBG = transform.FindChild("DisableBG").gameObject;
            BG = transform.FindChild("BG").gameObject;

            dropDownSaver = GetComponent<DropDownSaver>();

            // HoverPressBase compares parent names. The drop button's parent is this object and
            // each option's parent is its numbered clone, so these names keep hover keys apart
            // between menus.
            name = dropMenuName + "Controller";
            dropButton.name = dropMenuName + "DropButton";

            // GenerateOptions runs before the DropValueBase components are collected below, so any
            // values it adds as components become options.
            controllerOptions.GenerateOptions();

            DropValueBase[] dropValues = GetComponents<DropValueBase>();

            for (int a = 0; a < dropValues.Length; a++)
            {
                // Each clone starts at the template's world pose. Setting the parent keeps that
                // pose, and DropDown and PullUp later set only local y.
                GameObject _dropOption = (GameObject)Instantiate(dropOptionOriginal, dropOptionOriginal.transform.position, dropOptionOriginal.transform.rotation);
                _dropOption.name = dropMenuName + "Option" + a;
                _dropOption.transform.parent = transform;
                dropOptions.Add(_dropOption);

                DropOption dropOption = _dropOption.GetComponentInChildren<DropOption>();
                // Each option must be wired to this controller before any click or hover, since
                // DropOption reads dropDownController in Clicked and HoverCondition.
                dropOption.dropDownController = this;

                controllerOptions.SetupOption(_dropOption, dropValues[a]);
            }
            // Destroy takes effect at the end of the frame, after all clones have been made.
            Destroy(dropOptionOriginal);

            int dropID = 0;
            if (dropDownSaver != null)
            {
                dropID = dropDownSaver.LoadDropID();
            }
            // Example: a saved index of 5 with three options is clamped to 2.
            if (dropID >= dropOptions.Count)
            {
                dropID = dropOptions.Count - 1;//there might be some junk in save that isn't relevent anymore
            }

            // Passing true applies the choice while the list is still closed. Clicked also calls
            // AttemptSave, which writes the clamped index back.
            dropOptions[dropID].transform.GetComponentInChildren<DropOption>().Clicked(true);//skip condition found

            //set for the wallpaper setup
            MoveMenuOnZ(-1);
            // The -1 before this call cancels PullUp's +1 in z, so the menu ends Awake at its
            // placed z, closed, with BG at 0.3 alpha and 0.56 nearer in z.
            PullUp();
        }

        /// <summary>
        /// Finds the chosen option's root among the clones and saves that index. Without a
        /// DropDownSaver it does nothing; otherwise chosenOption must be set.
        /// </summary>
        public void AttemptSave()
        {
            if (dropDownSaver != null)
            {
                for (int a = 0; a < dropOptions.Count; a++)
                {
                    if (chosenOption.transform.parent.gameObject == dropOptions[a])
                    {
                        dropDownSaver.SaveDropID(a);
                        return; //somewhat redundant process but go save me :)
                    }
                }
            }
        }

        public void DropDown()
        {
            // The -1 here and the +1 in PullUp pair up, so callers check droppedDown first to
            // avoid stacking shifts.
            MoveMenuOnZ(-1);
            Vector3 pos;
            float optionHeight = dropOptions[0].transform.FindChild("DropOptionBG").transform.localScale.z;
            for (int a = 0; a < dropOptions.Count; a++)
            {
                pos = dropOptions[a].transform.localPosition;
                // Example: with an option height of 0.3, options sit at y -0.1, -0.4, -0.7 and so
                // on. The height is read from the first clone's DropOptionBG z scale.
                pos.y = (a * -optionHeight) + -0.1f;
                dropOptions[a].transform.localPosition = pos;
            }
            droppedDown = true;
            // Open means BG is opaque and 0.56 back; closed means 0.3 alpha and 0.56 forward.
            SetBGAlphaTo(1);
            MoveBGBack();
        }
        public void PullUp()
        {
            MoveMenuOnZ(1);
            Vector3 pos;
            for (int a = 0; a < dropOptions.Count; a++)
            {
                pos = dropOptions[a].transform.localPosition;
                pos.y = 0;
                dropOptions[a].transform.localPosition = pos;
            }
            droppedDown = false;
            BGAlphad();
            MoveBGForward();
        }
        public void Disable()
        {
            // The guard makes each state change shift z only once; Enable undoes the 5-unit shift
            // and the BG move made by Disable.
            if (!disabled)
            {
                disabled = true;
                MoveMenuOnZ(5);
                disableBG.renderer.enabled = true;
                SetBGAlphaTo(1);
                MoveBGForward();
            }
        }
        public void Enable()
        {
            if (disabled)
            {
                disabled = false;
                MoveMenuOnZ(-5);
                disableBG.renderer.enabled = false;
                BGAlphad();
                MoveBGBack();
            }
        }

        /// <summary>
        /// All z moves here are relative to the current position, so their order and pairing decide
        /// where the menu ends up.
        /// </summary>
        void MoveMenuOnZ(float amount)
        {
            Vector3 pos = transform.localPosition;
            pos.z += amount;
            transform.localPosition = pos;
        }
        void MoveBGForward()
        {
            MoveBG(-.56f);
        }
        void MoveBGBack()
        {
            MoveBG(.56f);
        }
        void BGAlphad()
        {
            SetBGAlphaTo(.3f);
        }
        void MoveBG(float amount)
        {
            Vector3 pos = BG.transform.localPosition;
            pos.z += amount;
            BG.transform.localPosition = pos;
        }
        /// <summary>
        /// renderer.material gives this renderer its own material instance, so the alpha change
        /// affects only this BG.
        /// </summary>
        void SetBGAlphaTo(float amount)
        {
            Color col = BG.renderer.material.color;
            col.a = amount;
            BG.renderer.material.color = col;
        }

        /// <summary>
        /// The chosen option sits at local z -0.5 and the others at 0, so it shows in front when
        /// all options are collapsed to y 0.
        /// </summary>
        public void MoveOptionToFront(GameObject option)
        {
            Vector3 pos = option.transform.localPosition;
            pos.z = -.5f;
            option.transform.localPosition = pos;
        }
        public void MoveOptionToBack(GameObject option)
        {
            Vector3 pos = option.transform.localPosition;
            pos.z = 0;
            option.transform.localPosition = pos;
        }
    }
}
