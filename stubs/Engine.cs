// Stand-in for the UnityEngine game engine's player loop: the one class the engine adds for its host.
// A host (the start or a test) builds scenes with Load, marks prefabs with Prefab and steps frames with Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool loading;
		static double fixedTime;
		internal static double time;
		internal static int frame;

		/// <summary>An empty GameObject marked as a prefab: never found, updated, hit or woken; Instantiate clones it.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Builds a scene as the engine loads one: the objects' Awake runs once all are built, and what they destroy is gone before any Start.</summary>
		public static void Load(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) Wake(go);
			DestroyDue();
		}

		/// <summary>Steps one frame of the given length in seconds.</summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			RunStarts();
			if (Time.fixedDeltaTime > 0f)
			{
				fixedTime += Time.deltaTime;
				float frameDelta = Time.deltaTime;
				while (fixedTime >= Time.fixedDeltaTime - 1e-7)
				{
					fixedTime -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate", null);
					Physics.Step(Time.fixedDeltaTime);
					if (Time.fixedDeltaTime <= 0f) break;
				}
				Time.deltaTime = frameDelta;
			}
			RunStarts();
			foreach (MonoBehaviour mb in Running()) Call(mb, "Update", null);
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
				// Coroutines on an inactive object are paused here and resume once it is active
				// again; Unity instead stops every coroutine of a GameObject when that object is
				// deactivated.
				if (!co.owner.gameObject.active || co.lastFrame == frame || co.resumeAt > time + 1e-7) continue;
				co.MoveNext();
				if (co.done) coroutines.Remove(co);
			}
			Input.EndFrame();
			DestroyDue();
			if (Application.pendingLevel != null) LoadPending();
		}

		/// <summary>Forgets every object, prefab and setting, for the next test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroys.Clear();
			time = fixedTime = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Physics.Reset();
			Input.Reset();
			Application.Reset();
			Screen.width = 480;
			Screen.height = 800;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(go => !go.destroyed && !go.IsPrefab).ToArray();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return behaviours.ToArray().Where(mb => !mb.destroyed && mb.started && mb.enabled && mb.gameObject.active && !mb.gameObject.IsPrefab);
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.destroyed || !mb.awoken || mb.started || !mb.enabled || !mb.gameObject.active) continue;
					mb.started = true;
					again = true;
					Call(mb, "Start", null);
				}
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			Wake(c.gameObject);
		}

		internal static void Wake(GameObject go)
		{
			if (loading || !go.active || go.IsPrefab) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.awoken || mb.destroyed) continue;
				mb.awoken = true;
				Call(mb, "Awake", null);
				// OnEnable runs only this once, right after Awake: in this stub, re-activating an
				// object or setting enabled back to true never calls OnEnable again, and OnDisable
				// is never sent, unlike Unity, which calls them on each change.
				if (mb.enabled) Call(mb, "OnEnable", null);
			}
		}

		/// <summary>Clones the hierarchy under source; the map leads from each original to its copy.</summary>
		internal static Dictionary<Object, Object> Clone(GameObject source, Vector3? position = null, Quaternion? rotation = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			foreach (Transform t in source.transform.Hierarchy())
			{
				GameObject copy = new GameObject(t == source.transform ? source.name + "(Clone)" : t.gameObject.name);
				copy.tag = t.gameObject.tag;
				copy.active = t.gameObject.active;
				map[t.gameObject] = copy;
				map[t] = copy.transform;
				pairs.Add(new KeyValuePair<Component, Component>(t, copy.transform));
				foreach (Component c in t.gameObject.components)
				{
					if (c is Transform || c.destroyed) continue;
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.go = copy;
					copy.components.Add(cc);
					map[c] = cc;
					pairs.Add(new KeyValuePair<Component, Component>(c, cc));
				}
			}
			foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
			foreach (Transform t in source.transform.Hierarchy())
				if (t != source.transform) ((Transform)map[t]).Attach((Transform)map[t.parent]);
			Transform root = (Transform)map[source.transform];
			if (position.HasValue) root.position = position.Value;
			if (rotation.HasValue) root.rotation = rotation.Value;
			foreach (KeyValuePair<Component, Component> pair in pairs)
				if (pair.Value is MonoBehaviour) behaviours.Add((MonoBehaviour)pair.Value);
			foreach (Transform t in root.Hierarchy()) Wake(t.gameObject);
			return map;
		}

		/// <summary>Copies what the engine keeps of a component: the engine's own fields, and a script's public ones.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || (t.Assembly != engine && !f.IsPublic)) continue;
					object value = f.GetValue(from);
					Object obj = value as Object;
					if ((object)obj != null && map.ContainsKey(obj)) value = map[obj];
					f.SetValue(to, value);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void DestroyDue()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (KeyValuePair<Object, double> entry in destroys.ToArray())
				{
					if (entry.Value > time + 1e-7) continue;
					destroys.Remove(entry);
					DestroyNow(entry.Key);
					again = true;
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform silently does nothing in this stub, while Unity refuses
				// it and logs an error.
				if (c is Transform) return;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<Transform> all = go.transform.Hierarchy().ToList();
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform t in all)
			{
				// No OnDisable or OnDestroy is sent to the scripts being destroyed, unlike Unity,
				// which calls OnDestroy on each of them.
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			behaviours.RemoveAll(mb => mb.destroyed);
		}

		static void LoadPending()
		{
			string level = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.IsPrefab && go.transform.parent == null && !go.kept) DestroyNow(go);
			Application.SetLoaded(level);
			Debug.Log("Loaded level " + level);
			if (Application.sceneLoader != null) Load(() => Application.sceneLoader(level));
		}

		/// <summary>Sends a message to every script on the object; true when one of them has the method.</summary>
		internal static bool Send(GameObject go, string method, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) received |= Call(mb, method, arg);
			}
			return received;
		}

		/// <summary>Calls the most derived method of that name, whatever its access, as the engine does.</summary>
		internal static bool Call(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = Find(mb.GetType(), method, arg);
			if (m == null) return false;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// An exception from a script method propagates out of Step and ends the frame
				// here, unlike Unity, which logs the exception and goes on with the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static MethodInfo Find(Type type, string method, object arg)
		{
			string key = type.FullName + ":" + method;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = null;
				for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
				{
					MethodInfo[] here = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= 1).ToArray();
					if (here.Length > 0) { found = here; break; }
				}
				methods[key] = found;
			}
			if (found == null) return null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
			}
			return found[0].GetParameters().Length == 0 ? found[0] : null;
		}
	}

	public class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static float unscaledDeltaTime;
	}
}
