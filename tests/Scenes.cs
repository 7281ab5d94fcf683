using System;
using System.IO;
using UnityEngine;

/// <summary>What the tests do in the engine's place: boot the game, build the scenes the scripts look up, step frames and tap.</summary>
static class Scenes
{
	public const float Frame = 1f / 60f;

	/// <summary>A fresh engine and a PlayerPrefs file of the test's own.</summary>
	public static void Reset()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	/// <summary>Runs the start's boot scene until it has loaded the main menu, built by the loader if one is given.</summary>
	public static void Boot(Action<string> sceneLoader = null)
	{
		Application.sceneLoader = sceneLoader;
		Engine.Load(Program.BuildBootScene);
		StepUntil(() => Application.loadedLevelName == "main_menu", 10f);
	}

	public static void Step(float seconds)
	{
		for (float t = 0f; t < seconds - 1e-4f; t += Frame) Engine.Step(Frame);
	}

	public static bool StepUntil(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += Frame) Engine.Step(Frame);
		return done();
	}

	/// <summary>A touch at a screen point, and the "Fire1" down then up that the device makes of it, a frame each.</summary>
	public static void Tap(Vector3 screenPoint)
	{
		Input.mousePosition = screenPoint;
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = screenPoint } };
		Input.PressButton("Fire1");
		Engine.Step(Frame);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = screenPoint } };
		Input.ReleaseButton("Fire1");
		Engine.Step(Frame);
		Input.touches = new Touch[0];
	}

	/// <summary>A tap on what stands at a world point, seen through main_camera.</summary>
	public static void TapAt(Vector3 worldPoint)
	{
		Vector3 camera = GameObject.Find("main_camera").transform.position;
		Tap(new Vector3(worldPoint.x - camera.x, worldPoint.y - camera.y, 0f));
	}

	/// <summary>What the scripts log while the action runs.</summary>
	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		GameObject prefab = Engine.Prefab(name);
		build(prefab);
		return prefab;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static GameObject Button(GameObject parent, string name, GameObject target, string message, float x = 0f, float y = 0f)
	{
		GameObject button = parent == null ? new GameObject(name) : Child(parent, name);
		button.transform.localPosition = new Vector3(x, y, 0f);
		button.AddComponent<BoxCollider>().size = new Vector3(100f, 60f, 1f);
		tk2dButton tk2d = button.AddComponent<tk2dButton>();
		tk2d.targetObject = target;
		tk2d.messageName = message;
		return button;
	}

	public static tk2dTextMesh Text(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<tk2dTextMesh>();
	}
}
