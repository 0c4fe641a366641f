/*
 * Caches this object's mesh on Start and offers a helper that lifts one vertex vertically by noise
 * sampled at the vertex's world-space x and z.
 */
using UnityEngine;

public class BaseEnvironmentObject : MonoBehaviour {
	public Mesh mesh;

	public void Start(){
		mesh = GetComponent<MeshFilter>().mesh;
	}

	public void Update(){

	}

	public Vector3 RandomizeVertice(Vector3 vertice, float amplitude){
		// The seed depends only on the sum of world x and z: for example, x 1.2 and z 0.3 give 1.5
		// × 1000 = 1500.
		int seed = Mathf.RoundToInt((transform.position.x + vertice.x + transform.position.z + vertice.z ) * 1000);
		float Noise = G.PerlinNoise(vertice.x + transform.position.x, vertice.z + transform.position.z, Vector2.one * 0.001f, amplitude, 100, 1, seed);
		Vector3 ModifyingVertice = new Vector3(0f, Noise, 0f);
		
		return vertice + ModifyingVertice;
	}
}
