/*
 * Drop-down value holding one WindowType for the window-type list.
 */
using UnityEngine;

using MenuObject.DropDownMenu;

namespace Manager.StartupMenu.WinDropDown
{
	public class WinDropValue : DropValueBase 
	{
		public WindowType windowType;
	}
}
