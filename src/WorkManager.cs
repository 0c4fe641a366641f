/*
 * Registers itself as G.workManager and watches a list of work objects. After each reset, it sits
 * the player up once every task is dead or has been interacted with. It also shows one cash object
 * per unit of G.money.
 */
using UnityEngine;
using System.Collections;

public class WorkManager : LifeObject {
	public LifeObject[] work;
	private bool working = false;
	public GameObject[] cash;
	public GameObject[] nocash;

	public void Start () {
		base.Start();
		G.workManager = this;
		for(int i = 0; i < G.workManager.nocash.Length; i++){
			if(nocash[i].activeSelf){
				nocash[i].SetActive(false);
			}
		}
	}

	private int oldMoney = -1;
	public void Update () {
		base.Update();

		if(working == true){
			if(DoneWorkCheck() == true){
				G.player.SitUp();
				working = false;
			}
		}
		// oldMoney starts at -1, so the cash display is always refreshed on the first frame.
		if(oldMoney != G.money){
			for(int i = 0; i < cash.Length; i++){
				// cash[i] is shown when money is at least i+1, so 2 money shows the first two
				// objects.
				if(G.money < i+1){
					cash[i].SetActive(false);
				}else if(G.money >= i+1){
					cash[i].SetActive(true);
				}
			}
		}
		oldMoney = G.money;
	}

	/// <summary>
	/// Replaces LifeObject's reset hook, so that hook's SitUp and name checks do not run for this
	/// object.
	/// </summary>
	public override void OnReset_Call(){
		StartCoroutine(WorkingStart());
	}

	public IEnumerator WorkingStart(){
		yield return new WaitForSeconds(0.01f);
		working = true;
		G.soundManager.FadeIn(G.soundManager.Office_BG_S);
	}

	private bool DoneWorkCheck(){
		bool ans = true;
		for(int i = 0; i < work.Length; i++){
			// A task counts as done once it is dead or its state is nonzero.
			if(work[i].dead == false && work[i].state == 0){
				ans = false;
			}
		}
		return ans;
	}
}
