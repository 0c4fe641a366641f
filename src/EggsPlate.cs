/*
 * A plate holding two sets of child eggs. On each reset it shows the set chosen by the shared
 * happiness level, and it hides one egg per interaction. Start records every egg's world pose so
 * each reset can put the eggs back. A reset revives a shot plate only while G.mackenzie_life is
 * alive. When that object is dead, no set is shown, the player sits up and state jumps to 3.
 */
using UnityEngine;

public class EggsPlate : LifeObject {
	public GameObject Eggs_Normal;
	private Vector3[] originalEggPoses;
	private Quaternion[] originalEggRots;
	public GameObject Eggs_Love;
	private Vector3[] originalEggLovePoses;
	private Quaternion[] originalEggLoveRots;
	public Texture2D pallet;

	private GameObject usingEgg;
	private GameObject[] eggBabies;

	public void Start(){
		base.Start();
		pallet = Resources.Load("pallet", typeof(Texture2D)) as Texture2D;

		originalEggPoses = new Vector3[Eggs_Normal.transform.childCount];
		originalEggRots = new Quaternion[Eggs_Normal.transform.childCount];
		originalEggLovePoses = new Vector3[Eggs_Love.transform.childCount];
		originalEggLoveRots = new Quaternion[Eggs_Love.transform.childCount];

		for(int i = 0; i < Eggs_Normal.transform.childCount; i++){
			originalEggPoses[i] = Eggs_Normal.transform.GetChild(i).transform.position;
			originalEggRots[i] = Eggs_Normal.transform.GetChild(i).transform.rotation;
		}
		for(int i = 0; i < Eggs_Love.transform.childCount; i++){
			originalEggLovePoses[i] = Eggs_Love.transform.GetChild(i).transform.position;
			originalEggLoveRots[i] = Eggs_Love.transform.GetChild(i).transform.rotation;
		}
	}

	public void Update(){	
		base.Update();

	}

	public override void OnReset_Call(){
		// A revival resets letPlayerWalkAtState to 3, puts back the colored palette and re-enables
		// every object in disableOnShot.
		if(dead == true){
			if(G.mackenzie_life.dead == false){
				letPlayerWalkAtState = 3;
				dead = false;
				if(renderer != null){
					renderer.material.mainTexture = pallet;
				}
				for(int i = 0; i < disableOnShot.Length; i++){
					disableOnShot[i].SetActive(true);
				}
			}
		}

		// The base hook calls SitUp only when letPlayerWalkAtState is 0. A revived plate has just
		// been moved to 3.
		base.OnReset_Call();
		
		// Both sets start hidden, and at most one of them is shown again below.
		Eggs_Normal.SetActive(false);
		Eggs_Love.SetActive(false);
		
		if(G.mackenzie_life.dead == true){
			G.player.SitUp();
			state = 3;
		}
		if(dead == false && G.mackenzie_life.dead == false){
			for(int i = 0; i < Eggs_Normal.transform.childCount; i++){
				Eggs_Normal.transform.GetChild(i).transform.position = originalEggPoses[i];
				Eggs_Normal.transform.GetChild(i).transform.rotation = originalEggRots[i];
			}
			for(int i = 0; i < Eggs_Love.transform.childCount; i++){
				Eggs_Love.transform.GetChild(i).transform.position = originalEggLovePoses[i];
				Eggs_Love.transform.GetChild(i).transform.rotation = originalEggLoveRots[i];
			}

			// A happiness level of 2 or more picks the Love set. For example, 1.95 picks Normal
			// and 2.0 picks Love.
			usingEgg = G.mackenzie_happinessLevel >= 2? Eggs_Love : Eggs_Normal;

			usingEgg.SetActive(true);

			// Rebuilt on each reset that reaches this branch. OnInteract_Call indexes this array,
			// so a reset must have filled it first.
			eggBabies = new GameObject[usingEgg.transform.childCount];

			for(int i = 0; i < usingEgg.transform.childCount; i++){
				eggBabies[i] = usingEgg.transform.GetChild(i).gameObject;
				eggBabies[i].SetActive(true);
			}
		}
	}

	public override void OnShot_Call(Vector3 shotFromPosition){
		base.OnShot_Call(shotFromPosition);

		// dead is still false for a live plate here, because OnShot sets it only after this hook.
		// The sad effect and the happiness drop of 1 therefore happen only when a live plate is
		// shot.
		if(dead == false){
			G.Managers.Effects.GenMiscEffect("SadExplode", transform.position);
			G.mackenzie_happinessLevel -= 1;
		}
	}

	public override void OnInteract_Call(){
		base.OnInteract_Call();
		// state is already incremented, so interaction n hides egg n-1. With 4 eggs, the fifth
		// interaction has state-1 = 4 and hides nothing.
		if(state-1 < eggBabies.Length){
			eggBabies[state-1].SetActive(false);
		}
	}
}
