/*
 * Abstract base for objects the player can interact with or shoot. Subclasses supply the
 * object-specific reaction through the three abstract _Call hooks. Reset, OnInteract and OnShot do
 * shared bookkeeping around those hooks, and interactions and shots then start a short
 * sleep-then-camera-shake effect. Start records the starting pose so Reset can restore it. Each
 * frame, an optional child called Speech is shown only while the player can be seen from it.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseInteractObject : MonoBehaviour{
	public bool dead;
	public TextMesh speech;
	public bool resetPos;
	public int state;
	public bool onShootGetGravity;

	private Vector3 originalPos;
	private Quaternion originalRotation;

	public abstract void OnReset_Call();
	public abstract void OnInteract_Call();
	public abstract void OnShot_Call(Vector3 shotFromPosition);

	public void Start(){
		Transform _speech = transform.FindChild("Speech");
		if(_speech != null){
			speech = _speech.GetComponent<TextMesh>();
		}
		originalPos = transform.position;
		originalRotation = transform.rotation;
	}

	public void Update(){
		SpeechUpdate();
	}

	/// <summary>
	/// state is zeroed before OnReset_Call, so a subclass may still override it. dead is read after
	/// the hook, so a subclass that revives itself there also gets its pose restored. A dead object
	/// is moved to a fixed point whether or not resetPos is set.
	/// </summary>
	public void Reset(){
		state = 0;
		OnReset_Call();
		if(resetPos == true && dead == false){
			transform.position = originalPos;
			transform.rotation = originalRotation;
		}else if(dead == true){
			transform.position = new Vector3(5.9696f, -60.0000f, -2.3835f);
		}
	}

	public void OnInteract(){
		// Incremented before the hook, so the first interaction reaches OnInteract_Call with state
		// 1.
		state++;
		OnInteract_Call();
		StartCoroutine(InteractEffect());
	}
	/// <summary>
	/// Calls the effects manager's Sleep, waits 0.01 s, then applies a light camera shake.
	/// KilledEffect below follows the same steps with larger values.
	/// </summary>
	IEnumerator InteractEffect(){
		G.Managers.Effects.Sleep(0.03f);
		yield return new WaitForSeconds(0.01f);
		G.cameraController.Shake(Vector2.one * 0.01f, 0.05f);
	}

	public void OnShot(Vector3 shotFromPosition){
		// Only in the scene named life does any shot set the life manager's sleepPoorly flag.
		if(Application.loadedLevelName == "life"){
			G.lifeManager.sleepPoorly = true;
		}
		// Set after the call, so OnShot_Call can tell whether the object was alive when shot.
		OnShot_Call(shotFromPosition);
		dead = true;
		if(onShootGetGravity == true){
			rigidbody.useGravity = true;
		}
		StartCoroutine(KilledEffect());
	}
	IEnumerator KilledEffect(){
		G.Managers.Effects.Sleep(0.075f);
		yield return new WaitForSeconds(0.01f);
		G.cameraController.Shake(Vector2.one * 0.5f, 0.2f);
	}
	
	/// <summary>
	/// Alpha is switched only when it is exactly 0 or exactly 1. Any other alpha is left as it is.
	/// </summary>
	private void SpeechUpdate(){
		if(speech != null){
			bool show = false;
			
			Vector3 vecToPlayer = G.player.transform.position - speech.transform.position;
			
			/* Check Visibility */
			RaycastHit hit;
			// The ray stops at the player's distance, so its first hit is either the player or
			// something in between. The text shows only when that first hit is on the Player
			// layer.
			if (Physics.Raycast (speech.transform.position, vecToPlayer, out hit, vecToPlayer.magnitude)){
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
					show = true;
				}
			}
			if(show == true){
				if(speech.color.a == 0){
					speech.color = new Color(speech.color.r, speech.color.g, speech.color.b, 1);
				}
			}else if(show == false){
				if(speech.color.a == 1){
					speech.color = new Color(speech.color.r, speech.color.g, speech.color.b, 0);
				}
			}
		}
	}
}
