/*
 * Fills the window-type drop-down and keeps the resolution drop-down in step with the choice.
 * Awake finds the shared ResolutionOptions on the StartupOptions object and the drop-down on
 * resolutionController. Update then reads the chosen window type each frame. GenerateOptions adds
 * one WinDropValue per WindowType member. SetupOption copies a value into the option object and
 * labels the option with the enum name.
 */
using UnityEngine;

using MenuObject.DropDownMenu;

namespace Manager.StartupMenu.WinDropDown
{
	public class WinControllerOption : ControllerOptionsBase 
	{
		ResolutionOptions option;
		DropDownController resDropController;
		
		void Awake()
		{
			option = GameObject.Find ("StartupOptions").GetComponent<ResolutionOptions>();
			resDropController = GameObject.Find ("resolutionController").GetComponent<DropDownController>();
		}
		
		void Update()
		{
			// The resolution list is disabled only for Maximized and enabled again for every
			// other window type.
			if(resDropController.disabled == true)
			{
				// Enable and Disable are called only when the state has to change, not on every
				// frame.
				if(option.windowType != WindowType.Maximized)
				{ resDropController.Enable(); }
			}
			else
			{ if(option.windowType == WindowType.Maximized)
				{ resDropController.Disable(); } }
		}
		
		public override void GenerateOptions()
		{
			// Enum.GetValues returns the members sorted by their underlying values, so the options
			// appear in that order.
			System.Array values = System.Enum.GetValues(typeof(WindowType));
			foreach(WindowType winType in values)
			{
				WinDropValue dropValue = gameObject.AddComponent<WinDropValue>();
				dropValue.windowType = winType;
			}
		}
		
		public override void SetupOption(GameObject option, DropValueBase dropValue)
		{
			WinDropValue output = option.GetComponentInChildren<WinDropValue>();
			WinDropValue input = (WinDropValue)dropValue;
			output.windowType = input.windowType;
			// The label is the member name exactly as declared, e.g. "FullScreen".
			option.transform.FindChild("DropOptionText").GetComponent<TextMesh>().text = output.windowType.ToString();
		}
	}
}
