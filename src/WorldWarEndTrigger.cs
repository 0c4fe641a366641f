/*
 * Ends the war scene when the player enters this trigger. After 0.75 s an explosion is spawned
 * just ahead of and below the player, the battle sounds fade, the camera shakes and the player
 * takes 0 damage. One second later the afterwar scene loads.
 */
using UnityEngine;
using System.Collections;

public class WorldWarEndTrigger : MonoBehaviour {
	bool ending = false;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider coll){
		// ending ensures the sequence starts once, even if the player enters the trigger again.
		if(coll.gameObject.layer == LayerMask.NameToLayer("Player") && !ending){
			ending = true;
			StartCoroutine(EndWorldWar());
		}
	}

	IEnumerator EndWorldWar(){
		yield return new WaitForSeconds(0.75f);
		Effect newExploEffect = G.Managers.Effects.GenMiscEffect("Explosion", G.player.transform.position + G.player.transform.forward * 0.5f + Vector3.down * 1.5f);

		G.soundManager.OneShot_Random(G.soundManager.Explosion, 1f, newExploEffect.transform);
		G.soundManager.FadeOut(G.soundManager.Battle_BG_S);
		G.soundManager.FadeOut(G.soundManager.Combat_Loop_S);

		G.cameraController.Shake((Vector3.one * 2f), 1f);
		G.player.Damaged(0f);
		yield return new WaitForSeconds(1f);
		Camera.main.enabled = false;
		Application.LoadLevel("afterwar");
	}
}
