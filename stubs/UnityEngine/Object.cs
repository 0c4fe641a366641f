// Stand-in for the Unity engine: objects, components, the transform hierarchy and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj) => Host.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
		/// <summary>
		/// The original is cast to GameObject, so passing a component throws an
		/// InvalidCastException in this stub, unlike Unity, which clones the component's whole
		/// GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone((GameObject)original, position, rotation);
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
				Host.Wake(Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().OrderBy(m => m.order));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Host.Attach(component, this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		internal int order;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		// Engine components are copied whole; scripts are copied as Unity serializes them (Host.Clone).
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Host.Call(this, methodName, value));

		internal override Component Copy() => (Component)Activator.CreateInstance(GetType());
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world pose, as Unity does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				SetParent(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value is null ? worldScale : Divide(worldScale, value.lossyScale);
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only direct children are matched, by exact name, in this stub, unlike Unity's Find,
		/// which also follows a path such as "a/b" down the hierarchy.
		/// </summary>
		public Transform FindChild(string childName) => children.FirstOrDefault(c => c.name == childName);

		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		public Quaternion rotation
		{
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 position
		{
			get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set => localPosition = parent is null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
