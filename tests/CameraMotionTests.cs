/*
 * Drives the camera, billboard, splash-menu, trigger and fade behaviours through simulated frames
 * and checks where objects end up and what gets enabled, loaded or destroyed. Each test builds its
 * scene inside Host.Build, keeps references to the built objects, then steps time with Host.Frame
 * or Host.Run and asserts on the state. Frames are 0.02 s of game time, so Run(0.06) is three
 * frames. Some steps assume earlier ones have already happened, so the order of calls inside a
 * test matters.
 */
using System;
using UnityEngine;
using Xunit;

public class CameraMotionTests : World
{
	/// <summary>
	/// Tags the camera MainCamera and starts it at orthographic size 3, which is the size the zoom
	/// later moves away from.
	/// </summary>
	static GameObject MainCamera(GameObject parent)
	{
		var camera = Make("Main Camera", parent);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 3;
		return camera;
	}

	[Fact]
	public void CameraFollowsShakesAndZoomsOverTheGivenTime()
	{
		GameObject rig = null, camera = null, target = null, next = null;
		CameraController controller = null;
		SetCamera set = null;
		Host.Build(() =>
		{
			// The rig is the object that moves when following, while the camera is its child and
			// moves only when shaking, so the test reads follow positions on the rig and shake
			// offsets on the camera.
			rig = Make("Rig", null, 0, 1, -10);
			camera = MainCamera(rig);
			controller = rig.AddComponent<CameraController>();
			controller.followOffset = new Vector3(0, 1, 0);
			target = Make("Target", null, 5);
			next = Make("Next", null, -3);
			set = Make("Set").AddComponent<SetCamera>();
			set.cameraObject = rig;
			set.SETNewFollow = set.shouldFollowEh = set.SETNewOrthoSize = true;
			set.shouldFollowThis = next;
			set.orthoSize = 5;
			set.time = 2;
			// SetCamera stays disabled until the last part of the test, where enabling it starts
			// the move to Next and the zoom.
			set.enabled = false;
		});
		controller.FollowObject(target, 2, 4.9f);
		Host.Frame();
		// One 0.02 s frame moves the rig 0.04 along x toward the target at x 5. The target's y of
		// 0 plus the follow offset's y of 1 keeps the rig at y 1, and z stays at -10.
		Assert.Equal(new Vector3(0.04f, 1, -10), rig.transform.position);
		// After three more frames the rig is exactly on x 5, further than three more 0.04 steps
		// would reach, so the motion is not one fixed step per frame.
		Host.Run(0.06f);
		Assert.Equal(new Vector3(5, 1, -10), rig.transform.position);

		// The two shakes overlap in time: 0.2 for 0.1 s, then 0.3 for 0.2 s.
		controller.Shake(Vector2.one * 0.2f, 0.1f);
		controller.Shake(Vector2.one * 0.3f, 0.2f);
		float largest = 0;
		for (int frame = 0; frame < 10; frame++)
		{
			Host.Frame();
			Vector3 offset = camera.transform.localPosition;
			largest = Math.Max(largest, Math.Max(Math.Abs(offset.x), Math.Abs(offset.y)));
		}
		// Ten frames cover the whole 0.2 s of the longer shake. The upper bound of 0.8 leaves room
		// for the two shakes adding together.
		Assert.InRange(largest, 0.3f, 0.8f);
		Host.Run(0.3f);
		// Once both shakes have run out, the camera is back at exactly zero relative to the rig.
		Assert.Equal(Vector3.zero, camera.transform.localPosition);

		set.enabled = true;
		// After one second SetCamera has turned itself off and has moved the rig onto Next at x -3
		// with the same y and z. The zoom from 3 toward 5 over 2 s is about halfway, at 4, and
		// only one decimal place is compared.
		Host.Run(1);
		Assert.False(set.enabled);
		Assert.Equal(new Vector3(-3, 1, -10), rig.transform.position);
		Assert.Equal(4f, camera.GetComponent<Camera>().orthographicSize, 1);
		// The zoom keeps going after SetCamera turned itself off and reaches exactly 5 at 2 s.
		Host.Run(1);
		Assert.Equal(5f, camera.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void BillboardFacesTheCameraAndFollowersReplayTheTarget()
	{
		GameObject camera = null, board = null, target = null, follower = null, turner = null;
		Host.Build(() =>
		{
			camera = MainCamera(null);
			camera.transform.rotation = Quaternion.Euler(10, 30, 0);
			board = Make("Board");
			board.AddComponent<Renderer>();
			// With billboardX off, the board takes only the camera's y turn: a camera at (10, 30,
			// 0) gives the board (0, 30, 0).
			board.AddComponent<BillboardToCamera>().billboardX = false;
			target = Make("Target");
			follower = Make("Follower");
			var behind = follower.AddComponent<FollowBehind>();
			behind.toFollow = target;
			behind.delay = 0.1f;
			behind.followingEh = true;
			turner = Make("Turner");
			var rotation = turner.AddComponent<FollowBehindRotation>();
			rotation.toFollow = target;
			rotation.delay = 0.1f;
			rotation.followX = false;
		});
		// At frame n the target sits at x n and has a y rotation of 2n. Both followers have a 0.1
		// s delay, which is five frames.
		for (int frame = 0; frame < 40; frame++)
		{
			target.transform.position = new Vector3(frame, 0, 0);
			target.transform.rotation = Quaternion.Euler(20, frame * 2, 0);
			Host.Frame();
		}
		Assert.Equal(new Vector3(0, 30, 0), board.transform.rotation.eulerAngles);
		// The last frame puts the target at x 39, and the follower replays where it was five
		// frames earlier, at x 34.
		Assert.Equal(34f, follower.transform.position.x, 3);
		// Five frames back the target's y rotation was 2·34 = 68. With followX off, the target's x
		// tilt of 20 is not copied.
		Assert.Equal(new Vector3(0, 68, 0), turner.transform.rotation.eulerAngles);

		// The board stops turning while its renderer is disabled, so it keeps y 30 even after the
		// camera turns to 90.
		board.renderer.enabled = false;
		camera.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.Equal(30f, board.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void SplashRunsItsStagesAClickSkipsOneAndTheNextLevelLoads()
	{
		// Registers an empty "title" scene so that the menu's load has a scene to switch to.
		Host.Register("title", () => { });
		SpriteRenderer logo = null;
		TextMesh words = null;
		Host.Build(() =>
		{
			logo = Make("Logo").AddComponent<SpriteRenderer>();
			words = Make("Words").AddComponent<TextMesh>();
			var menu = Make("Menu").AddComponent<MenuController>();
			menu.logo = logo;
			menu.logoWords = words;
			menu.nextScene = "title";
		});
		Host.Frame();
		// On the first frame both the logo and the words start fully transparent.
		Assert.Equal(0f, logo.material.GetFloat("_Alpha"));
		Assert.Equal(0f, words.color.a);
		Host.Run(2);
		// Two seconds in, the logo has faded to about half, compared to one decimal place.
		Assert.Equal(0.5f, logo.material.GetFloat("_Alpha"), 1);
		// Pressing for one frame and then releasing skips the current stage, which puts the logo
		// straight at full alpha.
		Host.Mouse(true);
		Host.Frame();
		Host.Mouse(false);
		Assert.Equal(1f, logo.material.GetFloat("_Alpha"));
		Host.Run(1.6f);
		Assert.Equal(1f, logo.material.GetFloat("_Sat"), 2);
		Assert.Equal(1f, words.color.a, 2);
		// About 1.6 s later the logo is fully saturated and the words are opaque, but no level has
		// loaded yet.
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(2.7f);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void TriggersEnableTheirBehavioursOnce()
	{
		Host.Register("next", () => { });
		GameObject hidden = null, sensor = null, hero = null, rock = null, box = null;
		AudioSource music = null;
		GoToScene go = null;
		Predefines flag = null;
		Host.Build(() =>
		{
			hidden = Make("Hidden");
			hidden.SetActive(false);
			// EnableOnAwake runs while the scene is built, so Hidden is already active by the
			// first assertion.
			Make("Waker").AddComponent<EnableOnAwake>().objectsToEnable = new[] { hidden };

			go = Make("Go").AddComponent<GoToScene>();
			go.sceneToGoTo = "next";
			// GoToScene should load its scene three frames after it is enabled, which the end of
			// this test checks.
			go.delayInFrames = 3;
			go.enabled = false;
			sensor = Make("Sensor", null, 5);
			sensor.AddComponent<Collider>().isTrigger = true;
			var onTrigger = sensor.AddComponent<EnableOnCollide>();
			// The sensor reacts only to objects tagged "Player", and it destroys itself after
			// firing.
			onTrigger.onTriggerCollide = onTrigger.destroyAfter = true;
			onTrigger.tagWorking = "Player";
			onTrigger.toEnable = new MonoBehaviour[] { go };
			hero = Make("Hero");
			hero.tag = "Player";
			hero.AddComponent<Collider>();
			// The rock has a collider but no Player tag, so moving it onto the sensor must not
			// fire it.
			rock = Make("Rock", null, 0, 5);
			rock.AddComponent<Collider>();

			flag = Make("Flag").AddComponent<Predefines>();
			flag.enabled = false;
			var floor = Make("Floor", null, -5);
			floor.AddComponent<Collider>();
			var onCollide = floor.AddComponent<EnableOnCollide>();
			onCollide.onCollide = true;
			onCollide.toEnable = new MonoBehaviour[] { flag };
			// The ball starts 2 above the floor with a Rigidbody, so it falls onto the floor and
			// its collision enables the flag.
			var ball = Make("Ball", null, -5, 2);
			ball.AddComponent<Collider>();
			ball.AddComponent<Rigidbody>();

			box = Make("Box");
			var move = Make("Mover").AddComponent<MoveTo>();
			move.theObject = box;
			move.target = Vector3.right;
			move.time = 0.1f;
			move.enabled = false;
			var early = Make("Early").AddComponent<Scripts.EnableAfterTime>();
			early.delay = 0.5f;
			// With skipOnAnythingPressed, the K press below ends the 0.5 s wait early, so the move
			// starts at once.
			early.skipOnAnythingPressed = true;
			early.toEnable = new MonoBehaviour[] { move };
			music = Make("Music").AddComponent<AudioSource>();
			var volume = Make("Volume").AddComponent<SetVolumeTo>();
			volume.audioSource = music.gameObject;
			volume.toVolume = 0.2f;
			volume.pitch = 1;
			volume.time = 0.1f;
			volume.enabled = false;
			// Late has no skip, so its 0.3 s wait runs in full even though K was pressed.
			var late = Make("Late").AddComponent<Scripts.EnableAfterTime>();
			late.delay = 0.3f;
			late.toEnable = new MonoBehaviour[] { volume };
		});
		Assert.True(hidden.activeSelf);
		Host.Press(KeyCode.K);
		Host.Run(0.2f);
		// The 0.1 s move finished well within 0.2 s, while the volume change is still held back by
		// Late's delay.
		Assert.Equal(1f, box.transform.position.x, 3);
		Assert.Equal(1f, music.volume);
		Host.Run(0.6f);
		Assert.Equal(1f, box.transform.position.x, 3);
		// By 0.8 s in total, Late has enabled SetVolumeTo and the music has reached 0.2.
		Assert.Equal(0.2f, music.volume, 3);
		Assert.True(flag.enabled);

		rock.transform.position = sensor.transform.position;
		Host.Frame();
		Assert.False(go.enabled);
		hero.transform.position = sensor.transform.position;
		Host.Frame();
		// The hero's arrival enables GoToScene and destroys the sensor within the same frame.
		Assert.True(go.enabled && sensor == null);
		// After two of the three delay frames nothing has loaded; the third frame loads "next".
		Host.Run(0.04f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void FadesEndByRemovingTheirObjectAndFadedTextGoes()
	{
		GameObject fading = null, text = null;
		Host.Build(() =>
		{
			fading = Make("Fading");
			fading.AddComponent<Renderer>();
			// The fade runs from alpha 0 to 1 over 0.5 s, then the object lasts 0.1 s more before
			// it is destroyed.
			var fade = fading.AddComponent<Fade>();
			fade.fadeIn = true;
			fade.fadeTime = 0.5f;
			fade.lastAfter = 0.1f;
			text = Make("Text");
			text.AddComponent<TextMesh>();
			text.AddComponent<Renderer>();
			text.AddComponent<AutoDestroyTextEffect>();
		});
		Host.Frame();
		Assert.Equal(0f, fading.renderer.material.color.a);
		Host.Run(0.3f);
		Assert.InRange(fading.renderer.material.color.a, 0.2f, 0.8f);
		Host.Run(0.3f);
		Assert.Equal(1f, fading.renderer.material.color.a);
		Host.Run(0.1f);
		Assert.True(fading == null);

		Assert.True(text != null);
		// The text object survives while it is visible. Fading it to 0 over 0.2 s gets it
		// destroyed by 0.3 s.
		iTween.FadeTo(text, 0, 0.2f);
		Host.Run(0.3f);
		Assert.True(text == null);
	}
}
