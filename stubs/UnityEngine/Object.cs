// Stand-in for the Unity engine, which can't be had here: the scene's objects and their components.
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool dead;

		internal virtual bool Dead => dead;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone((GameObject)original, position, rotation);

		public static void Destroy(Object obj)
		{
			foreach (GameObject o in ((GameObject)obj).Family()) {
				o.dead = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, inScene = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public bool activeSelf => active;
		internal bool Live => !dead && inScene && active && (transform.parent == null || transform.parent.gameObject.Live);

		public static GameObject Find(string name) => Host.Live.FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live.FirstOrDefault(o => o.tag == tag);

		public void SetActive(bool value)
		{
			active = value;
			Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = (T)Add(new T());
			Host.Wake(this);
			return component;
		}

		internal Component Add(Component component)
		{
			component.go = this;
			components.Add(component);
			return component;
		}

		internal IEnumerable<GameObject> Family() => transform.children.SelectMany(t => t.gameObject.Family()).Prepend(this);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>() => Family().SelectMany(o => o.components.OfType<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		internal GameObject go;

		internal override bool Dead => go.dead;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag => go.tag;
		public Rigidbody rigidbody => go.rigidbody;
		public Renderer renderer => go.GetComponent<Renderer>();

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInParent<T>() where T : class => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Kept in world space; moving a transform moves its children with it.
		/// </summary>
		public Vector3 position {
			get => worldPosition;
			set {
				Vector3 shift = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) {
					child.position += shift;
				}
			}
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}
}
