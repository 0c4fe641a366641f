/*
 * Shared resolution and window-type choice; Awake resets it to 800 x 600 windowed.
 */
using UnityEngine;

public class ResolutionOptions : MonoBehaviour 
{
	public Rect resolution;
	public WindowType windowType;
	
	void Awake () 
	{
        resolution = new Rect(0, 0, 800, 600);
        windowType = WindowType.Windowed;
	}
}
