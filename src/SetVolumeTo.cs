using UnityEngine;

public class SetVolumeTo : MonoBehaviour {

	public GameObject audioSource;
	public float toVolume;
	public float pitch;
	public float time;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
		// Starts one audio fade, then disables itself; re-enabling starts another.
		if (enabled) {
			iTween.AudioTo(audioSource, toVolume, pitch ,time);
			enabled = false;
		}
	}
}
