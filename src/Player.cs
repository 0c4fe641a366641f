/*
 * Registers in G on Awake and tracks health, which damage lowers with no floor, and sitting, which
 * a knock-down sets and SitUp clears.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public float health = 10;
	public bool sitting;

	void Awake()
	{
		G.player = this;
	}

	public void SitUp()
	{
		sitting = false;
	}

	public void Damaged(float damage)
	{
		Damaged(damage, false);
	}

	/// <summary>
	/// A knock-down sits the player down.
	/// </summary>
	public void Damaged(float damage, bool knockedDown)
	{
		health -= damage;
		if (knockedDown)
		{
			sitting = true;
		}
	}
}
