// Stand-in for the Unity engine, written for this project: objects, components, transforms and
// behaviours, with only the members the project calls. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	/// <summary>
	/// Base of what Unity owns: compares equal to null once destroyed.
	/// </summary>
	public class Object
	{
		private string m_Name = "";
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// A GameObject (or a component's object) is cloned with its components and children:
		/// public and [SerializeField] fields are copied, references into the tree point at the
		/// clones, then the clones wake up. Other objects are copied shallowly.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name += "(Clone)";
				return (T)copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = src.CloneTree(map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			if (root.activeInHierarchy) Engine.Wake(root);
			return (T)map[original];
		}

		// Unity's serialization rules: public or [SerializeField], not readonly or [NonSerialized].
		private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
						f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		private static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || !t.IsDefined(typeof(SerializableAttribute), false)) return t.IsValueType && t.Namespace == "UnityEngine";
			return t.IsValueType || !(t.Namespace ?? "").StartsWith("System");
		}

		private static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if ((object)o != null) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList l)
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(Copy(e, map, depth));
				return r;
			}
			if (depth >= 10) return null;
			object n = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}

	/// <summary>
	/// A scene object: its components (the first is always its RectTransform) and children.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, keep;
		private bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			components.Add(new RectTransform { gameObject = this });
			Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// not under an asset (prefab) root
		internal bool InScene { get { GameObject r = transform.root.gameObject; return !r.isAsset && !r.destroyed; } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			if (!value && activeInHierarchy && InScene)
				Engine.Walk(this, Engine.StopCoroutines);
			active = value;
			if (value && activeInHierarchy && InScene) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the component; it wakes at once if the object is active in the scene.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy && InScene) Engine.WakeOne(m);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>
		/// Calls the method of that name (any visibility) on every behaviour of the object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour m && Engine.Method(m.GetType(), methodName) != null)
				{
					found = true;
					Engine.Call(m, methodName, value);
				}
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		// a copy of this tree, not woken, fields not yet copied
		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(name) { active = active };
			map[this] = g;
			map[transform] = g.transform;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in transform) t.gameObject.CloneTree(map).transform.Attach(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	/// <summary>
	/// Position and scale (no rotation) in a parent / children tree.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private Transform m_Parent;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// The direct child of that name ("a/b" goes down).
		/// </summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) t = t == null ? null : t.children.Find(c => c.name == part);
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		private Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent == null ? value : Vector3.Unscale(value - m_Parent.position, m_Parent.lossyScale); }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Attach(p);
			if (worldPositionStays)
			{
				position = pos;
				localScale = p == null ? scale : Vector3.Unscale(scale, p.lossyScale);
			}
			if (gameObject.activeInHierarchy && gameObject.InScene) Engine.Wake(gameObject);
		}

		internal void Attach(Transform p)
		{
			if (m_Parent != null) m_Parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
		}
	}

	/// <summary>
	/// Every object's transform.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	/// <summary>
	/// Scripts: Awake, Start, Update, OnApplicationPause and OnApplicationQuit are found by name
	/// (private too, up the class chain) and called by the Engine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// The first step runs at once; the rest after each frame's Updates.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo mi = Engine.Method(GetType(), methodName);
			object[] args = mi.GetParameters().Length == 0 ? null : new[] { value };
			return StartCoroutine((IEnumerator)mi.Invoke(this, args));
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
	}
}
