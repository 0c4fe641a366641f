/*
 * Runs ManagerDefault and the scene helpers through level loads, saving, quitting, parenting and
 * pooled clones. Host.Register supplies the scene builders that Application.LoadLevel switches
 * between.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Manager;
using Xunit;

public class ManagerTests : World
{
	[Fact]
	public void ManagerLoadsFirstSavesKeepsRealTimeAndQuitsInTwoPasses()
	{
		Levels.Pointer();
		Host.Register("loading", () => { });
		var manager = Make("Manager").AddComponent<ManagerDefault>();
		Object.DontDestroyOnLoad(manager.gameObject);
		// Creating ManagerDefault registers it right away, and its first frame loads "loading".
		Assert.Same(manager, G.Managers.Default);
		Host.Frame();
		Assert.Equal("loading", Application.loadedLevelName);

		PlayerPrefs.SetInt("saved", 7);
		// Destroying a DropDownSaver starts a one-frame countdown. The frame after that writes
		// PlayerPrefs.txt, with each key and value separated by tabs.
		Object.Destroy(Make("Saver").AddComponent<DropDownSaver>().gameObject);
		Host.Frame();
		Assert.Equal(1, G.saveFrameCountDown);
		Host.Frame();
		Assert.Contains("\tsaved\t7", File.ReadAllText("PlayerPrefs.txt"));
		Time.timeScale = 0;
		Host.Frame();
		// realDeltaTime still reads one 0.02 s frame while timeScale is 0.
		Assert.Equal(0.02f, manager.realDeltaTime, 4);
		Time.timeScale = 1;

		Levels.Pointer();
		Screen.SetResolution(1920, 1080, true);
		// The Escape press blanks the camera and drops to an 800-wide window, but the host keeps
		// running. Only on release does the game stop.
		Host.Key(KeyCode.Escape, true);
		Host.Frame();
		Assert.False(Host.stopped);
		Assert.Equal(0, Camera.main.cullingMask);
		Assert.True(Screen.width == 800 && !Screen.fullScreen);
		Host.Key(KeyCode.Escape, false);
		Host.Frame();
		Assert.True(Host.stopped);
	}

	[Fact]
	public void LevelWithoutManagerGoesThroughTheManagerAndBack()
	{
		G.loading = Make("Loading");
		Object.DontDestroyOnLoad(G.loading);
		Host.Register("level1", () => Make("Node").AddComponent<SceneNode>());
		Host.Register("managerscene", () =>
		{
			var manager = Make("Manager");
			manager.AddComponent<ManagerDefault>();
			manager.AddComponent<Scripts.DontDestroyOnLoad>();
		});
		// Without a manager, level1 records itself as the previous scene, goes through
		// managerscene, and then comes back. On the fourth frame it stays put because the manager
		// now exists.
		Application.LoadLevel("level1");
		Host.Frame();
		Assert.Equal("level1", G.previousScene);
		Host.Frame();
		Assert.Equal("managerscene", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Manager"));
		Host.Frame();
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void AttachedObjectsOutliveALoadAndAChildOfTheManagerIsDestroyed()
	{
		Host.Register("next", () => { });
		GameObject manager = null, kept = null, child = null;
		Host.Build(() =>
		{
			manager = Make("Manager");
			manager.AddComponent<ManagerDefault>();
			manager.AddComponent<Scripts.DontDestroyOnLoad>();
			child = Make("Child", manager);
			kept = Make("Kept");
			// Kept gets parented to the manager, while Child, which is already under the manager,
			// is destroyed.
			Make("Attach").AddComponent<AttachToManager>().objectsToAttach = new[] { kept, child };
		});
		Host.Frame();
		Assert.Same(manager.transform, kept.transform.parent);
		Assert.True(child == null);
		// The DontDestroyOnLoad component removes itself after its first frame, yet the manager
		// still survives the load below.
		Assert.Null(manager.GetComponent<Scripts.DontDestroyOnLoad>());
		Application.LoadLevel("next");
		Host.Frame();
		Assert.True(kept != null && manager != null);
		Assert.Null(GameObject.Find("Attach"));
	}

	[Fact]
	public void PreCreatedObjectsAreClonedWhereAskedAndEffectsGoAfterTheirLifetime()
	{
		GameObject spark = null;
		Host.Build(() =>
		{
			var misc = EffectsManager();
			spark = Make("Spark", misc);
			spark.AddComponent<Effect>().lifeTime = 0.5f;
			Make("Puff", misc).AddComponent<Effect>();
		});
		// The pre-created list keeps build order, and its templates are inactive.
		Assert.Equal(new[] { "Spark", "Puff" }, GameObject.Find("Misc").GetComponent<PreCreType>().preCres.Select(p => p.name));
		Assert.False(spark.activeSelf);

		var parent = Make("Parent", null, 1);
		// GenPreCre returns an inactive clone with the given parent and position, while
		// GenMiscEffect returns an active one.
		GameObject clone = G.Managers.Gen.GenPreCre("Misc", "Spark", new Vector3(2, 3, 0), parent.transform);
		Assert.False(clone.activeSelf);
		Assert.Same(parent.transform, clone.transform.parent);
		Assert.Equal(new Vector3(2, 3, 0), clone.transform.position);
		Effect effect = G.Managers.Effects.GenMiscEffect("Spark", new Vector3(4, 0, 0));
		Assert.True(effect.gameObject.activeSelf);
		Assert.Equal(new Vector3(4, 0, 0), effect.transform.position);
		// An effect with a 0.5 s lifetime is still alive at 0.4 s and gone by 0.6 s.
		Host.Run(0.4f);
		Assert.True(effect != null);
		Host.Run(0.2f);
		Assert.True(effect == null);

		G.Managers.Effects.Sleep(0.1f);
		Host.Frame();
		// A shorter Sleep does not cut the running one short. Time is still frozen 0.08 s after
		// the 0.1 s sleep began and is back to 1 by 0.12 s.
		G.Managers.Effects.Sleep(0.03f);
		Assert.Equal(0f, Time.timeScale);
		Host.Run(0.06f);
		Assert.Equal(0f, Time.timeScale);
		Host.Run(0.04f);
		Assert.Equal(1f, Time.timeScale);
	}
}
