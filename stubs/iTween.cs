// Stand-in for the iTween add-on, a working tween engine: each tween is a component on the tweened object that
// moves, scales or rotates it from its current value over "time" after "delay", along the named ease curve,
// and at the end sends "oncomplete" to "oncompletetarget" (or to the object itself).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInQuart, easeOutQuart, easeInQuint, easeOutQuint,
		easeInOutQuint, easeInOutSine, easeOutElastic, easeOutExpo
	}

	public enum LoopType { none, loop, pingPong }

	[NonSerialized] string kind;
	[NonSerialized] Hashtable args;
	[NonSerialized] float delay, duration, elapsed;
	[NonSerialized] EaseType ease;
	[NonSerialized] LoopType loop;
	[NonSerialized] bool ignoreTimeScale, begun, backwards, finished;
	[NonSerialized] Vector3 from, to;
	[NonSerialized] Vector3[] path;

	/// <summary>Keys are case-insensitive: "onComplete" is "oncomplete".</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[(string)args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	public static void Stop()
	{
		foreach (GameObject go in Engine.SceneObjects()) Stop(go);
	}

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween) Engine.DestroyNow(c);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	/// <summary>A new tween of a kind replaces the one of that kind running on the object.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (Component c in target.components.ToArray())
		{
			iTween running = c as iTween;
			if (running != null && running.kind == kind) Engine.DestroyNow(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	Vector3 Current
	{
		get
		{
			if (kind == "move") return transform.position;
			if (kind == "scale") return transform.localScale;
			return transform.rotation.eulerAngles;
		}
	}

	void Begin()
	{
		begun = true;
		from = Current;
		to = args.Contains("position") ? (Vector3)args["position"] : from;
		to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
		if (kind == "rotate")
			for (int i = 0; i < 3; i++)
			{
				float d = (Get(to, i) - Get(from, i)) % 360f;
				to = Set(to, i, Get(from, i) + (d > 180f ? d - 360f : d < -180f ? d + 360f : d));
			}
		Vector3[] nodes = args["path"] as Vector3[];
		if (kind == "move" && nodes != null && nodes.Length > 0)
		{
			List<Vector3> walk = new List<Vector3>(nodes);
			if (walk[0] != from) walk.Insert(0, from);
			path = walk.ToArray();
		}
	}

	static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

	static Vector3 Set(Vector3 v, int i, float value)
	{
		if (i == 0) v.x = value; else if (i == 1) v.y = value; else v.z = value;
		return v;
	}

	void Apply(float t)
	{
		Vector3 value = path != null ? Along(t) : Vector3.Lerp(from, to, t);
		if (kind == "move") transform.position = value;
		else if (kind == "scale") transform.localScale = value;
		else transform.rotation = Quaternion.Euler(value);
	}

	/// <summary>The point at fraction t of the path's length, node to node.</summary>
	Vector3 Along(float t)
	{
		// The legs between nodes are straight here; iTween's own path moves follow a curved spline
		// through the nodes.
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += (path[i] - path[i - 1]).magnitude;
		float left = t * total;
		for (int i = 1; i < path.Length; i++)
		{
			float leg = (path[i] - path[i - 1]).magnitude;
			if (left <= leg && leg > 0f) return Vector3.Lerp(path[i - 1], path[i], left / leg);
			left -= leg;
		}
		return path[path.Length - 1];
	}

	void Update()
	{
		if (finished) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			delay = 0f;
		}
		if (!begun) Begin();
		elapsed += dt;
		float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
		Apply(Ease(ease, backwards ? 1f - t : t));
		if (t < 1f) return;
		if (loop == LoopType.none)
		{
			finished = true;
			Engine.DestroyNow(this);
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			// The message goes out with no argument here, where iTween passes the
			// "oncompleteparams" value.
			if (args.Contains("oncomplete")) Engine.Send(target, (string)args["oncomplete"], null);
			return;
		}
		elapsed -= duration;
		if (loop == LoopType.pingPong) backwards = !backwards;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(2f - 2f * t, 2) / 2f;
			case EaseType.easeInQuart: return (float)Math.Pow(t, 4);
			case EaseType.easeOutQuart: return 1f - (float)Math.Pow(1f - t, 4);
			case EaseType.easeInQuint: return (float)Math.Pow(t, 5);
			case EaseType.easeOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
			case EaseType.easeInOutQuint: return t < 0.5f ? 16f * (float)Math.Pow(t, 5) : 1f - (float)Math.Pow(2f - 2f * t, 5) / 2f;
			case EaseType.easeInOutSine: return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
			case EaseType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			default: return t;
		}
	}
}

/// <summary>A named path of nodes placed in a scene.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (GameObject go in Engine.SceneObjects())
		{
			iTweenPath p = go.active ? go.GetComponent<iTweenPath>() : null;
			if (p != null && p.pathName == requestedName) return p.nodes.ToArray();
		}
		Debug.Log("No path named " + requestedName);
		return null;
	}
}
