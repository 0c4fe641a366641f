// Stand-in for the Unity engine: the host that runs the scripts frame by frame (lifecycle messages,
// coroutines, destroys, levels, plain physics), and the host side that the example and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<(Object target, double at)> timed = new List<(Object, double)>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
		// Every frame is this long in real time; scaled time moves by it times Time.timeScale.
		const double frameLength = 0.02;
		static int building, created, frames;
		internal static string pendingLevel;
		internal static bool quitCancelled;

		/// <summary>Set once Application.Quit goes through.</summary>
		public static bool stopped { get; internal set; }

		/// <summary>Empties the world and puts the engine back as it starts, with a fixed random sequence; saved PlayerPrefs are read again.</summary>
		public static void Reset()
		{
			objects.Clear(); components.Clear(); waking.Clear(); routines.Clear(); doomed.Clear(); timed.Clear(); levels.Clear(); touching.Clear();
			building = 0; pendingLevel = null; stopped = false;
			Time.now = Time.real = 0; Time.timeScale = 1;
			Random.random = new System.Random(0);
			Input.keys.Clear(); Input.lastKeys.Clear(); Input.axes.Clear(); Input.button = Input.lastButton = false; Input.mousePosition = Vector3.zero;
			Screen.SetResolution(800, 600, false); Screen.showCursor = true;
			Application.loadedLevelName = "";
			AudioListener.volume = 1;
			PlayerPrefs.values = null;
		}

		public static void Register(string level, Action builder) => levels[level] = builder;

		/// <summary>Builds objects as a level or a clone is built: their Awakes wait until all of it exists.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
			{
				var list = waking.OrderBy(m => m.order).ToList();
				waking.Clear();
				Wake(list);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameLength); i++)
				Frame();
		}

		public static void Frame()
		{
			frames++;
			Time.deltaTime = (float)frameLength * Time.timeScale;
			Time.now += frameLength * Time.timeScale;
			Time.real += frameLength;
			List<MonoBehaviour> starting;
			while ((starting = Behaviours().Where(m => m.awoken && !m.started && Ready(m)).ToList()).Count > 0)
				foreach (var m in starting)
				{
					m.started = true;
					Send(m, "Start");
				}
			if (Time.timeScale > 0)
			{
				// At most one fixed step per frame here; Unity runs as many FixedUpdates as scaled
				// time has covered, which can be none or several in a frame.
				Each("FixedUpdate");
				PhysicsStep();
			}
			Each("Update");
			Resume(false);
			Each("LateUpdate");
			Resume(true);
			doomed.AddRange(timed.Where(t => Time.now >= t.at).Select(t => t.target));
			timed.RemoveAll(t => Time.now >= t.at);
			while (doomed.Count > 0)
			{
				var list = doomed.ToList();
				doomed.Clear();
				list.ForEach(DestroyNow);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			Input.lastKeys = new HashSet<KeyCode>(Input.keys);
			Input.lastButton = Input.button;
		}

		// Input, as the player gives it between frames.
		public static void Key(KeyCode key, bool down)
		{
			if (down) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}
		public static void Mouse(bool down) => Input.button = down;
		public static void Pointer(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
		public static void Axis(string name, float value) => Input.axes[name] = value;

		public static void Press(KeyCode key)
		{
			Key(key, true);
			Frame();
			Key(key, false);
			Frame();
		}

		/// <summary>Moves the pointer to a screen point, lets the physics see it there, and clicks.</summary>
		public static void Click(float x, float y)
		{
			Pointer(x, y);
			Frame();
			Frame();
			Mouse(true);
			Frame();
			Mouse(false);
			Frame();
		}

		internal static IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();
		/// <summary>The components of that type on active objects, oldest first.</summary>
		public static IEnumerable<T> Live<T>() where T : Component => components.OfType<T>().Where(c => c.gameObject.activeInHierarchy);
		static bool Ready(MonoBehaviour m) => m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;

		internal static void Attach(Component component, GameObject gameObject)
		{
			component.gameObject = gameObject;
			component.order = created++;
			gameObject.components.Add(component);
			components.Add(component);
			if (!(component is MonoBehaviour m))
				return;
			foreach (var field in Serialized(m.GetType()).Where(f => f.GetValue(m) == null))
				if (field.FieldType == typeof(string)) field.SetValue(m, "");
				else if (field.FieldType.IsArray) field.SetValue(m, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			if (gameObject.activeInHierarchy)
				Wake(new[] { m });
		}

		// A script's public fields are what Unity serializes: its public strings and arrays are never null.
		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (; type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!field.IsDefined(typeof(NonSerializedAttribute)))
						yield return field;
		}

		internal static void Wake(IEnumerable<MonoBehaviour> list)
		{
			if (building > 0)
			{
				waking.AddRange(list);
				return;
			}
			foreach (var m in list.ToList())
				if (!m.awoken && !m.destroyed && m.gameObject.activeInHierarchy)
				{
					m.awoken = true;
					Send(m, "Awake");
				}
		}

		// A message goes to the most derived declaration of that name, private ones included.
		internal static object Call(MonoBehaviour target, string message, object argument)
		{
			var key = (target.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length < 2);
				methods[key] = method;
			}
			try
			{
				return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static void Send(MonoBehaviour target, string message, object argument = null)
		{
			if (Call(target, message, argument) is IEnumerator routine)
				target.StartCoroutine(routine);
		}

		internal static void SendAll(string message, object argument)
		{
			foreach (var m in Behaviours().Where(m => m.awoken && !m.destroyed && m.gameObject.activeInHierarchy).ToList())
				Send(m, message, argument);
		}

		// Update, LateUpdate and FixedUpdate go to the newest behaviour first.
		static void Each(string message)
		{
			foreach (var m in Behaviours().Reverse().ToList())
				if (m.started && Ready(m))
					Send(m, message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			routines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		static void Step(Coroutine coroutine)
		{
			bool more = false;
			try { more = coroutine.owner != null && coroutine.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); }
			if (!more)
			{
				coroutine.done = true;
				routines.Remove(coroutine);
				return;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = frames;
			if (coroutine.wait is WaitForSeconds w)
				coroutine.until = Time.now + w.seconds - 1e-6;
		}

		// Waits other than the end of the frame are over in the frame after the yield at the soonest.
		static void Resume(bool endOfFrame)
		{
			foreach (var c in routines.ToList())
			{
				bool ready = c.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && c.frame < frames && (c.wait is WaitForSeconds ? Time.now >= c.until : !(c.wait is Coroutine inner) || inner.done);
				if (ready || c.owner == null)
					Step(c);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (delay > 0) timed.Add((obj, Time.now + delay));
			else doomed.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			if (obj is GameObject g)
			{
				foreach (var child in g.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (var component in g.components.ToList())
					DestroyNow(component);
				g.transform.SetParent(null);
				objects.Remove(g);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m && m.awoken)
					Send(m, "OnDestroy");
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			obj.destroyed = true;
		}

		// A clone's references to objects inside the original point at their copies.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject root = null;
			Build(() =>
			{
				root = CloneTree(original, null, copies);
				root.name += "(Clone)";
				root.transform.position = position;
				root.transform.rotation = rotation;
				foreach (var (from, to) in copies.Where(p => p.Key is MonoBehaviour).Select(p => ((MonoBehaviour)p.Key, (MonoBehaviour)p.Value)).ToList())
				{
					to.enabled = from.enabled;
					foreach (var field in Serialized(from.GetType()))
						field.SetValue(to, Remap(field.GetValue(from), copies));
				}
			});
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			copies[original] = copy;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var component in original.components.Where(c => !(c is Transform)))
			{
				var componentCopy = component.Copy();
				componentCopy.destroyed = false;
				Attach(componentCopy, copy);
				copies[component] = componentCopy;
			}
			foreach (var child in original.transform.children)
				CloneTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object obj)
				return copies.TryGetValue(obj, out Object copy) ? copy : obj;
			if (value is Array array)
			{
				var result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++)
					result.SetValue(Remap(result.GetValue(i), copies), i);
				return result;
			}
			return value;
		}

		// Objects not kept by DontDestroyOnLoad go, the builder runs, then every object hears of it.
		static void Load(string level)
		{
			if (!levels.TryGetValue(level, out Action builder))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToList())
				DestroyNow(g);
			Build(() =>
			{
				builder();
				Application.loadedLevelName = level;
			});
			// The index passed is the level's place in registration order; Unity passes its index
			// in the build settings.
			SendAll("OnLevelWasLoaded", levels.Keys.ToList().IndexOf(level));
		}

		// Each collider is a box at its object's position, sized by its world scale.
		static void PhysicsStep()
		{
			foreach (var body in Live<Rigidbody>().ToList())
			{
				if (body.useGravity)
					body.velocity += Vector3.down * 9.81f * Time.deltaTime;
				// Bodies pass through each other here: contacts only send messages, while Unity's
				// solver also keeps colliders that are not triggers apart.
				body.transform.position += body.velocity * Time.deltaTime;
			}
			var now = new HashSet<(Component, Component)>();
			Touch(Live<Collider>().ToList<Component>(), now);
			Touch(Live<Collider2D>().ToList<Component>(), now);
			// Only pairs with a trigger hear of parting, and no Stay messages go out; Unity also
			// sends OnCollisionExit and the Stay messages each physics step.
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed && (Trigger(a) || Trigger(b)))
					Contact(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Touch(List<Component> shapes, HashSet<(Component, Component)> now)
		{
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Component a = shapes[i], b = shapes[j];
					if (!Overlap(a, b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					// Trigger messages go out here even when neither object has a Rigidbody; Unity
					// sends them only if one of the two has one.
					if (Trigger(a) || Trigger(b))
						Contact(a, b, "OnTriggerEnter");
					else if (a.rigidbody != null || b.rigidbody != null)
						Contact(a, b, "OnCollisionEnter");
				}
		}

		static bool Trigger(Component shape) => shape is Collider c ? c.isTrigger : ((Collider2D)shape).isTrigger;

		static bool Overlap(Component a, Component b)
		{
			Vector3 d = a.transform.position - b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
			bool Axis(int i) => Math.Abs(d[i]) <= (Math.Abs(sa[i]) + Math.Abs(sb[i])) / 2;
			return Axis(0) && Axis(1) && (a is Collider2D || Axis(2));
		}

		static void Contact(Component a, Component b, string message)
		{
			string suffix = a is Collider2D ? "2D" : "";
			foreach (var (self, other) in new[] { (a, b), (b, a) })
			{
				object argument = !message.StartsWith("OnCollision") ? other
					: other is Collider c ? new Collision { collider = c } : (object)new Collision2D { collider = (Collider2D)other };
				// Only scripts on the collider's own object hear the contact; Unity also sends it
				// to the object holding the attached Rigidbody.
				foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
					Send(m, message + suffix, argument);
			}
		}
	}

	public static class Time
	{
		internal static double now, real;
		public static float timeScale = 1;
		/// <summary>
		/// A constant here; Unity lets scripts set Time.fixedDeltaTime.
		/// </summary>
		public const float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup => (float)real;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Loads at the end of the frame; the last call of the frame wins.</summary>
		public static void LoadLevel(string name) => Host.pendingLevel = name;

		/// <summary>Unless a script cancels it, stops the run and writes PlayerPrefs, as Unity does on quitting.</summary>
		public static void Quit()
		{
			Host.quitCancelled = false;
			Host.SendAll("OnApplicationQuit", null);
			if (!Host.quitCancelled)
			{
				Host.stopped = true;
				PlayerPrefs.Save();
			}
		}

		public static void CancelQuit() => Host.quitCancelled = true;
	}

	public enum KeyCode
	{
		/// <summary>
		/// These values run on from 0 and differ from Unity's KeyCode numbers, so a key kept as its
		/// number means a different key in Unity.
		/// </summary>
		None = 0, Backspace, Return, Escape, Space, Period,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool button, lastButton;

		public static Vector3 mousePosition { get; internal set; }
		public static bool anyKeyDown => keys.Any(k => !lastKeys.Contains(k)) || GetMouseButtonDown(0);

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		/// <summary>
		/// Only the left button exists here, so any other index gives false; Unity also reads the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int index) => index == 0 && button;
		public static bool GetMouseButtonDown(int index) => index == 0 && button && !lastButton;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public struct Resolution
	{
		public int width, height;
	}

	/// <summary>A stand-in display with a short list of modes, the largest of them the desktop.</summary>
	public static class Screen
	{
		public static Resolution[] resolutions => new[] { (640, 480), (800, 600), (1024, 768), (1280, 720), (1920, 1080) }
			.Select(m => new Resolution { width = m.Item1, height = m.Item2 }).ToArray();
		public static Resolution currentResolution => resolutions.Last();
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 600;
		public static bool fullScreen { get; private set; }
		public static bool showCursor = true;

		/// <summary>
		/// Takes effect at once here; Unity applies a resolution change when the current frame
		/// ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
