/*
 * A remappable input binding that is either a keyboard key or one direction of a named Input axis.
 * It answers pressed, held and up queries against Unity's Input. It can copy another binding or
 * save and load all its fields in PlayerPrefs under a caller-chosen key prefix. RemoveNotUsedWords
 * shortens key names for display.
 */
using System;
using UnityEngine;

public class InputClass {

	public enum InputTypes {
		Button,
		Axis
	}

	public string inputName;
	public InputTypes type;
	public KeyCode keyCode;
	public string axisName;
	public bool axisIsPositive;
	
	/// <summary>
	/// An axis counts as held once its value reaches this magnitude in the binding's direction.
	/// </summary>
	float axisHeldThresh = 0.5f;
	
	public InputClass (string inputName, KeyCode keyCode) {
		this.inputName = inputName;
		this.keyCode = keyCode;
		type = InputTypes.Button;
	}
	public InputClass (string name, string axisName, bool axisIsPositive) {
		inputName = name;
		// KeyCode 0 is KeyCode.None, so axis bindings carry no key.
		keyCode = (KeyCode)0;
		this.axisName = axisName;
		this.axisIsPositive = axisIsPositive;
		type = InputTypes.Axis;
	}
	/// <summary>
	/// The type keeps its default, Button, with KeyCode 0.
	/// </summary>
	public InputClass () {
		inputName = "...";
	}
	
	/// <summary>
	/// Only buttons support a press edge. Axis bindings log an error and report false.
	/// </summary>
	public bool IsDown () {
		if ( type == InputTypes.Button ) {
			return Input.GetKeyDown(keyCode);
		} else if ( type == InputTypes.Axis ) {
			Debug.LogError("Attempting to call IsDown on Axis, invalid (notsetup)");
			return false;
		}
		return false;
	}
	
	public bool IsHeld () {
		if ( type == InputTypes.Button ) {
			return Input.GetKey(keyCode);
		} else if ( type == InputTypes.Axis ) {
			// For a negative binding, -0.7 counts as held and -0.3 does not.
			if ( (axisIsPositive && Input.GetAxis(axisName) >= axisHeldThresh)
			    || (!axisIsPositive && Input.GetAxis(axisName) <= -axisHeldThresh) 
			) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// For buttons this means "not currently held", not a release edge. For axes it is the exact
	/// complement of IsHeld.
	/// </summary>
	public bool IsUp () {
		if ( type == InputTypes.Button ) {
			return !Input.GetKey(keyCode);
		} else if ( type == InputTypes.Axis ) {
			if ( (axisIsPositive && Input.GetAxis(axisName) < axisHeldThresh)
    			|| (!axisIsPositive && Input.GetAxis(axisName) > -axisHeldThresh) 
			) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}
	
	public float GetAxis () {
		if ( type == InputTypes.Axis ) {
			return Input.GetAxis(axisName);
		} else {
			Debug.LogError("Attempting to get axis, from non-axis input");
			return 0;
		}
	}

	public static string[] startingWordsNotToShow = new string[] {
		"Keypad",
		"Alpha",
		"Joystick"
	};
	
	/// <summary>
	/// Strips the first matching prefix, ignoring case, only if the name is longer than the prefix.
	/// For example, "Alpha1" becomes "1" and "JoystickButton0" becomes "Button0", while "Alpha"
	/// alone is unchanged.
	/// </summary>
	public static string RemoveNotUsedWords ( string inputName ) {
		for ( int a = 0; a < startingWordsNotToShow.Length; a++ ) {
			if ( inputName.Length > startingWordsNotToShow[a].Length ) {
				if ( inputName.Substring(0, startingWordsNotToShow[a].Length).ToLower()
				    == startingWordsNotToShow[a].ToLower() 
				) {
					return inputName.Substring(startingWordsNotToShow[a].Length, inputName.Length - startingWordsNotToShow[a].Length);
				}
			}
		}
		return inputName;
	}
	
	public void CopyInputToThis ( InputClass input ) {
		inputName = input.inputName;
		type = input.type;
		keyCode = input.keyCode;
		axisName = input.axisName;
		axisIsPositive = input.axisIsPositive;
		// Copies the private threshold as well, so the copy behaves the same.
		axisHeldThresh = input.axisHeldThresh;
	}

	
	// Other 

	public void SetToPlayerPrefs ( string prefKey ) {
		// Keys are prefKey followed by a suffix such as "_name" or "_type". Enums are stored as
		// their ints.
		PlayerPrefs.SetString(prefKey+"_name", inputName);
		PlayerPrefs.SetInt(prefKey+"_type", (int)type);
		PlayerPrefs.SetInt(prefKey+"_keyCode", (int)keyCode);
		PlayerPrefs.SetString(prefKey+"_axisName", axisName);
		PlayerPrefs.SetInt(prefKey+"_axisIsPositive", axisIsPositive ? 1 : 0);
		PlayerPrefs.SetFloat(prefKey+"_axisHeldThresh", axisHeldThresh);
	}
	
	public void LoadFromPlayerPrefs ( string prefKey ) {
		inputName = PlayerPrefs.GetString(prefKey+"_name");
		type = (InputTypes)PlayerPrefs.GetInt(prefKey+"_type");
		keyCode = (KeyCode)PlayerPrefs.GetInt(prefKey+"_keyCode");
		axisName = PlayerPrefs.GetString(prefKey+"_axisName");
		axisIsPositive = (PlayerPrefs.GetInt(prefKey+"_axisIsPositive") == 1)
			? true : false;
		// PlayerPrefs returns 0 for a missing key, so loading a prefix never saved sets the
		// threshold to 0, the type to Button and the key to None.
		axisHeldThresh = PlayerPrefs.GetFloat(prefKey+"_axisHeldThresh");
	}
	
}
