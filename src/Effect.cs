using UnityEngine;

/// <summary>
/// Destroys its object once its lifeTime has run out.
/// </summary>
public class Effect : MonoBehaviour
{
	public float lifeTime = 1;

	void Update()
	{
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0)
		{
			Destroy(gameObject);
		}
	}
}
