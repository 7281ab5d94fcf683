// The start: does the engine's part for the game's boot scene and no more. It builds main_camera (Camera,
// tk2dCamera, SplashManager with the level and text data and blank placeholder prefabs) and the music manager,
// steps frames until the boot loads the main menu, and prints what the boot did.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Screen.width = 480;
		Screen.height = 800;
		Engine.Load(BuildBootScene);
		float waited = 0f;
		while (Application.loadedLevelName != "main_menu" && waited < 30f)
		{
			Engine.Step(1f / 60f);
			waited += 1f / 60f;
		}
		Console.WriteLine("screen: " + GScreen.width + " x " + GScreen.height);
		Console.WriteLine("locale: " + LocaleManager.LOCALE);
		Console.WriteLine("level 1: " + Describe(LevelDictionary.GetLevel(1, GameUtils.EpisodeType.VILLAGE)));
		Console.WriteLine("level 60: " + Describe(LevelDictionary.GetLevel(20, GameUtils.EpisodeType.VOLCANO)));
		Console.WriteLine("launch count: " + PlayerPrefs.GetInt("game_count", 0));
		if (Application.loadedLevelName != "main_menu")
		{
			Console.WriteLine("gave up: main_menu was not loaded after " + waited + " seconds");
			return 1;
		}
		Console.WriteLine("level loaded: " + Application.loadedLevelName);
		return 0;
	}

	/// <summary>The boot scene, as the engine would load it.</summary>
	public static void BuildBootScene()
	{
		string data = Path.Combine(AppContext.BaseDirectory, "data");
		GameObject camera = new GameObject("main_camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>().forceResolution = new Vector2(Screen.width, Screen.height);
		SplashManager splash = camera.AddComponent<SplashManager>();
		splash.levelXml = new TextAsset(File.ReadAllText(Path.Combine(data, "levels.xml")));
		splash.localizationXml = new TextAsset(File.ReadAllText(Path.Combine(data, "localization.xml")));
		splash.gameLogoPrefabHD = Logo("game_logo_hd");
		splash.gameLogoPrefabNormal = Logo("game_logo");
		splash.companyLogoPrefabHD = Logo("company_logo_hd");
		splash.companyLogoPrefabNormal = Logo("company_logo");
		splash.backgroundHD = Blank("background_hd");
		splash.backgroundNormal = Blank("background");

		GameObject music = new GameObject("music_manager");
		AudioSource source = music.AddComponent<AudioSource>();
		MusicManager musicManager = music.AddComponent<MusicManager>();
		musicManager.whip = new AudioClip { name = "whip" };
		musicManager.gameTheme = source.clip = new AudioClip { name = "game_theme" };
	}

	static GameObject Blank(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<tk2dSprite>();
		return prefab;
	}

	static GameObject Logo(string name)
	{
		GameObject prefab = Blank(name);
		prefab.AddComponent<LogoController>();
		return prefab;
	}

	static string Describe(Level level)
	{
		return "Num " + level.LevelNum + ", " + level.SteerMode + ", collect " + level.CollectType + " " + level.ValuesToCollect
			+ ", spikes " + level.HasSpikes + ", stars by " + level.CriteriaType + " (" + level.S1 + "/" + level.S2 + "/" + level.S3 + ")";
	}
}
