// Stand-in for the UnityEngine game engine's services: Application (levels), Screen, PlayerPrefs (a plain text
// file), Input (set by the host), Debug, audio that keeps its state without sound, TextAsset and the enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }
	public enum SystemLanguage { Chinese, English, Japanese, Korean }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Ended }

	public class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class Application
	{
		static readonly List<string> levels = new List<string>();
		internal static string pendingLevel;

		/// <summary>The host's scene builder, called with the level's name once the old scene is gone.</summary>
		public static Action<string> sceneLoader;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get; private set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>
		/// The index counts only levels loaded so far, in the order they were first loaded, unlike
		/// Unity, where it is the scene's place in the build settings.
		/// </summary>
		public static void LoadLevel(int index) { pendingLevel = levels[index]; }

		internal static void SetLoaded(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
		}

		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		/// <summary>
		/// Only logs, where Unity closes the running player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }

		internal static void Reset()
		{
			pendingLevel = null;
			sceneLoader = null;
			loadedLevelName = string.Empty;
			loadedLevel = 0;
			systemLanguage = SystemLanguage.English;
		}
	}

	public class Screen
	{
		/// <summary>
		/// Fixed sizes, where Unity reports the real display's.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Kept in a plain text file, one "key\ttype\tvalue" a line, so that progress survives a restart.</summary>
	public class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-playerprefs.txt");

		public static string path
		{
			get { return _path; }
			set { _path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(_path)) return values;
				foreach (string line in File.ReadAllLines(_path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = string.Join("\t", p, 2, p.Length - 2);
					values[p[0]] = p[1] == "int" ? (object)int.Parse(v, CultureInfo.InvariantCulture)
						: p[1] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			string dir = Path.GetDirectoryName(_path);
			if (dir != string.Empty) Directory.CreateDirectory(dir);
			File.WriteAllLines(_path, lines);
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Set by the host before it steps a frame; a button's down and up, and a key's down, last that one frame.</summary>
	public class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void PressButton(string buttonName) { down.Add(buttonName); }
		public static void ReleaseButton(string buttonName) { up.Add(buttonName); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys.Add(key)) keysDown.Add(key); else if (!pressed) keys.Remove(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear();
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public class TextAsset : Object
	{
		readonly string _text;

		public TextAsset(string text) { _text = text; }

		public string text { get { return _text; } }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// Only logs the clip's name and volume, where Unity plays the clip once, mixed over
			// the source.
			Debug.Log("PlayOneShot " + clip.name + " at " + volumeScale);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>The game's pixel camera: world x, y = screen x, y + the camera's position.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Ray(new Vector3(position.x + p.x, position.y + p.y, p.z), Vector3.forward);
		}
	}
}
