/*
 * An interactable for the life scenes. It adds behavior keyed on object names and shared shot
 * handling to BaseInteractObject. Interactions can raise happiness or give money, depending on
 * state and the number of prompts. A shot knocks the object away, plays a sound, swaps in the
 * black-and-white palette, disables listed objects and shoots chained LifeObjects.
 * letPlayerWalkAtState ties the object to G.player.SitUp.
 */
using UnityEngine;

public class LifeObject : BaseInteractObject {
	public bool moneyObject;
	public bool onInteractGiveMoney;

	/// <summary>
	/// A shot sets a positive value to 0, and any reset with the value 0 calls SitUp.
	/// </summary>
	public int letPlayerWalkAtState = -1;
	private Texture2D pallet_bw;

	private TextMesh playerPromptText;
	public string[] prompts;

	public GameObject[] disableOnShot;
	public LifeObject[] deadOnShot;

	public void Start(){
		base.Start();
		pallet_bw = Resources.Load("pallet_bw", typeof(Texture2D)) as Texture2D;

		playerPromptText = GameObject.Find("promptText").GetComponent<TextMesh>();
	}

	public void Update(){	
		base.Update();

	}

	public override void OnReset_Call(){
		if(letPlayerWalkAtState == 0){
			G.player.SitUp();
		}

		if(this.name == "ALARM"){
			transform.FindChild("ALARMButton").transform.localPosition = new Vector3(0f, -0.053521f, 0f);
		}
	}

	public override void OnInteract_Call(){
		if(this.name == "ALARM"){
			G.soundManager.FadeOut(G.soundManager.Alarm_Loop_S, true);
			transform.FindChild("ALARMButton").transform.localPosition = new Vector3(0f, -0.09731f, 0f);
		}

		if(this.name == "Office_Lunch"){
			// Happiness rises 0.05 per interaction while state is at most prompts.Length. With 3
			// prompts, that covers the first three interactions.
			if(state <= prompts.Length){
				G.Managers.Effects.GenMiscEffect("Lovely1", (transform.position + Vector3.up * 0.25f));
				G.mackenzie_happinessLevel += 0.05f;
			}
		}

		if(onInteractGiveMoney == true){
			// Money is given only on the interaction whose state equals prompts.Length, so once
			// between resets.
			if(state == prompts.Length){
				G.money += 1;
			}
		}
	}

	public override void OnShot_Call(Vector3 shotFromPosition){
		// A shot coming from the object's own position applies no force. Chained deadOnShot calls
		// pass exactly that position.
		if(shotFromPosition != transform.position){
			rigidbody.AddExplosionForce(Random.Range(20f, 30f), transform.position + Vector3.down * 0.1f + (shotFromPosition - transform.position).normalized * 0.5f, 1, 0.25f, ForceMode.Impulse);
		}
		if(this.name == "ALARM"){
			G.alarmDead = true;
			G.soundManager.FadeOut(G.soundManager.Alarm_Loop_S, true);
		}
		if(this.name == "Kitchen_Plate" || this.name == "EATING PLATE"){
			G.soundManager.OneShot_Random(G.soundManager.PlateBreak, 1f, transform);
		}else{
			G.soundManager.OneShot_Random(G.soundManager.StuffHit, 1f, transform);
		}

		if(renderer != null){
			renderer.material.mainTexture = pallet_bw;
		}
		for(int i = 0; i < disableOnShot.Length; i++){
			disableOnShot[i].SetActive(false);
		}
		// Each chained object is shot from its own position. That skips the force above but runs
		// its own disable and chain lists.
		for(int i = 0; i < deadOnShot.Length; i++){
			deadOnShot[i].OnShot(deadOnShot[i].transform.position);
		}

		if(letPlayerWalkAtState > 0){
			letPlayerWalkAtState = 0;
			G.player.SitUp();
		}
	}
}
