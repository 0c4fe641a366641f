using UnityEngine;
using System.Collections;

namespace Manager
{
	/// <summary>
	/// Effects that live in the world: pre-created ones made active where they are wanted, and the
	/// hit-pause.
	/// </summary>
	public class ManagerEffects : MonoBehaviour
	{
		float sleepEnd;

		void Awake()
		{
			G.Managers.Effects = this;
		}

		public Effect GenWorldEffect(string type, string name, Vector3 position)
		{
			GameObject created = G.Managers.Gen.GenPreCre(type, name, position, null);
			created.SetActive(true);
			return created.GetComponent<Effect>();
		}

		public Effect GenMiscEffect(string name, Vector3 position)
		{
			return GenWorldEffect("Misc", name, position);
		}

		/// <summary>
		/// Holds scaled time at 0 for that many seconds of real time, then lets it run again.
		/// </summary>
		public void Sleep(float seconds)
		{
			// Overlapping sleeps share one end, which each call can only push later.
			sleepEnd = Mathf.Max(sleepEnd, Time.realtimeSinceStartup + seconds);
			StartCoroutine(SleepFor());
		}

		IEnumerator SleepFor()
		{
			Time.timeScale = 0;
			while (Time.realtimeSinceStartup < sleepEnd)
			{
				yield return null;
			}
			Time.timeScale = 1;
		}
	}
}
