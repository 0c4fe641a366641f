/*
 * Enables each behaviour in toEnable when a collision or trigger contact, in 3D or 2D, comes from
 * a matching tag, then destroys this GameObject if destroyAfter is set.
 */
using UnityEngine;
using System.Collections;

public class EnableOnCollide : MonoBehaviour {
	
	public bool onCollide;
	public bool onTriggerCollide;
	public bool destroyAfter;
	public string tagWorking;
	public MonoBehaviour[] toEnable;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnCollisionEnter(Collision col) {
		if (onCollide) {
			Activate(col.collider.tag);
		}
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (onCollide) {
			Activate(col.collider.tag);
			}
	}
	
	void OnTriggerEnter(Collider col) {
		if (onTriggerCollide) {
			Activate(col.tag);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (onTriggerCollide) {
			Activate(col.tag);
		}
	}
	
	void Activate(string tag) {
		// An empty tagWorking accepts any tag; otherwise the tag must match exactly.
		if (tagWorking == "" || tag == tagWorking) {
			for (int i = 0; i < toEnable.Length; i++) {
				toEnable[i].enabled = true;
			}
			StartCoroutine(DestroySelf());
		}
	}
	
	/// <summary>
	/// Runs on every activation and waits for the end of the frame before any destroy; it does
	/// nothing when destroyAfter is false.
	/// </summary>
	IEnumerator DestroySelf() {
		yield return new WaitForEndOfFrame();
		if (destroyAfter) {
			Destroy(gameObject);
		}
	}
}
