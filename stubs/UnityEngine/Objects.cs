// Stand-in for Unity's engine: objects, components, the transform hierarchy, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] public string name;

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return (object)this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, true); }
		public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity, false); }

		// Clones the object with its children and components: fresh components, public fields and arrays copied,
		// references into the cloned hierarchy pointed at the clone; the clone's active scripts get Awake before it is returned.
		static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			if (place)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			foreach (Object o in map.Values)
				if (o is MonoBehaviour && ((MonoBehaviour)o).gameObject.activeInHierarchy) Engine.Call((Component)o, "Awake", null);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && t.Assembly != engine)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null && map.ContainsKey(o)) return map[o];
			Array a = v as Array;
			if (a == null) return v;
			// Only arrays are copied here, so a List field is shared by the original and the
			// clone, while Unity gives the clone its own list.
			a = (Array)a.Clone();
			if (a.Rank == 1 && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.scene.Add(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag here. Unity's SetActive also calls OnEnable or OnDisable on the
		/// scripts, and Awake on first activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			// Here the component is only constructed and attached. Unity's AddComponent also runs
			// Awake and OnEnable at once on a new script of an active object.
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T c = GetComponent<T>();
			foreach (Transform child in transform.children) if (c == null) c = child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.scene) if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// Setting enabled only stores the value here; in Unity it also calls OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public void StartCoroutine(string methodName)
		{
			IEnumerator e = (IEnumerator)Engine.Call(this, methodName, null);
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName, body = e };
			if (Engine.Step(r)) Engine.routines.Add(r);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine r in Engine.routines) if (r.owner == this && r.name == methodName) r.stopped = true;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform up;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		internal void SetParent(Transform p)
		{
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
		}

		// Like Unity's, setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return up; }
			set { Vector3 p = position; Quaternion r = rotation; SetParent(value); position = p; rotation = r; }
		}
		public Transform GetChild(int i) { return children[i]; }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// Only direct children are matched, by exact name, here. Unity's Transform.Find also takes
		/// a path such as "a/b".
		/// </summary>
		public Transform Find(string n) { return children.Find(c => c.gameObject.name == n); }

		public Vector3 lossyScale
		{
			get
			{
				if (up == null) return localScale;
				Vector3 s = up.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 position
		{
			get { return up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
	}
}
