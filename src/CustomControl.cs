using UnityEngine;

/// <summary>
/// A named control with two bindings, or a divider heading the controls below it.
/// </summary>
public class CustomControl
{
	public enum ControlTypes
	{
		Normal,
		Divider
	}

	public string controlName;
	public ControlTypes type;
	public InputClass firstInput = new InputClass();
	public InputClass secondInput = new InputClass();

	/// <summary>
	/// Copies into this control's own inputs, so whoever holds them sees the change.
	/// </summary>
	public void CopyControlToThis(CustomControl control)
	{
		controlName = control.controlName;
		type = control.type;
		firstInput.CopyInputToThis(control.firstInput);
		secondInput.CopyInputToThis(control.secondInput);
	}

	public void SetToPlayerPrefs()
	{
		PlayerPrefs.SetInt(controlName + "_controlType", (int)type);
		firstInput.SetToPlayerPrefs(controlName + "_first");
		secondInput.SetToPlayerPrefs(controlName + "_second");
	}

	/// <summary>
	/// False when nothing was saved under this control's name.
	/// </summary>
	public bool LoadFromPlayerPrefs()
	{
		if (!PlayerPrefs.HasKey(controlName + "_controlType"))
		{
			return false;
		}
		type = (ControlTypes)PlayerPrefs.GetInt(controlName + "_controlType");
		firstInput.LoadFromPlayerPrefs(controlName + "_first");
		secondInput.LoadFromPlayerPrefs(controlName + "_second");
		return true;
	}
}
