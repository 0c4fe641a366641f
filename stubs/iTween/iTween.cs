// Replacement for the iTween tween library: the calls the game makes, each a component on its target
// that tweens for real on scaled time, one step a frame.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine }

	string method;
	float time, elapsed;
	EaseType ease;
	Action<float> step;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	static T Arg<T>(Hashtable args, string key, T otherwise) => args.ContainsKey(key) ? (T)args[key] : otherwise;

	static void Launch(GameObject target, string method, Hashtable args, Action<float> step)
	{
		var tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.time = Convert.ToSingle(Arg<object>(args, "time", 1f));
		// An easetype given as a string fails this cast, and a missing one gives linear, unlike
		// iTween, which also takes the type's name as a string and defaults to easeOutExpo.
		tween.ease = Arg(args, "easetype", EaseType.linear);
		tween.step = step;
	}

	static void Move(GameObject target, string method, Hashtable args, Func<Vector3, Vector3> destination)
	{
		bool local = Arg(args, "islocal", false);
		Transform t = target.transform;
		Vector3 from = local ? t.localPosition : t.position, to = destination(from);
		Launch(target, method, args, p =>
		{
			Vector3 at = from + (to - from) * p;
			if (local) t.localPosition = at;
			else t.position = at;
		});
	}

	public static void MoveTo(GameObject target, Hashtable args) => Move(target, "MoveTo", args, from => (Vector3)args["position"]);
	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
	public static void MoveBy(GameObject target, Hashtable args) => Move(target, "MoveBy", args, from => from + (Vector3)args["amount"]);
	public static void MoveBy(GameObject target, Vector3 amount, float time) => MoveBy(target, Hash("amount", amount, "time", time));

	/// <summary>Random offsets within the amount, back at the start when done.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		bool local = Arg(args, "islocal", false);
		Transform t = target.transform;
		Vector3 start = local ? t.localPosition : t.position, amount = (Vector3)args["amount"];
		Launch(target, "ShakePosition", args, p =>
		{
			Vector3 at = p >= 1 ? start : start + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
			if (local) t.localPosition = at;
			else t.position = at;
		});
	}

	/// <summary>The alpha of the renderers' material colour; a time of 0 applies at once.</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Material[] materials = target.GetComponentsInChildren<Renderer>().Select(r => r.material).ToArray();
		float[] from = materials.Select(m => m.color.a).ToArray();
		float to = Convert.ToSingle(args["amount"]);
		Action<float> step = p =>
		{
			for (int i = 0; i < materials.Length; i++)
				materials[i].color = new Color(materials[i].color.r, materials[i].color.g, materials[i].color.b, from[i] + (to - from[i]) * p);
		};
		if (Convert.ToSingle(args["time"]) <= 0) step(1);
		else Launch(target, "FadeTo", args, step);
	}

	public static void FadeTo(GameObject target, float alpha, float time) => FadeTo(target, Hash("amount", alpha, "time", time));

	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		float fromVolume = source.volume, fromPitch = source.pitch;
		Launch(target, "AudioTo", Hash("time", time), p =>
		{
			source.volume = fromVolume + (volume - fromVolume) * p;
			source.pitch = fromPitch + (pitch - fromPitch) * p;
		});
	}

	public static void Stop(GameObject target, string type, bool includeChildren)
	{
		foreach (var tween in includeChildren ? target.GetComponentsInChildren<iTween>() : target.GetComponents<iTween>())
			if (tween.method == type)
				Destroy(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		step(Ease(p));
		if (p >= 1)
			Destroy(this);
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeInSine: return 1 - (float)Math.Cos(p * Mathf.PI / 2);
			case EaseType.easeOutSine: return (float)Math.Sin(p * Mathf.PI / 2);
			case EaseType.easeInOutSine: return (1 - (float)Math.Cos(p * Mathf.PI)) / 2;
			default: return p;
		}
	}
}
