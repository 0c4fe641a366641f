// Stand-in for the Unity engine: the built-in components and services the scripts use (camera,
// rendering state, sound, physics, PlayerPrefs, Resources, Debug). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.2f, 0.3f, 0.5f);

		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		float unit => orthographicSize * 2 / Screen.height;

		// Orthographic: a screen pixel is orthographicSize * 2 / Screen.height world units.
		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);

		/// <summary>
		/// Always orthographic here; a Unity camera's result follows its projection, which is
		/// perspective by default.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
		}
	}

	public class Renderer : Component
	{
		Material ownMaterial;
		public bool enabled = true;

		public Material material { get => ownMaterial ??= new Material(); set => ownMaterial = value; }
		/// <summary>
		/// True here whenever enabled on an active object; Unity's isVisible is true only while
		/// some camera sees the renderer.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.ownMaterial = ownMaterial == null ? null : new Material(ownMaterial);
			return copy;
		}
	}

	public class SpriteRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Texture2D mainTexture;

		public Material() { }

		public Material(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
		public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float value) ? value : 0;
	}

	public class Texture2D : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleSystem : Component { }

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true here until Stop; in Unity it goes false once a clip that does not
		/// loop has played out.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		/// <summary>A temporary object that plays the clip and goes when it ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var gameObject = new GameObject("One shot audio");
			gameObject.transform.position = position;
			var source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(gameObject, clip == null ? 0 : clip.length);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;

		/// <summary>An impulse of the given force away from the centre, on a body of mass 1.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) =>
			velocity += (transform.position - explosionPosition).normalized * explosionForce;
	}

	public static class Physics
	{
		/// <summary>The nearest box the ray enters within maxDistance; a box the ray starts in is not hit, as in Unity.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			direction = direction.normalized;
			foreach (var collider in Host.Live<Collider>())
			{
				// Every collider is taken as a box of its object's world scale; Unity uses each
				// collider's own shape and size.
				Vector3 centre = collider.transform.position, size = collider.transform.lossyScale;
				double near = double.NegativeInfinity, far = double.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					double low = centre[i] - Math.Abs(size[i]) / 2 - origin[i], high = low + Math.Abs(size[i]);
					if (Math.Abs(direction[i]) < 1e-9)
					{
						if (low > 0 || high < 0) far = double.NegativeInfinity;
						continue;
					}
					double t1 = low / direction[i], t2 = high / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = collider, distance = (float)near, point = origin + direction * (float)near };
			}
			return hitInfo.collider != null;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>Each new name gets the next user layer, from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name gets a new layer here; Unity returns -1 for a name with no layer
			// defined.
			if (!layers.TryGetValue(layerName, out int layer))
				layers[layerName] = layer = 8 + layers.Count;
			return layer;
		}
	}

	/// <summary>Typed values in memory, read from PlayerPrefs.txt in the working directory at first use and written there by Save.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (var parts in File.ReadAllLines(FileName).Select(line => line.Split('\t', 3)))
							values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();

		public static void Save() => File.WriteAllLines(FileName, Values.Select(p =>
			(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// Load only ever gives a Texture2D, from a png, whatever type is asked for; Unity loads an
	/// asset of the asked type from Resources folders.
	/// </summary>
	public static class Resources
	{
		/// <summary>A Texture2D named after the file when Resources/path.png lies beside the assemblies.</summary>
		public static Object Load(string path, Type systemTypeInstance) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = Path.GetFileName(path) } : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}
}
