using UnityEngine;

public class MoveTo : MonoBehaviour {
	
	
	public GameObject theObject;
	public Vector3 target;
	public float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {				
		// Moves once by target, relative to the current position, then disables itself.
		if (enabled) {
			iTween.MoveBy(theObject, target, time);
			enabled = false;
		}
	}
	
	
	
}
