/*
 * Fills the resolution drop-down with the sizes the display reports. GenerateOptions adds one
 * ResDropValue component per reported resolution to this object. SetupOption copies a value's
 * resolution into the option object's ResDropValue and labels the option, e.g. "1920 x 1080".
 */
using UnityEngine;

using MenuObject.DropDownMenu;

namespace Manager.StartupMenu.ResDropDown
{
	public class ResControllerOption : ControllerOptionsBase 
	{
		public override void GenerateOptions()
		{
			Resolution[] resolutions = Screen.resolutions;
			foreach(Resolution res in resolutions)
			{
				ResDropValue dropValue = gameObject.AddComponent<ResDropValue>();
				// Only width and height carry the resolution; x and y stay zero.
				dropValue.resolution = new Rect(0, 0, res.width, res.height);
			}
		}
		
		public override void SetupOption(GameObject option, DropValueBase dropValue)
		{
			ResDropValue output = option.GetComponentInChildren<ResDropValue>();
			ResDropValue input = (ResDropValue)dropValue;
			output.resolution = input.resolution;
			option.transform.FindChild("DropOptionText").GetComponent<TextMesh>().text = input.resolution.width + " x " + input.resolution.height;
		}
	}
}
