/*
 * Sets off explosions one at a time at random points among its children that are more than 50
 * units from the player. Each explosion plays a sound and shakes the camera, followed by a random
 * pause of 2.5 to 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class ExplosionManager : MonoBehaviour {
	private Transform[] explosionPoints;
	private bool canExplode = true;

	private float distanceToExplode = 50;


	private void Start () {
		// GetComponentsInChildren also returns this object's own Transform, so its position is a
		// candidate too.
		explosionPoints = GetComponentsInChildren<Transform>();
	}
	
	private void Update () {
		if(canExplode  == true){
			// One point is tried per frame. A point within range is skipped, and another is drawn
			// on the next frame.
			Vector3 explodingPos = explosionPoints[Random.Range(0, explosionPoints.Length)].position;
			float distToPlayer = (explodingPos - G.player.transform.position).magnitude;

			if(distToPlayer > distanceToExplode){
				canExplode = false;
				Effect effect = G.Managers.Effects.GenMiscEffect("Explosion", explodingPos);

				G.soundManager.OneShot_Random(G.soundManager.Explosion, 1f, effect.transform);

				// Beyond 150 units the shake strength is fixed at 0.2. Nearer than that, it comes
				// from G.MathEasing.Linear with 0.75, 0.2, the distance and 150.
				G.cameraController.Shake(Vector2.one * (distToPlayer < distanceToExplode + 100f ? G.MathEasing.Linear(0.75f, 0.2f, distToPlayer, distanceToExplode + 100f) : 0.2f), 0.4f);

				StartCoroutine(ExplosionDelay());
			}
		}
	}

	IEnumerator ExplosionDelay(){
		float randomDelay = Random.Range(2.5f, 6f);
		float timer = 0;
		while(timer < randomDelay){
			yield return null;
			timer += Time.deltaTime;
		}
		canExplode = true;
	}
}
