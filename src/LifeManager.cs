/*
 * Publishes itself and its LifeObject through G in Awake.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour
{
	public bool sleepPoorly;
	public LifeObject mackenzie;

	void Awake()
	{
		G.lifeManager = this;
		G.mackenzie_life = mackenzie;
	}
}
