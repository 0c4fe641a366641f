/*
 * Once enabled, waits delayInFrames end-of-frame steps, then loads the scene named sceneToGoTo and
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class GoToScene : MonoBehaviour {

	public string sceneToGoTo;
	public int delayInFrames;
	/// <summary>
	/// Never reset, so only one load starts per instance.
	/// </summary>
	bool calledFunc = false;
	
	void Update () {
		if (enabled && calledFunc == false) {
			StartCoroutine(goToScene());
			calledFunc = true;
		}	
	}
	
	IEnumerator goToScene() {
		for (int i = 0; i < delayInFrames; i++) {
			yield return new WaitForEndOfFrame();
		}
		
		Application.LoadLevel(sceneToGoTo);

		enabled = false;
	}
}
