/*
 * Drives the episode selection, campaign selection and tutorial scenes by building their objects
 * under the names the managers look up, booting the game and tapping. Progress saved through
 * PersistentManager before a scene loads decides what it shows: locks, best scores, stars and
 * which steering panel remains. Pages sit one screen width apart, so paging is checked through the
 * camera's x position. Level loads are checked through Application.loadedLevelName, which must
 * stay main_menu, the level the boot ended on, when a locked choice is tapped.
 */
using UnityEngine;
using Xunit;

public class SelectionTests
{
	static GameObject Camera()
	{
		GameObject camera = new GameObject("main_camera");
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// Page roots keep the names village, forrest and volcano. Arrows are added only toward pages
	/// that exist, so volcano has no right arrow and village has no left one.
	/// </summary>
	static void BuildEpisodeSelection()
	{
		GameObject camera = Camera();
		camera.AddComponent<EpisodeSelectionManager>();
		new GameObject("background");
		foreach (string page in new[] { "village", "forrest", "volcano" })
		{
			GameObject root = new GameObject(page);
			Scenes.Button(root, page + "_lantern", camera, "LoadEpisode");
			Scenes.Child(root, page + "_episode_image");
			Scenes.Child(root, page + "_lock");
			if (page != "volcano") Scenes.Button(root, page + "_right_arrow", camera, "NextEpisode");
			if (page != "village") Scenes.Button(root, page + "_left_arrow", camera, "BackEpisode");
			GameObject box = Scenes.Child(root, page + "_score_box");
			foreach (string text in new[] { "_best_score_text", "_gravity_level_text", "_endless_unlocked_text", "_lock_text", "_best_score_value", "_gravity_level_value" })
				Scenes.Text(box, page + text);
		}
	}

	/// <summary>
	/// Unlocks the given number of village levels, then saves a village endless best score of 1234
	/// and a gravity level of 7 for the episode page to show.
	/// </summary>
	static void Boot(int villageLevelsUnlocked)
	{
		Scenes.Reset();
		Scenes.Boot();
		PersistentManager.UnlockLevel(GameUtils.EpisodeType.VILLAGE, villageLevelsUnlocked);
		PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM, 1234f, true);
		PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM, 7f, true);
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void EpisodeSelectionShowsTheVillageBestAndPlaysIt()
	{
		// With 20 village levels unlocked, VOLCANO is set first so the final assertion proves the
		// village lantern changed the episode.
		Boot(20);
		GameManager.Episode = GameUtils.EpisodeType.VOLCANO;
		Engine.Load(BuildEpisodeSelection);
		Engine.Step(Scenes.Frame);
		GameObject camera = GameObject.Find("main_camera");

		Assert.Equal("1234", GameObject.Find("village_best_score_value").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("7", GameObject.Find("village_gravity_level_value").GetComponent<tk2dTextMesh>().text);
		// The village lock is removed, while forrest stays locked.
		Assert.Null(GameObject.Find("village_lock"));
		Assert.NotNull(GameObject.Find("forrest_lock"));

		// The right arrow slides the camera one screen width, to the forest page, within 0.7
		// seconds.
		Scenes.TapAt(At("village_right_arrow"));
		Scenes.Step(0.7f);
		Assert.Equal(GScreen.width, camera.transform.position.x, 1);
		// Tapping the locked forest lantern loads nothing.
		Scenes.TapAt(At("forrest_lantern"));
		Scenes.Step(0.1f);
		Assert.Equal("main_menu", Application.loadedLevelName);

		Scenes.TapAt(At("forrest_left_arrow"));
		Scenes.Step(0.7f);
		Assert.Equal(0f, camera.transform.position.x, 1);
		// The village lantern loads the tutorial at once, with no further step.
		Scenes.TapAt(At("village_lantern"));
		Assert.Equal("tutorial", Application.loadedLevelName);
		Assert.Equal(GameUtils.EpisodeType.VILLAGE, GameManager.Episode);
	}

	[Fact]
	public void EpisodeSelectionStaysLockedBeforeTheVillageCampaignIsDone()
	{
		// With 19 village levels the page stays locked: the best-score text and forest lock text
		// are gone, village_endless_unlocked_text remains, and LoadTutorial sent straight to the
		// manager loads nothing.
		Boot(19);
		Engine.Load(BuildEpisodeSelection);
		Engine.Step(Scenes.Frame);

		Assert.NotNull(GameObject.Find("village_lock"));
		Assert.Null(GameObject.Find("village_best_score_text"));
		Assert.Null(GameObject.Find("forrest_lock_text"));
		Assert.NotNull(GameObject.Find("village_endless_unlocked_text"));
		GameObject.Find("main_camera").SendMessage("LoadTutorial");
		Engine.Step(Scenes.Frame);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	static void BuildCampaignSelection()
	{
		GameObject camera = Camera();
		CampaignSelectionManager manager = camera.AddComponent<CampaignSelectionManager>();
		// Each level item gets a 60 by 60 button, a number text, an image and three star sprites.
		// The manager lays out its items from this prefab.
		manager.levelItemPrefab = Scenes.Prefab("level_item", item =>
		{
			item.AddComponent<LevelItemController>();
			GameObject button = Scenes.Button(item, "button", null, "LoadLevel");
			button.GetComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
			Scenes.Text(item, "level_num");
			Scenes.Child(item, "level_image").AddComponent<tk2dSprite>();
			GameObject stars = Scenes.Child(item, "stars");
			foreach (string star in new[] { "star1", "star2", "star3" }) Scenes.Child(stars, star).AddComponent<tk2dSprite>();
		});
		GameObject header = Scenes.Child(camera, "campaign_header");
		foreach (string name in new[] { "village_grey", "forest_grey", "volcano_grey", "village_label", "forest_label", "volcano_label", "episode_txt" })
			Scenes.Child(header, name);
		new GameObject("background");
		GameObject village = new GameObject("village"), forest = new GameObject("forrest"), volcano = new GameObject("volcano");
		Scenes.Button(village, "village_right_arrow", camera, "NextEpisode");
		Scenes.Button(forest, "forrest_left_arrow", camera, "BackEpisode");
		Scenes.Button(forest, "forrest_right_arrow", camera, "NextEpisode");
		Scenes.Button(volcano, "volcano_left_arrow", camera, "BackEpisode");
	}

	/// <summary>The item found under its place in the page's grid of 4 x 5, 85 apart, rows 100 apart from two thirds up.</summary>
	static LevelItemController Item(int page, int levelNum)
	{
		// The four columns sit 85 apart, centred at -127.5, -42.5, 42.5 and 127.5 from the page
		// middle. For page 1, level 6, that gives column 1 and row 1, so x is 1.5 widths minus
		// 42.5 and y is two thirds of the height minus 100.
		float x = page * GScreen.width + GScreen.width / 2f - 127.5f + 85f * ((levelNum - 1) % 4);
		float y = GScreen.height * 2f / 3f - 100f * ((levelNum - 1) / 4);
		RaycastHit hit;
		// The ray starts at z -10 and looks forward, so it hits the item's button collider, whose
		// parent is the item itself.
		Assert.True(Physics.Raycast(new Ray(new Vector3(x, y, -10f), Vector3.forward), out hit));
		return hit.transform.parent.GetComponent<LevelItemController>();
	}

	[Fact]
	public void CampaignSelectionShowsLocksAndStarsAndLoadsAForestLevel()
	{
		Scenes.Reset();
		Scenes.Boot();
		PersistentManager.UnlockLevel(GameUtils.EpisodeType.VILLAGE, 20);
		PersistentManager.UnlockLevel(GameUtils.EpisodeType.FOREST, 3);
		PersistentManager.SaveLevelResutls(GameUtils.EpisodeType.VILLAGE, 1, new LevelResults { Stars = 2, Score = 10, Seconds = 30, Jumps = 5 });
		CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
		Engine.Load(BuildCampaignSelection);
		Engine.Step(Scenes.Frame);

		// Every page numbers its items 1 to 20 in grid order.
		for (int page = 0; page < 3; page++)
			for (int n = 1; n <= 20; n++)
				Assert.Equal(n, Item(page, n).LevelNum);
		LevelItemController first = Item(0, 1);
		// Village level 1, saved with 2 stars, shows star2 in a different colour from star3.
		Assert.Equal(2, first.StarsNum);
		Assert.NotEqual(GameUtils.FindChild(first.gameObject, "star2").GetComponent<tk2dSprite>().color, GameUtils.FindChild(first.gameObject, "star3").GetComponent<tk2dSprite>().color);
		// Forest has 3 levels unlocked, so item 3 is open and item 4 is locked.
		Assert.False(Item(1, 3).Locked);
		Assert.True(Item(1, 4).Locked);

		Scenes.TapAt(At("village_right_arrow"));
		Scenes.Step(0.7f);
		Assert.Equal(GameUtils.EpisodeType.FOREST, CampaignSelectionManager.episodeOnFocus);
		// A locked item loads nothing, while an open one loads the forest game.
		Scenes.TapAt(Item(1, 4).transform.position);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Scenes.TapAt(Item(1, 2).transform.position);

		Assert.Equal("forrest_game", Application.loadedLevelName);
		// Forest item 2 is level 22, since level numbers continue after the 20 village levels.
		Assert.Equal(22, GameManager.Level.LevelNum);
		Assert.Equal(GameUtils.EpisodeType.FOREST, GameManager.Level.Episode);
	}

	static void BuildTutorial()
	{
		GameObject camera = Camera();
		camera.AddComponent<TutorialController>();
		// The next and play buttons are children of the camera, so they move with it from page to
		// page and stay where TapAt can reach them.
		Scenes.Button(camera, "next_button", camera, "NextTutorial", 400f, 60f);
		Scenes.Button(camera, "play_button", camera, "PlayGame", 200f, 60f);
		GameObject lantern = new GameObject("tutorial_lantern");
		lantern.AddComponent<tk2dSprite>();
		lantern.AddComponent<LanternLabelController>();
		foreach (string name in new[] { "background", "tutorial_1_touch", "tutorial_1_paddle", "tutorial_2", "tutorial_3", "tutorial_4" }) new GameObject(name);
		GameObject choose = new GameObject("choose_controls");
		Scenes.Child(choose, "on_left");
		Scenes.Child(choose, "on_right");
		Scenes.Button(choose, "touch_choice", camera, "SetTouchOn", -100f, 0f);
		Scenes.Button(choose, "paddle_choice", camera, "SetPaddleOn", 100f, 0f);
	}

	[Fact]
	public void EndlessTutorialChoosesThePaddleAndPagesToPlay()
	{
		Scenes.Reset();
		Scenes.Boot();
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
		Engine.Load(BuildTutorial);
		Engine.Step(Scenes.Frame);
		GameObject camera = GameObject.Find("main_camera");

		// Choosing the paddle sets PADDLE steering, leaving on_right active and on_left hidden.
		Scenes.TapAt(At("paddle_choice"));
		Assert.Equal(GameManager.Steer.PADDLE, GameManager.SteerMode);
		Assert.NotNull(GameObject.Find("on_right"));
		Assert.Null(GameObject.Find("on_left"));
		for (int page = 1; page <= 4; page++)
		{
			// Each next tap pages one screen width, and after the fourth, next_button is gone.
			Scenes.TapAt(At("next_button"));
			Scenes.Step(1.1f);
			Assert.Equal(page * GScreen.width, camera.transform.position.x, 1);
		}
		// Only the first tutorial page for the chosen steering remains.
		Assert.Null(GameObject.Find("tutorial_1_touch"));
		Assert.NotNull(GameObject.Find("tutorial_1_paddle"));
		Assert.Null(GameObject.Find("next_button"));

		// Play starts the game level of the chosen episode.
		Scenes.TapAt(At("play_button"));
		Assert.Equal("village_game", Application.loadedLevelName);
	}

	[Fact]
	public void CampaignTutorialKeepsOnlyTheLevelsSteeringPanel()
	{
		Scenes.Reset();
		Scenes.Boot();
		GameManager.GameType = GameManager.Type.TYPE_LEVEL;
		// Level 2 of the village campaign sets the steering itself, so the controls chooser and
		// the touch panel are removed.
		GameManager.Level = LevelDictionary.GetLevel(2, GameUtils.EpisodeType.VILLAGE);
		Engine.Load(BuildTutorial);

		// These are checked right after the load, with no frame stepped.
		Assert.Null(GameObject.Find("choose_controls"));
		Assert.Null(GameObject.Find("tutorial_1_touch"));
		Assert.NotNull(GameObject.Find("tutorial_1_paddle"));
	}
}
