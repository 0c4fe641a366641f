/*
 * Keeps its GameObject across scene loads, then removes only this component in Start.
 */
using UnityEngine;

namespace Scripts {
	public class DontDestroyOnLoad : MonoBehaviour {
		void Awake () {
			DontDestroyOnLoad (gameObject);
		}

		void Start () {
			Destroy (this);
		}

		void Update () {
	
		}
	}
}
