/*
 * Plays a falling sound on Start. On its first trigger contact it plays an impact, spawns an
 * effect, shakes the camera, damages the player by 2, then self-destructs.
 */
using UnityEngine;
using System.Collections;

public class WarShake : MonoBehaviour {
	private bool shook = false;

	void Start () {
		G.soundManager.OneShot(G.soundManager.JumpOutOfSky);
	}

	void Update () {
	
	}

	void OnTriggerEnter(){
		// shook keeps later trigger contacts from repeating the impact.
		if(shook == false){
			shook = true;
			StartCoroutine(Shake());
		}
	}

	IEnumerator Shake(){
		G.soundManager.OneShot(G.soundManager.ImpactGround);
		G.Managers.Effects.GenMiscEffect("GroundImpact", transform.position);
		G.cameraController.Shake(Vector2.one * 0.5f, 0.75f);
		G.player.Damaged(2f, true);
		yield return new WaitForSeconds(1f);
		Destroy(this.gameObject);
	}
}
