/*
 * Exercises the front-end menus end to end: it builds scene objects under the names the menu
 * scripts look up, boots the game into them and taps at their positions. BuildMainMenu is handed
 * to Scenes.Boot as the loader for main_menu, so every later load of that level rebuilds the same
 * objects, including the reloads in the settings and advert tests. Results are read from global
 * state the scripts share: the loaded level name, GameManager's static fields, PlayerPrefs through
 * PersistentManager, and text the scripts write to the console. Every test first resets the
 * engine, directly or through BootToMainMenu.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameObject Camera(string name = "main_camera")
	{
		GameObject camera = new GameObject(name);
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Lantern(GameObject parent, string name, float x, float y)
	{
		GameObject lantern = parent == null ? new GameObject(name) : Scenes.Child(parent, name);
		lantern.transform.localPosition = new Vector3(x, y, 0f);
		// Sprite and collider get the same 100 by 120 footprint, so a tap at the lantern's
		// position lands inside it.
		lantern.AddComponent<tk2dSprite>().size = new Vector3(100f, 120f, 0f);
		lantern.AddComponent<BoxCollider>().size = new Vector3(100f, 120f, 1f);
		lantern.AddComponent<tk2dButton>();
		lantern.AddComponent<LanternButtonController>();
		return lantern;
	}

	static void BuildMainMenu()
	{
		GameObject camera = Camera();
		MainMenuManager menu = camera.AddComponent<MainMenuManager>();
		// The menu is handed these prefabs through its fields rather than finding them in the
		// scene, and each prefab carries a tag of its own.
		menu.adManagerPrefab = Scenes.Prefab("ad_manager", p => { p.tag = "ad_manager"; p.AddComponent<AdManager>(); });
		menu.chartBoostManagerPrefab = Scenes.Prefab("chartboost_manager", p => { p.tag = "chartboost_manager"; p.AddComponent<ChartboostManager>(); });
		new GameObject("background");
		new GameObject("game_logo");
		GameObject about = new GameObject("about_menu");
		foreach (string name in new[] { "about_box", "about_buttons", "about_label" }) Scenes.Child(about, name);
		Scenes.Button(about, "btn_about_back", camera, "GoBack");
		GameObject options = new GameObject("options_menu");
		foreach (string name in new[] { "options_label", "music_option", "sound_option" }) Scenes.Child(options, name);
		GameObject optionButtons = Scenes.Child(options, "options_buttons");
		// Each on/off pair shares one spot, 400 up for music and 300 for sound, so whichever
		// button of the pair is active sits where the test taps. An on button sends the Off
		// message, and an off button sends On.
		Scenes.Button(optionButtons, "btn_music_on", camera, "SetMusicOff", 0f, 400f).AddComponent<MusicButtonController>();
		Scenes.Button(optionButtons, "btn_music_off", camera, "SetMusicOn", 0f, 400f);
		Scenes.Button(optionButtons, "btn_sound_on", camera, "SetSoundOff", 0f, 300f);
		Scenes.Button(optionButtons, "btn_sound_off", camera, "SetSoundOn", 0f, 300f);
		Scenes.Button(options, "btn_options_back", camera, "GoBack");
		Scenes.Button(null, "btn_exit", camera, "ExitGame");
		Lantern(null, "play_button", 0f, 0f);
		Lantern(null, "option_button", 0f, 0f);
		Lantern(null, "about_button", 0f, 0f);
		// The Facebook and more-games buttons are their own message targets, so GoToFacebook and
		// GoToMoreGames reach the controller added to the same object.
		GameObject facebook = Scenes.Button(null, "facebook_logo", null, "GoToFacebook");
		facebook.GetComponent<tk2dButton>().targetObject = facebook;
		facebook.AddComponent<FacebookLogoController>();
		GameObject moreGames = Scenes.Button(null, "more_games", null, "GoToMoreGames");
		moreGames.GetComponent<tk2dButton>().targetObject = moreGames;
		moreGames.AddComponent<MoreGamesController>();
	}

	static void BootToMainMenu()
	{
		Scenes.Reset();
		// The loader builds the menu for main_menu and ignores every other level name.
		Scenes.Boot(name => { if (name == "main_menu") BuildMainMenu(); });
		// One more frame gives the freshly built menu a frame to run before the test taps it.
		Engine.Step(Scenes.Frame);
	}

	/// <summary>
	/// World position. TapAt subtracts the camera's offset to turn it into a screen point.
	/// </summary>
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	static void BuildModeSelection()
	{
		GameObject camera = Camera();
		camera.AddComponent<GameModeManager>();
		foreach (string name in new[] { "background", "lantern_label", "village_lantern" }) new GameObject(name);
		Scenes.Button(new GameObject("campaign_mode"), "campaign_button", camera, "CampaignMode");
		Scenes.Button(new GameObject("endless_mode"), "endless_button", camera, "EndlessMode");
	}

	[Fact]
	public void ModeSelectionStartsCampaignOrEndless()
	{
		Scenes.Reset();
		Scenes.Boot();
		System.Action<string> choose = button =>
		{
			// Each choice rebuilds the mode-selection scene and steps a frame before tapping, so
			// both taps start from a fresh scene.
			Engine.Load(BuildModeSelection);
			Engine.Step(Scenes.Frame);
			Scenes.TapAt(At(button));
		};
		// This is set to the opposite of what the campaign button should choose, so the assertion
		// below proves the tap changed it.
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		choose("campaign_button");

		Assert.Equal("campaign_selection", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_LEVEL, GameManager.GameType);

		// TOUCH is set first, so PADDLE afterwards shows that choosing endless also switches
		// steering.
		GameManager.SteerMode = GameManager.Steer.TOUCH;
		choose("endless_button");

		Assert.Equal("episode_selection", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_ENDLESS, GameManager.GameType);
		Assert.Equal(GameManager.Steer.PADDLE, GameManager.SteerMode);
	}

	[Fact]
	public void MainMenuLanternsPlayOpenOptionsAndExit()
	{
		BootToMainMenu();
		GameObject camera = GameObject.Find("main_camera");

		// The options page lies one screen width to the right. After 1.5 seconds the camera must
		// have slid there, compared to one decimal place.
		Scenes.TapAt(At("option_button"));
		Scenes.Step(1.5f);
		Assert.Equal(GScreen.width, camera.transform.position.x, 1);
		Scenes.TapAt(At("btn_options_back"));
		Scenes.Step(1.2f);
		Assert.Equal(0f, camera.transform.position.x, 1);

		// Quitting is detected through the Application.Quit line the engine logs.
		Assert.Contains("Application.Quit", Scenes.Logged(() => Scenes.TapAt(At("btn_exit"))));
		// Escape is held across 0.1 seconds, which is six frames, and must quit exactly once
		// rather than once per frame.
		Input.SetKey(KeyCode.Escape, true);
		Assert.Single(Regex.Matches(Scenes.Logged(() => Scenes.Step(0.1f)), "Application.Quit"));
		Input.SetKey(KeyCode.Escape, false);

		GameObject play = GameObject.Find("play_button");
		// highest tracks the lantern's peak while it animates. The loop ends once the lantern is
		// deactivated, which must happen within 2 seconds.
		float restY = play.transform.position.y, highest = restY;
		Scenes.TapAt(play.transform.position);
		Assert.True(Scenes.StepUntil(() =>
		{
			if (!play.active) return true;
			highest = System.Math.Max(highest, play.transform.position.y);
			return false;
		}, 2f));
		// Before the next level loads, the play lantern must rise more than 5 units above its rest
		// height.
		Assert.True(highest > restY + 5f);
		Assert.Equal("mode_selection", Application.loadedLevelName);
	}

	[Fact]
	public void MusicAndSoundSettingsAreSavedAndObeyed()
	{
		BootToMainMenu();
		// The AudioSource is fetched once and reused after the reload below, so the assertions
		// follow the same music source across scene loads.
		AudioSource music = MusicManager.GetInstance().GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Vector3 camera = GameObject.Find("main_camera").transform.position;

		// Tapping the on buttons turns each setting off, and both are stored as 0.
		Scenes.TapAt(At("btn_music_on"));
		Scenes.TapAt(At("btn_sound_on"));
		Assert.False(music.isPlaying);
		Assert.Equal(0, PersistentManager.GetMusic());
		Assert.Equal(0, PersistentManager.GetSound());
		// With sound off, a menu sound must not reach PlayOneShot.
		Assert.DoesNotContain("PlayOneShot", Scenes.Logged(() => MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP)));

		// The loader rebuilds the menu and two frames are stepped. The saved settings must then
		// show: the off button active, the on button inactive so Find misses it, and sound
		// disabled.
		Application.LoadLevel("main_menu");
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.False(music.isPlaying);
		Assert.True(GameObject.Find("btn_music_off").active);
		Assert.Null(GameObject.Find("btn_music_on"));
		Assert.False(PersistentManager.SOUND_ENABLED);

		// Tapping the off buttons turns both settings back on, after which a whip sound is played.
		Scenes.TapAt(At("btn_music_off"));
		Scenes.TapAt(At("btn_sound_off"));
		Assert.True(music.isPlaying);
		Assert.Contains("PlayOneShot whip", Scenes.Logged(() => MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP)));
	}

	[Fact]
	public void MainMenuShowsTheBannerAndEveryFourthInterstitialAndOpensLinks()
	{
		BootToMainMenu();
		// During the first launch's first half second no interstitial is logged, while the banner
		// is up.
		Assert.DoesNotContain("interstitial", Scenes.Logged(() => Scenes.Step(0.5f)));
		Assert.True(Adunion4Unity.Instance.bannerShown);

		// Each link tap is recognised by the line the engine logs for it.
		Assert.Contains("OpenURL " + FacebookLogoController.FAN_PAGE, Scenes.Logged(() => Scenes.TapAt(At("facebook_logo"))));
		Assert.Contains("link moregame", Scenes.Logged(() => Scenes.TapAt(At("more_games"))));

		// A second launch: the menu's interstitial shows on the first visit, then on every fourth.
		Engine.Reset();
		// Starting the counter at its threshold makes the very first visit due.
		ChartboostManager.CB_COUNTER_FOR_MENU = ChartboostManager.SHOW_CB_THRESHOLD_FOR_MENU;
		Scenes.Boot(name => { if (name == "main_menu") BuildMainMenu(); });
		string visits = string.Empty;
		// Each visit lets the menu run half a second and records x if the gamestart interstitial
		// was logged, or - otherwise. It then reloads main_menu.
		for (int visit = 1; visit <= 5; visit++)
		{
			string log = Scenes.Logged(() => Scenes.Step(0.5f));
			visits += log.Contains("interstitial gamestart") ? "x" : "-";
			Application.LoadLevel("main_menu");
			Engine.Step(Scenes.Frame);
		}
		Assert.Equal("x---x", visits);
	}
}
