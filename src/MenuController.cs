/*
 * Plays a timed logo intro. After one second the logo fades in, then its saturation and the text
 * rise, the logo holds, and it fades out before nextScene loads. Each stage drives the shader
 * floats _Alpha and _Sat through G.MathEasing. A mouse click skips any of the first three stages
 * but not the final fade.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
	public SpriteRenderer logo;
	public TextMesh logoWords;
	
	public string nextScene;

	IEnumerator Start () {
		logo.material.SetFloat("_Sat", 0f);
		logo.material.SetFloat("_Alpha", 0f);
		logoWords.color = new Color(1,1,1,0);
		
		yield return new WaitForSeconds(1);
		float duration = 2f;
		
		/* LOGO APPEARING */
		for(float timer = 0; timer < duration; timer += Time.deltaTime){
			// A click sets timer to duration. The easing is then evaluated once at that end value
			// before the loop exits after the yield.
			if(Input.GetMouseButtonDown(0)){
				timer = duration;
			}
			logo.material.SetFloat("_Alpha", G.MathEasing.SineEaseInOut(0, 1, timer, duration));
			yield return null;
		}
		duration = 1.5f;
		
		/* COLOR */
		for(float timer = 0; timer < duration; timer += Time.deltaTime){
			if(Input.GetMouseButtonDown(0)){
				timer = duration;
			}
			logo.material.SetFloat("_Sat", G.MathEasing.ExpoEaseOut(0, 1, timer, duration));
			logoWords.color = new Color(1,1,1, G.MathEasing.SineEaseInOut(0, 1, timer, duration));
			yield return null;
		}
		duration = 2f;
		
		/* SHOW LOGO */
		for(float timer = 0; timer < duration; timer += Time.deltaTime){
			if(Input.GetMouseButtonDown(0)){
				timer = duration;
			}
			yield return null;
		}
		duration = 0.5f;
		
		/* FADE LOGO */
		for(float timer = 0; timer < duration; timer += Time.deltaTime){
			logo.material.SetFloat("_Sat", G.MathEasing.ExpoEaseIn(1, 0, timer, duration));
			logo.material.SetFloat("_Alpha", G.MathEasing.ExpoEaseIn(1, 0, timer, duration));
			logoWords.color = new Color(1,1,1, G.MathEasing.ExpoEaseIn(1, 0, timer, duration));
			yield return null;
		}
		
		Application.LoadLevel(nextScene);
	}

	void Update () {
	
	}
}
