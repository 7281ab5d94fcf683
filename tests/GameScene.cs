/*
 * Builds the game-level scenes the game scripts expect and gives tests the helpers that drive
 * them. Build creates the named HUD, menu and manager objects and the prefabs, and wires each
 * prefab into the fields of the manager components. Boot hands Build to Scenes.Boot as the loader
 * for levels whose names end in _game, and Load, StartEndless and StartLevel then request such a
 * level and step into it. Once a level runs, Hold, Stay and StayUntil pin the ninja each frame so
 * that only what a test places can reach him, while Touch and Hit bring him into contact on
 * purpose. GameManager's static GameType, SteerMode and Level are set before the level loads.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>The game scene as the engine would load it: the named objects the scripts look up and the prefabs they instantiate.</summary>
static class GameScene
{
	/// <summary>
	/// Returns the object itself, so SpriteChild and the prefab builders can chain the call.
	/// </summary>
	public static GameObject Sprite(GameObject go, float width, float height)
	{
		go.AddComponent<tk2dSprite>().size = new Vector3(width, height, 0f);
		return go;
	}

	static GameObject SpriteChild(GameObject parent, string name, float width = 60f, float height = 60f)
	{
		return Sprite(Scenes.Child(parent, name), width, height);
	}

	/// <summary>
	/// Returns the collider typed as T, so callers can set radius or size on it directly.
	/// </summary>
	static T Collider<T>(GameObject go, bool trigger) where T : Collider
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = trigger;
		return collider;
	}

	/// <summary>
	/// Builds a collectible prefab: a 50 by 50 sprite, a sphere of radius 30 that triggers unless
	/// told otherwise, and the T controller pointed at the shared bubble prefab.
	/// </summary>
	static GameObject Item<T>(string name, GameObject bubble, bool trigger = true) where T : ItemInBubbleController
	{
		return Scenes.Prefab(name, p =>
		{
			Sprite(p, 50f, 50f);
			Collider<SphereCollider>(p, trigger).radius = 30f;
			p.AddComponent<T>().bubblePrefab = bubble;
		});
	}

	/// <summary>
	/// Builds a gold-bar prefab with a solid box and three 90 by 40 bar sprites as children, under
	/// one of the two gold-bar controllers.
	/// </summary>
	static GameObject GoldBar<T>(string name, GameObject comboText, GameObject flyingPoints) where T : MonoBehaviour
	{
		return Scenes.Prefab(name, p =>
		{
			Collider<BoxCollider>(p, false);
			foreach (string bar in new[] { "gold_bar_1", "gold_bar_2", "gold_bar_3" }) SpriteChild(p, bar, 90f, 40f);
			T bar3 = p.AddComponent<T>();
			// Reflection is needed because T is only known to be a MonoBehaviour. If T lacks a
			// public field of either name, GetField returns null and the SetValue call throws.
			typeof(T).GetField("comboTextPrefab").SetValue(bar3, comboText);
			typeof(T).GetField("flyingPointsPrefab").SetValue(bar3, flyingPoints);
		});
	}

	static GameObject Menu(string name, params string[] buttons)
	{
		GameObject menu = new GameObject(name);
		// Each button is named btn_ plus its word, which is also passed to Scenes.Button. The
		// buttons sit 120 apart from -120, all at -200, so two words give -120 and 0.
		for (int i = 0; i < buttons.Length; i++) Scenes.Button(menu, "btn_" + buttons[i], null, buttons[i], -120f + 120f * i, -200f);
		return menu;
	}

	/// <summary>The scene of a game level; its name starts with the episode, as "village_game".</summary>
	public static void Build(string level)
	{
		GameObject camera = new GameObject("main_camera");
		camera.AddComponent<Camera>();
		new GameObject("layer_1");
		string spikesName = level.StartsWith("village") ? "village_spikes" : level.StartsWith("forrest") ? "jungle_spikes" : "volcano_spikes";
		GameObject spikes = new GameObject(spikesName);
		spikes.tag = "spikes";
		Collider<BoxCollider>(spikes, false).size = new Vector3(480f, 100f, 1f);

		GameObject hud = new GameObject("game_hud");
		hud.AddComponent<HudManager>();
		Scenes.Text(hud, "life_value");
		SpriteChild(hud, "life").transform.position = new Vector3(40f, 760f, 0f);
		Scenes.Text(hud, "points");
		Scenes.Text(hud, "gravity_level").gameObject.AddComponent<GravityLevelScaler>();
		GameObject counter = Scenes.Child(hud, "counter");
		Scenes.Text(counter, "counter_text");
		counter.AddComponent<CounterController>();
		GameObject items = Scenes.Child(hud, "items_to_collect");
		Scenes.Text(items, "items_to_collect_text");
		foreach (string item in new[] { "bronze_coin", "silver_coin", "gold_coin", "diamond", "goldbar", "lantern", "fan", "all_items_coin" }) SpriteChild(items, item);
		items.AddComponent<ItemsToCollectController>();
		GameObject jumps = Scenes.Child(hud, "ninja_jumps_counter");
		Scenes.Text(jumps, "jumps_text");
		jumps.AddComponent<JumpCounterController>();
		Scenes.Text(Scenes.Child(hud, "new_episode_unlocked"), "new_episode_unlocked_text");
		GameObject eyes = new GameObject("dragon_eyes");
		// The eyes have no parent, so this world position is also the local rest position that the
		// decoration test compares against.
		eyes.transform.position = new Vector3(100f, 700f, 50f);
		eyes.AddComponent<DragonEyesController>();

		Scenes.Button(null, "pause", null, "PauseGame").transform.position = new Vector3(440f, 760f, 0f);
		Menu("pause_menu", "ResumeGame", "GoToMenu");
		GameObject gameOver = Menu("game_over_menu", "Replay", "GoToMenu");
		GameObject scores = Scenes.Child(gameOver, "game_over_scores");
		foreach (string text in new[] { "score_value", "high_score_value", "gravity_value", "high_gravity_value" }) Scenes.Text(scores, text);
		gameOver.AddComponent<GameOverManager>();
		Scenes.Text(Menu("rating_menu", "Rate", "Later"), "get_bonus_txt");

		// Flying points and combo text are made first because later prefabs take them: flying
		// points goes to coins, lanterns and gold bars, and combo text to the combo manager, game
		// manager and gold bars.
		GameObject flyingPoints = Scenes.Prefab("flying_points", p => { p.AddComponent<tk2dTextMesh>(); p.AddComponent<FlyingPointsController>(); });
		GameObject comboText = Scenes.Prefab("combo_text", p =>
		{
			Scenes.Text(p, "combo_text_normal");
			Scenes.Text(p, "combo_points");
			p.AddComponent<ComboTextController>();
		});
		GameObject puff = Scenes.Prefab("puff", p => { Sprite(p, 60f, 60f); p.AddComponent<tk2dSpriteAnimator>(); p.AddComponent<BaseAnimationController>(); });
		GameObject bubble = Scenes.Prefab("bubble", p => { p.AddComponent<tk2dAnimatedSprite>(); p.AddComponent<tk2dSpriteAnimator>(); p.AddComponent<BubbleController>(); });
		Func<string, GameObject> coin = name => Scenes.Prefab(name, p =>
		{
			p.tag = "attractive";
			Sprite(p, 40f, 40f);
			Collider<SphereCollider>(p, true).radius = 20f;
			p.AddComponent<CoinController>().flyingPointsPrefab = flyingPoints;
		});

		GameObject manager = new GameObject("game_manager");
		GameManager game = manager.AddComponent<GameManager>();
		ItemSpawnManager spawn = manager.AddComponent<ItemSpawnManager>();
		IngameMusicStore music = manager.AddComponent<IngameMusicStore>();
		// Every public AudioClip field of IngameMusicStore gets a clip named after the field.
		// Without it, PlayOneShot would throw on a null clip when it logs clip.name, and the log
		// shows which field played.
		foreach (FieldInfo clip in typeof(IngameMusicStore).GetFields())
			if (clip.FieldType == typeof(AudioClip)) clip.SetValue(music, new AudioClip { name = clip.Name });
		manager.AddComponent<ComboManager>().comboTextPrefab = comboText;
		manager.AddComponent<TouchController>();
		manager.AddComponent<DecoManager>().cloudPrefab = Scenes.Prefab("cloud", p => { Sprite(p, 150f, 80f); p.AddComponent<DecoMovingObjectController>(); });

		game.comboTextPrefab = comboText;
		game.ninjaPrefab = Scenes.Prefab("ninja", p =>
		{
			p.tag = "ninja";
			p.AddComponent<Rigidbody>().mass = GameContstants.NINJA_MASS;
			Collider<SphereCollider>(p, false).radius = 40f;
			p.GetComponent<SphereCollider>().material = new PhysicMaterial();
			foreach (string sprite in new[] { "ninja_sprite", "ninja_drunk_sprite", "ninja_killed_sprite" }) SpriteChild(p, sprite, 80f, 80f);
			NinjaManager ninja = p.AddComponent<NinjaManager>();
			ninja.puffAnimationPrefab = puff;
			ninja.puffStarPrefab = Scenes.Prefab("puff_star", s => Sprite(s, 10f, 10f));
			ninja.armorPrefab = Scenes.Prefab("armor", a => { foreach (string piece in new[] { "armlet_left", "armlet_right", "mask", "helmet" }) SpriteChild(a, piece); });
		});
		game.gravityLevelTextPrefab = Scenes.Prefab("gravity_level_text", p => { Scenes.Text(p, "gravity_level_text"); p.AddComponent<GravityLevelTextController>(); });
		game.levelIntroMenuPrefab = Scenes.Prefab("level_intro", p =>
		{
			Scenes.Text(p, "level_num");
			foreach (string task in new[] { "collect_all_items_task", "jump_task", "survive_fans_task", "survive_shurikens_task", "survive_time", "time_task_asap" }) Scenes.Child(p, task);
			GameObject collect = Scenes.Child(p, "collect_item_task");
			Scenes.Text(collect, "collect_item_value");
			foreach (string kind in new[] { "coin_bronze", "coin_silver", "coin_gold", "coin_diamond", "coin_gold_bar", "coin_lantern" }) SpriteChild(collect, kind);
			Scenes.Text(Scenes.Child(p, "score_points_task"), "points_value");
			Scenes.Text(Scenes.Child(p, "time_task_seconds"), "seconds_value_text");
			GameObject onOff = Scenes.Child(p, "spikes_on_off");
			Scenes.Child(onOff, "spikes_on");
			Scenes.Child(onOff, "spikes_off");
			Scenes.Button(p, "btn_play", null, "PlayLevel", 0f, -250f);
			p.AddComponent<LevelMenuManager>();
		});
		game.levelEndMenuPrefab = Scenes.Prefab("level_end", p =>
		{
			GameObject success = Scenes.Child(p, "success");
			GameObject stars = Scenes.Child(success, "stars");
			foreach (string star in new[] { "star1", "star2", "star3" }) SpriteChild(stars, star);
			GameObject achievements = Scenes.Child(success, "achievements");
			foreach (string text in new[] { "score_value", "time_value", "jumps_value" }) Scenes.Text(achievements, text);
			GameObject best = Scenes.Child(success, "best_achievements");
			foreach (string text in new[] { "best_score_value", "best_time_value", "best_jumps_value" }) Scenes.Text(best, text);
			Scenes.Child(p, "fail");
			GameObject status = Scenes.Child(p, "level_status");
			Scenes.Child(status, "level_completed");
			Scenes.Child(status, "level_failed");
			Scenes.Button(p, "btn_next_level_play", null, "PlayNextLevel", 120f, -250f);
			Scenes.Button(p, "btn_level_replay", null, "ReplayLevel", 0f, -250f);
			Scenes.Button(p, "btn_menu", null, "GoToMenu", -120f, -250f);
			p.AddComponent<LevelMenuManager>();
		});
		// Both paddle fields get the same prefab, so which one the game picks makes no difference
		// in these scenes.
		game.paddleNormal = game.paddleHD = Scenes.Prefab("paddle", p =>
		{
			Sprite(p, 120f, 20f);
			Collider<BoxCollider>(p, false).size = new Vector3(120f, 20f, 1f);
			p.AddComponent<PaddleController>();
		});
		game.noSpikesWallPrefab = Scenes.Prefab("no_spikes_wall", p => { p.tag = "no_spikes_wall"; Collider<BoxCollider>(p, false).size = new Vector3(480f, 40f, 1f); });
		game.tipMenuPrefab = Scenes.Prefab("tip_menu", p =>
		{
			foreach (string tip in new[] { "lantern_tip", "paddle_tip", "spikes_tip", "touch_tip" }) Scenes.Child(p, tip);
			p.AddComponent<TipMenuController>();
		});

		spawn.coinBronzePrefab = coin("coin_bronze");
		spawn.coinSilverPrefab = coin("coin_silver");
		spawn.coinGoldPrefab = coin("coin_gold");
		spawn.diamondPrefab = coin("diamond");
		spawn.coinBloomerPrefab = Scenes.Prefab("coin_bloomer", p =>
		{
			CoinBloomController bloom = p.AddComponent<CoinBloomController>();
			// The bloomer carries the same four coin prefabs that the spawner uses.
			bloom.coinBronzePrefab = spawn.coinBronzePrefab;
			bloom.coinSilverPrefab = spawn.coinSilverPrefab;
			bloom.coinGoldPrefab = spawn.coinGoldPrefab;
			bloom.diamondPrefab = spawn.diamondPrefab;
		});
		spawn.magnetPrefab = Item<MagnetController>("magnet", bubble);
		spawn.pursePrefab = Item<PurseController>("purse", bubble);
		spawn.heartPrefab = Item<HeartController>("heart", bubble);
		spawn.armorPrefab = Item<ArmorController>("armor_item", bubble);
		spawn.gravityOffPrefab = Item<GravityOffController>("gravity_off", bubble);
		spawn.burgerPrefab = Item<BurgerController>("burger", bubble);
		spawn.beerPrefab = Item<BottleController>("beer", bubble);
		spawn.heavyPrefab = Item<HeavyController>("heavy", bubble);
		spawn.fanPrefab = Item<FanController>("fan", bubble);
		// The lantern bonus is the only item built with a solid collider instead of a trigger. Its
		// lantern_num text is added to the prefab just after.
		spawn.lanternBonusPrefab = Item<LanternBonusController>("lantern_bonus", bubble, false);
		Scenes.Text(spawn.lanternBonusPrefab, "lantern_num");
		spawn.lanternPrefab = Scenes.Prefab("lantern", p =>
		{
			Sprite(p, 50f, 70f);
			Collider<SphereCollider>(p, false).radius = 30f;
			Scenes.Text(p, "lantern_value");
			p.AddComponent<LanternController>().flyingPointsPrefab = flyingPoints;
		});
		spawn.airTunnelPrefab = Scenes.Prefab("air_tunnel", p =>
		{
			p.tag = "air_tunnel";
			SpriteChild(p, "tunnel_up", 480f, 40f);
			SpriteChild(p, "tunnel_down", 480f, 40f);
			p.AddComponent<AirTunnelController>().trailPrefab = Scenes.Prefab("air_trail", t => { Sprite(t, 60f, 5f); t.AddComponent<AirTrailController>(); });
		});
		spawn.shurikenPrefab = Scenes.Prefab("shuriken", p =>
		{
			p.tag = "shuriken";
			Sprite(p, 60f, 60f);
			Collider<SphereCollider>(p, false).radius = 30f;
			p.AddComponent<Shuriken2Controller>().exclamationMarkPrefab = Scenes.Prefab("exclamation_mark", e => Sprite(e, 20f, 40f));
		});
		// Three 40 by 20 bricks at local x -40, 0 and 40, each with its own solid box and
		// SingleBrickController. Their centres are 40 apart, so the bricks meet edge to edge in a
		// 120-wide row.
		Func<string, GameObject> platform = name => Scenes.Prefab(name, p =>
		{
			for (int i = 0; i < 3; i++)
			{
				GameObject brick = SpriteChild(p, "brick_" + i, 40f, 20f);
				brick.transform.localPosition = new Vector3(40f * i - 40f, 0f, 0f);
				Collider<BoxCollider>(brick, false).size = new Vector3(40f, 20f, 1f);
				brick.AddComponent<SingleBrickController>();
			}
			p.AddComponent<PlatformController>();
		});
		// The three platform prefabs differ only in name.
		spawn.brickPlatform1Prefab = platform("brick_platform_1");
		spawn.brickPlatform2Prefab = platform("brick_platform_2");
		spawn.brickPlatform3Prefab = platform("brick_platform_3");
		spawn.goldBarPrefab = GoldBar<GoldBarController>("gold_bar", comboText, flyingPoints);
		// StaticGoldBar is no spawner field, so it is kept here for tests to instantiate. Each
		// Build replaces it with the prefab of the new scene.
		StaticGoldBar = GoldBar<StaticGoldBarController>("static_gold_bar", comboText, flyingPoints);
	}

	/// <summary>A gold bar that stands still, as the all-items patterns place them.</summary>
	public static GameObject StaticGoldBar;

	/// <summary>Boots the game with the game levels' scenes to load.</summary>
	public static void Boot()
	{
		Scenes.Reset();
		// Only names ending in _game, such as village_game, are built here; main_menu and any
		// other scene get nothing from this loader.
		Scenes.Boot(name => { if (name.EndsWith("_game")) Build(name); });
	}

	/// <summary>Loads a game level, as the tutorial or campaign selection does.</summary>
	public static void Load(string level)
	{
		// LoadLevel only records the level until the end of the frame, so one step is what makes
		// the scene exist when Load returns.
		Application.LoadLevel(level);
		Engine.Step(Scenes.Frame);
	}

	/// <summary>Boots and loads the village's endless game, with the steering the tutorial leaves.</summary>
	public static void StartEndless(GameManager.Steer steer = GameManager.Steer.TOUCH)
	{
		// The static game type and steering are set before the boot, so they are in place before
		// any script of the level runs.
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		GameManager.SteerMode = steer;
		Boot();
		Load("village_game");
	}

	/// <summary>Waits for the ninja and holds him on the spot.</summary>
	public static GameObject HeldNinja()
	{
		GameObject ninja = WaitForNinja();
		Stay(0.1f);
		return ninja;
	}

	/// <summary>The ninja leaves what he touches and comes back onto it (above it by as much as asked), a hit each time.</summary>
	public static void Hit(GameObject target, int times, float above = 0f)
	{
		// Each round first stays 0.1 s on the spot, then holds the ninja on the target for 0.1 s.
		// So the pair stops touching and touches again, and the physics reports a new enter each
		// round, provided the spot itself does not overlap the target. The loop ends early once
		// the ninja is gone.
		for (int i = 0; i < times && Ninja != null; i++)
		{
			Stay(0.1f);
			GameObject ninja = Ninja;
			// The lambda returns false, so StepUntil runs the full 0.1 s. The target's position is
			// read on every step, so a moving target is followed.
			Scenes.StepUntil(() => { Hold(ninja, target.transform.position + new Vector3(0f, above, 0f)); return false; }, 0.1f);
		}
	}

	/// <summary>Boots and loads a campaign level's game scene, as campaign selection does; its intro menu shows.</summary>
	public static GameObject StartLevel(int levelNum, GameUtils.EpisodeType episode, float timeLimit = 0f)
	{
		GameManager.GameType = GameManager.Type.TYPE_LEVEL;
		Boot();
		// The level is fetched after the boot; its time limit and episode are then set on
		// GameManager.Level before the scene loads.
		GameManager.Level = LevelDictionary.GetLevel(levelNum, episode);
		// A time limit of 0 or less leaves the level's own limit in place.
		if (timeLimit > 0f) GameManager.Level.TimeLimit = timeLimit;
		GameManager.Level.Episode = episode;
		// Forest maps to forrest_game, matching the spelling Build checks for its spikes. Any
		// episode other than village or forest loads volcano_game.
		Load(episode == GameUtils.EpisodeType.VILLAGE ? "village_game" : episode == GameUtils.EpisodeType.FOREST ? "forrest_game" : "volcano_game");
		Scenes.Step(0.6f);
		// GameObject.Find gives null here if the intro menu is not up after the 0.6 seconds.
		return GameObject.Find("level_intro(Clone)");
	}

	/// <summary>
	/// Each property looks its object up anew, so it follows scene reloads. When the object is
	/// missing, Ninja gives null and the component ones throw.
	/// </summary>
	public static GameManager Manager { get { return GameObject.Find("game_manager").GetComponent<GameManager>(); } }
	public static HudManager Hud { get { return GameObject.Find("game_hud").GetComponent<HudManager>(); } }
	public static ItemSpawnManager Spawner { get { return GameObject.Find("game_manager").GetComponent<ItemSpawnManager>(); } }
	public static GameObject Ninja { get { return GameObject.FindWithTag("ninja"); } }

	/// <summary>Steps until the ninja has spawned, after the gravity-level banner.</summary>
	public static GameObject WaitForNinja()
	{
		// If he has not appeared within 10 seconds, the method returns null.
		Scenes.StepUntil(() => Ninja != null, 10f);
		Engine.Step(Scenes.Frame);
		return Ninja;
	}

	/// <summary>Where the ninja is held: above the spikes and below where items spawn, so that nothing reaches him unasked.</summary>
	public static readonly Vector3 Spot = new Vector3(240f, 150f, 130f);

	/// <summary>Steps while holding the ninja, if he is alive, on the spot.</summary>
	public static void Stay(float seconds)
	{
		StayUntil(() => false, seconds);
	}

	public static bool StayUntil(Func<bool> done, float seconds)
	{
		// Ninja is looked up afresh each step, so a respawned ninja is held too and no hold is
		// tried while there is none. done is checked after the hold.
		return Scenes.StepUntil(() => { if (Ninja != null) Hold(Ninja, Spot); return done(); }, seconds);
	}

	/// <summary>Instantiates a prefab where the ninja is held, so that they overlap at the next fixed step.</summary>
	public static GameObject Touch(GameObject prefab)
	{
		// For a coin, a sphere of radius 20, with the held ninja, radius 40, both centres lie on
		// Spot. A distance of 0 is under 60, so they overlap from the first step.
		GameObject item = (GameObject)UnityEngine.Object.Instantiate(prefab, Spot, Quaternion.identity);
		Stay(0.1f);
		return item;
	}

	public static int Points { get { return Hud.Points + Hud.PointsToAppend; } }

	/// <summary>Puts the ninja on a spot and stops him there, so that what he overlaps is up to the test.</summary>
	public static void Hold(GameObject ninja, Vector3 position)
	{
		if (ninja == null) return;
		ninja.transform.position = position;
		// Zeroing the velocity keeps earlier steps' speed from carrying over. Each step he still
		// gains gravity times dt and moves gravity times dt squared, which the next Hold undoes.
		ninja.rigidbody.velocity = Vector3.zero;
	}
}
