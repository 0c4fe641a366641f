/*
 * When enabled, resets the startup controls to their defaults once, then disables itself.
 */
using UnityEngine;

public class ResetToDefaults : MonoBehaviour
{
	public StartupControls startupController;

	void Update()
	{
		if (enabled == true)
		{
			startupController.ResetControlsToDefault();
			enabled = false;
		}
	}
}
