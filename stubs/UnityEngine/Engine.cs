// Stand-in for the Unity engine, written for this project: the frame loop that Unity runs (as the
// host API Engine), Time, Input, Application and Debug, with only the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// What Unity itself does, for the host: frames, pointer and key input, pause, prefab assets.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static GameObject pressed, pressHandler;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>Exceptions thrown by the game's callbacks (Unity logs them and goes on; so does this).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>The live scene root objects, in creation order.</summary>
		public static List<GameObject> Roots { get { return roots.FindAll(g => !g.destroyed); } }

		/// <summary>
		/// A prefab root: it and what is parented under it are not in the scene (no Awake, Start,
		/// Update) until instantiated. Parent objects under it before adding their components.
		/// </summary>
		public static GameObject MakeAsset(string name)
		{
			GameObject go = new GameObject(name);
			roots.Remove(go);
			go.isAsset = true;
			assets.Add(go);
			return go;
		}

		/// <summary>
		/// One frame of 1/30 s: Start of new behaviours, every Update, coroutines, then destroys.
		/// </summary>
		public static void Frame()
		{
			Flush(); // destroys from input handled between frames
			Time.frameCount++;
			Time.t += Time.deltaTime;
			Input.Latch();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour m in live)
			{
				if (m.started || !Alive(m)) continue;
				m.started = true;
				if (Call(m, "Start") is IEnumerator e) StartCoroutine(m, e);
			}
			foreach (MonoBehaviour m in live) if (m.started && Alive(m)) Call(m, "Update");
			RunCoroutines();
			Input.Clear();
			Flush();
		}

		private static void Flush()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) Kill(o);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quitRequested; i--) Frame();
		}

		public static void KeyDown(KeyCode key) { Input.keysNext.Add(key); }

		/// <summary>
		/// A finger goes down on go: OnPointerDown to the nearest (go or ancestor) down handler.
		/// </summary>
		public static void PointerDown(GameObject go)
		{
			Input.Press();
			pressed = go;
			pressHandler = null;
			if (go == null || !go.activeInHierarchy) return;
			PointerEventData e = EventData(go);
			pressHandler = Send<IPointerDownHandler>(Target<IPointerDownHandler>(go), h => h.OnPointerDown(e)) ?? Target<IPointerClickHandler>(go);
		}

		/// <summary>
		/// The finger lifts: OnPointerUp to the pressed handler, then OnPointerClick when the
		/// pressed object's nearest click handler is that same object (as in Unity).
		/// </summary>
		public static void PointerUp()
		{
			Input.Release();
			GameObject go = pressed, handler = pressHandler;
			pressed = pressHandler = null;
			if (handler == null) return;
			PointerEventData e = EventData(go);
			Send<IPointerUpHandler>(handler, h => h.OnPointerUp(e));
			if (go != null && Target<IPointerClickHandler>(go) == handler) Send<IPointerClickHandler>(handler, h => h.OnPointerClick(e));
		}

		/// <summary>OnApplicationPause(paused) to every live behaviour.</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>
		/// For tests: a fresh world (everything destroyed, resources, scenes, time, input cleared).
		/// </summary>
		public static void Reset()
		{
			List<GameObject> all = new List<GameObject>(roots);
			all.AddRange(assets);
			foreach (GameObject go in all) Kill(go);
			roots.Clear();
			assets.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			Errors.Clear();
			Resources.Clear();
			PlayerPrefs.Forget();
			SceneManagement.SceneManager.Clear();
			Time.t = 0;
			Time.frameCount = 0;
			Input.Release();
			Input.Clear();
			Input.keysNext.Clear();
			Input.downNext = Input.upNext = false;
			pressed = pressHandler = null;
			quitRequested = false;
		}

		internal static void Broadcast(string method, object arg = null)
		{
			foreach (MonoBehaviour m in Behaviours()) if (Alive(m)) Call(m, method, arg);
		}

		private static bool Alive(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy && m.gameObject.InScene;
		}

		// the behaviours of active scene objects, now
		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) Walk(root, m => { if (m.awoken) list.Add(m); });
			return list;
		}

		// every behaviour under go that is active
		internal static void Walk(GameObject go, Action<MonoBehaviour> action)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) action(m);
			foreach (Transform t in go.transform) Walk(t.gameObject, action);
		}

		// Awake (once) for what just became active
		internal static void Wake(GameObject go) { Walk(go, WakeOne); }

		internal static void WakeOne(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Call(m, "Awake");
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform) Kill(t.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				Transform p = go.transform.parent;
				if (p != null && !p.destroyed) go.transform.Attach(null);
				roots.Remove(go);
				assets.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// a method by name, any visibility, up to (not including) MonoBehaviour
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
			for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { mi = m; break; }
			return methods[(type, name)] = mi;
		}

		// calls the method if there is one; an exception is logged as Unity does
		internal static object Call(MonoBehaviour m, string name, object arg = null)
		{
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) return null;
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : arg is IConvertible && pt.IsPrimitive ? Convert.ChangeType(arg, pt) : arg };
			}
			try { return mi.Invoke(m, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		#region coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!m.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = m, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour m)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)m) c.done = true;
		}

		private static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			c.frame = Time.frameCount;
		}

		// what yields null or 0 resumes in a later frame
		private static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.frame == Time.frameCount) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		#endregion

		#region pointer events
		private static PointerEventData EventData(GameObject go)
		{
			Vector3 p = go == null ? Vector3.zero : go.transform.position;
			return new PointerEventData { position = new Vector2(p.x, p.y) };
		}

		// the nearest of go and its ancestors with an active, enabled T
		private static GameObject Target<T>(GameObject go)
		{
			for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
				if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
			return null;
		}

		private static List<T> Handlers<T>(GameObject go)
		{
			List<T> list = new List<T>();
			if (go == null || !go.activeInHierarchy) return list;
			foreach (Component c in go.components) if (c is T h && (!(c is Behaviour b) || b.enabled)) list.Add(h);
			return list;
		}

		private static GameObject Send<T>(GameObject go, Action<T> action)
		{
			if (go == null) return null;
			foreach (T h in Handlers<T>(go))
			{
				try { action(h); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return go;
		}
		#endregion
	}

	public static class Time
	{
		internal static double t;
		/// <summary>The frame loop's fixed step.</summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get { return (float)t; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>
	/// Input the host gave with Engine.KeyDown / PointerDown / PointerUp; a key or button down / up
	/// is seen during the next frame only.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		internal static bool downNext, upNext;
		private static bool down, up, held;

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Press()
		{
			held = downNext = true;
		}

		internal static void Release()
		{
			if (held) upNext = true;
			held = false;
		}

		internal static void Latch()
		{
			keys.UnionWith(keysNext);
			keysNext.Clear();
			down = downNext;
			up = upNext;
			downNext = upNext = false;
		}

		internal static void Clear()
		{
			keys.Clear();
			down = up = false;
		}
	}

	public static class Application
	{
		/// <summary>Where PlayerPrefs and saved files go; the host sets it.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		/// <summary>Prints "quit", sends OnApplicationQuit and sets Engine.quitRequested.</summary>
		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quitRequested = true;
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Log prints nothing (standard output is the game's); warnings and errors go to standard error.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }

		public static void LogException(Exception exception)
		{
			Engine.Errors.Add(exception);
			Console.Error.WriteLine("exception: " + exception);
		}
	}
}
