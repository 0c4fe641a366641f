/*
 * Loads the saved volume into the value bar, or 0.5 if none is saved, and applies the bar's value
 * as the global listener volume each frame.
 */
using UnityEngine;

public class VolumeSlider : MonoBehaviour
{
	public ValueBarValue volumeValue;
	
	void Awake()
	{
		volumeValue.theFloat = PlayerPrefs.GetFloat(volumeValue.saveID, .5f);
	}
	
	void Update()
	{
		AudioListener.volume = volumeValue.theFloat;
	}
}
