// Stand-in for iTween (the tweening library), written for this project: MoveTo, ScaleTo and ValueTo,
// tweening linearly over frames (easetype is ignored), with only the members it calls.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween, as a component on its target that runs in Update. Keys (any case): x, y, z,
/// position, scale, islocal, time (default 1), delay, from, to, onupdate, onupdatetarget,
/// oncomplete, oncompletetarget; callbacks go by SendMessage (onupdate gets a ValueTo's value).
/// </summary>
public class iTween : MonoBehaviour
{
	private Hashtable args;
	private string type;
	private float elapsed;
	private bool running, disposed;
	private Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	// a new move or scale replaces the one running on the target
	private static void Launch(GameObject target, Hashtable args, string type)
	{
		if (type != "value") foreach (iTween t in target.GetComponents<iTween>()) if (t.type == type) t.Dispose();
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
	}

	private void Dispose()
	{
		disposed = true;
		Destroy(this);
	}

	private float Get(string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }

	private Vector3 Target(Vector3 v)
	{
		if (args[type == "move" ? "position" : "scale"] is Vector3 given) v = given;
		return new Vector3(Get("x", v.x), Get("y", v.y), Get("z", v.z));
	}

	private bool IsLocal { get { return args["islocal"] is bool b && b; } }

	private void Update()
	{
		if (disposed) return;
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0), time = Get("time", 1);
		if (elapsed + 1e-4f < delay) return;
		if (!running)
		{
			running = true;
			if (type == "value") from.x = Get("from", 0);
			else from = type == "scale" ? transform.localScale : IsLocal ? transform.localPosition : transform.position;
			to = type == "value" ? new Vector3(Get("to", 0), 0, 0) : Target(from);
		}
		float p = time <= 0 || elapsed - delay + 1e-4f >= time ? 1 : (elapsed - delay) / time;
		Vector3 v = from + (to - from) * p;
		if (type == "scale") transform.localScale = v;
		else if (type == "move" && IsLocal) transform.localPosition = v;
		else if (type == "move") transform.position = v;
		Callback("onupdate", type == "value" ? (object)v.x : null);
		if (p < 1) return;
		Dispose();
		Callback("oncomplete", null);
	}

	private void Callback(string key, object value)
	{
		if (!(args[key] is string method)) return;
		GameObject target = args[key + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage(method, value);
	}
}
