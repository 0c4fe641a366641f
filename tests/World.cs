using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world, with the game's globals and saved settings cleared.
/// </summary>
public abstract class World
{
	protected World()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		foreach (var field in typeof(G).GetFields().Concat(typeof(G.Managers).GetFields()))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		StartupControls.controlsSetupAlready = false;
	}

	/// <summary>
	/// The manager with its effects, and the "Misc" PreCreType under it, which is returned.
	/// </summary>
	protected static GameObject EffectsManager()
	{
		var manager = Make("Manager");
		manager.AddComponent<Manager.ManagerEffects>();
		manager.AddComponent<Manager.ManagerGen>();
		var misc = Make("Misc", manager);
		misc.AddComponent<PreCreType>();
		return misc;
	}

	protected static void ClickOn(GameObject target)
	{
		Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
		Host.Click(at.x, at.y);
	}

	protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}
}
