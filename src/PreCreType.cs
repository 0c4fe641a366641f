/*
 * On Awake, records the GameObject's name and gathers each direct child into preCres, deactivating
 * every one so they start hidden.
 */
using UnityEngine;

public class PreCreType : MonoBehaviour {

	[System.NonSerialized]
	public string typeName;
	public GameObject[] preCres;


	void Awake() {
		typeName = gameObject.name;
		preCres = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			preCres[i] = transform.GetChild(i).gameObject;
			preCres[i].SetActive(false);
		}
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
