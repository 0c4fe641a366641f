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
		foreach (var field in typeof(G).GetFields().Concat(typeof(G.Managers).GetFields()))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		StartupControls.controlsSetupAlready = false;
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
