/*
 * Destroys its own GameObject on the first frame the TextMesh material's alpha is exactly zero,
 * while destroyAtAlphaZero is set.
 */
using UnityEngine;

public class AutoDestroyTextEffect : MonoBehaviour {

	private TextMesh textMesh;
	
	public bool destroyAtAlphaZero = true;
	
	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}
	
	void Update () {
		if ( destroyAtAlphaZero ) {
			if ( textMesh.renderer.material.color.a == 0 ) {
				Destroy(gameObject);
			}
		}
	}

}
