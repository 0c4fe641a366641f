/*
 * A static table gives the default bindings, each Normal entry labelled with its keys' names;
 * SetupControlsForUse rebuilds the name index from the controls array, which must be set before
 * the call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The controls in use. Game code finds a control by name in controlsByName.
/// </summary>
public class ManagerControls : MonoBehaviour
{
	/// <summary>
	/// The Divider entry only heads a group, so SetupControlsForUse leaves it out of the index.
	/// </summary>
	public static CustomControl[] defaults = new CustomControl[]
	{
		new CustomControl { controlName = "Movement", type = CustomControl.ControlTypes.Divider },
		Normal("Up", KeyCode.W, KeyCode.UpArrow),
		Normal("Down", KeyCode.S, KeyCode.DownArrow),
		Normal("Left", KeyCode.A, KeyCode.LeftArrow),
		Normal("Right", KeyCode.D, KeyCode.RightArrow),
		Normal("Use", KeyCode.E, KeyCode.Alpha1)
	};

	public CustomControl[] controls;
	public Dictionary<string, CustomControl> controlsByName = new Dictionary<string, CustomControl>();

	static CustomControl Normal(string name, KeyCode first, KeyCode second)
	{
		return new CustomControl
		{
			controlName = name,
			firstInput = new InputClass(first.ToString(), first),
			secondInput = new InputClass(second.ToString(), second)
		};
	}

	public void SetupControlsForUse()
	{
		// Clearing first drops names no longer in controls; a repeated name keeps the later entry.
		controlsByName.Clear();
		for (int i = 0; i < controls.Length; i++)
		{
			if (controls[i].type == CustomControl.ControlTypes.Normal)
			{
				controlsByName[controls[i].controlName] = controls[i];
			}
		}
	}
}
