/*
 * Fades this object's material over fadeTime with iTween: up to opaque when fadeIn is set, down to
 * transparent otherwise. The object is destroyed lastAfter seconds after the fade ends.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour {
	
	public bool fadeIn = false;
	public float fadeTime = 1f;
	public float lastAfter = 0.25f;
	
	IEnumerator Start () {
		iTween.FadeTo(this.gameObject, fadeIn? 0f : 1f, 0);
		yield return null;
		// A fadeTime of zero or less sets the final alpha at once instead of tweening.
		if(fadeTime <= 0){
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, fadeIn? 1: 0);
		}else{
			iTween.FadeTo(this.gameObject, iTween.Hash("amount", fadeIn? 1f : 0f, "time", fadeTime, "easetype", iTween.EaseType.easeInOutSine));
		}
		
		yield return new WaitForSeconds(fadeTime + lastAfter);
		Destroy(this.gameObject);
	}
}
