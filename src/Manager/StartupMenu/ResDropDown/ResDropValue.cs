/*
 * Drop-down value holding one resolution as a Rect, using its width and height.
 */
using UnityEngine;

using MenuObject.DropDownMenu;

namespace Manager.StartupMenu.ResDropDown
{
	public class ResDropValue : DropValueBase 
	{
		public Rect resolution;
	}
}
