using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What a day of the game holds around its objects: the manager with its effects, the camera rig,
/// the player on the "Player" layer, the sounds and the prompt text.
/// </summary>
public abstract class Day : World
{
	protected GameObject camera;
	protected Player player;
	protected SoundManager sounds;

	protected void BuildDay(Action more)
	{
		Host.Build(() =>
		{
			var misc = EffectsManager();
			foreach (string effect in new[] { "Lovely1", "SadExplode", "Explosion", "GroundImpact" })
				Make(effect, misc).AddComponent<Effect>().lifeTime = 10;
			var rig = Make("Rig");
			camera = Make("Main Camera", rig);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			rig.AddComponent<CameraController>();
			var body = Make("Player");
			body.layer = LayerMask.NameToLayer("Player");
			body.AddComponent<Collider>();
			player = body.AddComponent<Player>();
			sounds = Make("Sounds").AddComponent<SoundManager>();
			sounds.Alarm_Loop_S = Source("Alarm");
			sounds.Office_BG_S = Source("Office");
			sounds.Battle_BG_S = Source("Battle");
			sounds.Combat_Loop_S = Source("Combat");
			sounds.PlateBreak = new[] { Clip("PlateBreak") };
			sounds.StuffHit = new[] { Clip("StuffHit") };
			sounds.Explosion = new[] { Clip("Explosion1"), Clip("Explosion2") };
			sounds.JumpOutOfSky = Clip("JumpOutOfSky");
			sounds.ImpactGround = Clip("ImpactGround");
			Make("promptText").AddComponent<TextMesh>();
			more();
		});
	}

	static AudioSource Source(string name)
	{
		var source = Make(name).AddComponent<AudioSource>();
		source.Play();
		return source;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

	/// <summary>The clips that one-shot sounds are playing now, and where.</summary>
	protected static (string, Vector3)[] Played() =>
		Host.Live<AudioSource>().Where(s => s.name == "One shot audio").Select(s => (s.clip.name, s.transform.position)).ToArray();

	protected static Vector3[] Effects(string name) => Host.Live<Effect>().Where(e => e.name == name + "(Clone)").Select(e => e.transform.position).ToArray();

	/// <summary>Whether the rig's camera leaves its centre within the next frames.</summary>
	protected bool Shakes(float seconds)
	{
		bool moved = false;
		for (int frame = 0; frame < seconds / 0.02f; frame++)
		{
			Host.Frame();
			moved |= camera.transform.localPosition != Vector3.zero;
		}
		return moved;
	}
}
