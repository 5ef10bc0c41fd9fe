// Stand-in for the Unity engine, not the engine itself: objects, components and transforms, as
// much as the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { Engine.toDestroy.Add(o); }
		public static void DestroyImmediate(Object o) { Engine.Kill(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			(o is Component c ? c.gameObject : (GameObject)o).kept = true;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy(original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activate(copy);
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			GameObject copy = Engine.Copy(original, parent);
			Engine.Activate(copy);
			return copy;
		}

		// Like Unity, these find objects that are active in the hierarchy only.
		static IEnumerable<Object> Found(Type type)
		{
			var live = Engine.objects.Where(g => g.activeInHierarchy);
			return type == typeof(GameObject) ? live : live.SelectMany(g => g.components).Where(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)Found(typeof(T)).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Found(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Found(type).ToArray();
			var array = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(array, 0);
			return array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) {
				return;
			}
			active = value;
			if (value) {
				Engine.Activate(this);
			}
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			Engine.order.TryAdd(c.GetType(), Engine.order.Count);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only the first type of each RequireComponent is added here. Unity's attribute holds
			// up to three types and adds each one that is missing.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.m_Type0) == null) {
					AddComponent(r.m_Type0);
				}
			}
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (Engine.defer == 0 && activeInHierarchy) {
				Engine.Wake(c);
			}
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored. With RequireReceiver, Unity logs an error when no
			// component has the method; this stub never does.
			Engine.Message(this, methodName);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here. Unity also treats a name containing '/' as a path
			// down the hierarchy.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set {
				bool was = _enabled;
				_enabled = value;
				// Setting enabled to false sends no OnDisable here. Unity calls OnDisable on an
				// active behaviour that was enabled.
				if (value && !was && awoken && gameObject.activeInHierarchy) {
					Engine.Call(this, "OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return _parent; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				Detach();
				_parent = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = pos;
				rotation = rot;
				localScale = Divide(scale, value == null ? Vector3.one : value.lossyScale);
			}
		}

		internal void Detach()
		{
			if ((object)_parent != null) {
				_parent.children.Remove(this);
			}
			_parent = null;
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		Vector3 TransformPoint(Vector3 local)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, local);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = _parent == null ? world : _parent.InverseTransformPoint(world);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
	}
}
