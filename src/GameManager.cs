/*
 * Runs one play session in either endless or level mode. Awake finds the scene's scenery, menus
 * and helpers and builds a listener list, ResetGame sets gravity, jump force, lives and menus, and
 * a delayed coroutine spawns the ninja. Ninja events reach this class through its INinjaListener
 * methods, which adjust lives and game flow and forward each event to the HUD, the item spawner,
 * an optional dragon-eyes controller and, in paddle steering, the paddle. Mode, level, steer mode
 * and episode are static, so they outlive the scene and are shared with any code through the
 * static properties. Menus slide between an off-screen point and the screen centre with iTween,
 * and several of those moves name a callback on this object that finishes the state change once
 * the slide ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class implements INinjaListener itself, but its own handlers do the lives and flow work and
/// then forward each event to the objects in ninjaListeners.
/// </summary>
public class GameManager : MonoBehaviour, INinjaListener
{
	/// <summary>
	/// TYPE_LEVEL plays one Level with goal checks and a single end-of-level menu. TYPE_ENDLESS
	/// plays until lives run out, with gravity levels rising along the way.
	/// </summary>
	public enum Type
	{
		TYPE_LEVEL,
		TYPE_ENDLESS
	}

	/// <summary>
	/// PADDLE makes this class instantiate a paddle object and register it as a listener. TOUCH
	/// creates none.
	/// </summary>
	public enum Steer
	{
		TOUCH,
		PADDLE
	}

	/// <summary>
	/// _type, _lvl, _steerMode and _episode are static, so values set before this scene loads are
	/// already present in Awake. ResetGame does not clear them.
	/// </summary>
	private static GameManager.Type _type;

	private static Level _lvl;

	private static GameManager.Steer _steerMode;

	public GameObject comboTextPrefab;

	public GameObject ninjaPrefab;

	/// <summary>
	/// Assigned only after a SpawnNinja coroutine has finished. UpdateGravityAndForce and
	/// ShowEndLevelMenu call into it.
	/// </summary>
	private NinjaManager ninjaManager;

	private HudManager hudManager;

	private ItemSpawnManager spawnManager;

	private float currentForce;

	/// <summary>
	/// Every forwarded ninja event walks this list in insertion order: HUD, item spawner, dragon
	/// eyes if found, then the paddle while one exists.
	/// </summary>
	private LinkedList<INinjaListener> ninjaListeners;

	public GameObject gravityLevelTextPrefab;

	private static GameUtils.EpisodeType _episode;

	/// <summary>
	/// Starts at 1 in endless mode, or at the level's own GravityLevel in level mode. Update raises
	/// it each time gravity reaches a new threshold multiple.
	/// </summary>
	private int _gravityLevel;

	private GameObject pauseButton;

	private GameObject pauseMenu;

	private GameObject gameOverMenu;

	private GameObject ratingMenu;

	public GameObject levelIntroMenuPrefab;

	private LevelMenuManager levelIntroManager;

	public GameObject levelEndMenuPrefab;

	private LevelMenuManager levelEndManager;

	/// <summary>
	/// Several end conditions can fire (time up, values collected, fans, empty field, ninja
	/// destroyed). This flag lets only the first of them open the end menu. ResetGame clears it in
	/// level mode.
	/// </summary>
	private bool levelEndMenuShown;

	public GameObject paddleNormal;

	public GameObject paddleHD;

	private GameObject paddle;

	public GameObject noSpikesWallPrefab;

	/// <summary>
	/// This wall is moved to local y 90 when the spikes stay down and to y -200 when they rise, so
	/// only one of the two is in place at a time.
	/// </summary>
	private Transform noSpikesWallTransfom;

	private Transform spikesTransform;

	public GameObject tipMenuPrefab;

	private TipMenuController tipMenuController;

	/// <summary>
	/// ReplayLevel sets this so tip menus are not shown again on a replay. PlayNextLevel clears it.
	/// </summary>
	private bool levelReplayed;

	protected IngameMusicStore ingameMusic;

	/// <summary>
	/// Makes GravityLevelTextShown spawn a ninja only on its first call after a reset. Later calls
	/// in endless mode only raise the spikes.
	/// </summary>
	private bool firstNinjaSpawn = true;

	/// <summary>
	/// Latch for Update. While gravity sits on the same threshold multiple across many frames, the
	/// level rises only once.
	/// </summary>
	private bool gravityLevelTextShown;

	/// <summary>
	/// Seconds accumulated since the last item-count poll in Update.
	/// </summary>
	private float checkItemsTime;

	/// <summary>
	/// When true, Update polls the spawner's item count about every 0.3 s to detect an emptied
	/// field. ResetGame clears it in level mode.
	/// </summary>
	public bool isCollectAllItemsLevelCheck;

	/// <summary>
	/// Stops the item poll once it has opened the end menu.
	/// </summary>
	private bool noItemsToCollectReported;

	/// <summary>
	/// Limits the pause-button shift in GravityLevelTextShown to the first spawn of this scene
	/// instance rather than every reset.
	/// </summary>
	private bool firstPlay = true;

	public static GameManager.Type GameType
	{
		get
		{
			return GameManager._type;
		}
		set
		{
			GameManager._type = value;
		}
	}

	public static Level Level
	{
		get
		{
			return GameManager._lvl;
		}
		set
		{
			GameManager._lvl = value;
		}
	}

	public static GameManager.Steer SteerMode
	{
		get
		{
			return GameManager._steerMode;
		}
		set
		{
			GameManager._steerMode = value;
		}
	}

	public static GameUtils.EpisodeType Episode
	{
		get
		{
			return GameManager._episode;
		}
		set
		{
			GameManager._episode = value;
		}
	}

	public int GravityLevel
	{
		get
		{
			return this._gravityLevel;
		}
		set
		{
			this._gravityLevel = value;
		}
	}

	/// <summary>
	/// SetupEpisode must run before the episode branches below pick the spikes object. The listener
	/// list must exist before CreatePaddle appends to it.
	/// </summary>
	private void Awake()
	{
		this.ingameMusic = base.GetComponent<IngameMusicStore>();
		MusicManager.GetInstance().ResumeMusic();
		AdManager.HideAd(false);
		GameManager.SetupEpisode();
		this.LocalizeScene();
		// layer_1 is placed at the horizontal screen centre with z 300 and then handed to
		// PortingHelper.RescaleObjectForNormal.
		Transform layer = GameObject.Find("layer_1").transform;
		layer.localPosition = new Vector3(GScreen.width / 2f, 0f, 300f);
		PortingHelper.RescaleObjectForNormal(layer);
		// If the episode matches none of the three, spikesTransform stays unassigned. SpikesDown
		// tests the same episodes, so the call below does not touch it.
		if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
		{
			this.spikesTransform = GameObject.Find("village_spikes").transform;
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
		{
			this.spikesTransform = GameObject.Find("jungle_spikes").transform;
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
		{
			this.spikesTransform = GameObject.Find("volcano_spikes").transform;
		}
		this.SpikesDown();
		this.noSpikesWallTransfom = ((GameObject)UnityEngine.Object.Instantiate(this.noSpikesWallPrefab, PortingHelper.GetNoSpikesWallPos(), Quaternion.identity)).transform;
		this.NoSpikesWallUp();
		// The HUD is added before the spawner, so on every event the HUD is notified first and
		// sees lives already changed by this class.
		this.ninjaListeners = new LinkedList<INinjaListener>();
		this.hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		this.ninjaListeners.AddLast(this.hudManager);
		this.spawnManager = base.GetComponent<ItemSpawnManager>();
		this.ninjaListeners.AddLast(this.spawnManager);
		// The dragon-eyes controller is optional. It is only registered when the scene contains
		// one.
		DragonEyesController dragonEyes = UnityEngine.Object.FindObjectOfType(typeof(DragonEyesController)) as DragonEyesController;
		if (dragonEyes != null)
		{
			this.ninjaListeners.AddLast(dragonEyes);
		}
		// Each menu root is found by name, and this object is given as the target for its buttons
		// through GameUtils.AssignTargetToButtons.
		this.pauseButton = GameObject.Find("pause");
		GameUtils.AssignTargetToButtons(this.pauseButton, base.gameObject);
		this.pauseMenu = GameObject.Find("pause_menu");
		GameUtils.AssignTargetToButtons(this.pauseMenu, base.gameObject);
		this.gameOverMenu = GameObject.Find("game_over_menu");
		GameUtils.AssignTargetToButtons(this.gameOverMenu, base.gameObject);
		this.ratingMenu = GameObject.Find("rating_menu");
		GameUtils.AssignTargetToButtons(this.ratingMenu, base.gameObject);
		// In level mode the level's own steer mode overrides whatever static SteerMode was set
		// before. Endless mode keeps the preset value.
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			if (GameManager.Level.SteerMode == LevelDef.Steer.TOUCH)
			{
				GameManager.SteerMode = GameManager.Steer.TOUCH;
			}
			else
			{
				GameManager.SteerMode = GameManager.Steer.PADDLE;
			}
		}
		// Endless mode builds the paddle now. Level mode builds it later in PlayLevel, after the
		// intro menu.
		if (GameManager.SteerMode == GameManager.Steer.PADDLE && GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			this.CreatePaddle();
		}
	}

	/// <summary>
	/// Start runs after Awake, so the HUD, menus and spawner found there already exist when
	/// ResetGame uses them. In level mode, levelIntroManager exists only because ResetGame
	/// instantiated it just before the Show call.
	/// </summary>
	private void Start()
	{
		this.ResetGame();
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			this.ShowGravityLevelText();
		}
		else if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			this.EnablePauseButton(false);
			this.levelIntroManager.Show();
		}
	}

	/// <summary>
	/// Picks the HD or normal prefab and registers its PaddleController as the last listener.
	/// DestroyPaddle undoes both steps.
	/// </summary>
	private void CreatePaddle()
	{
		if (PortingHelper.isHD())
		{
			this.paddle = UnityEngine.Object.Instantiate(this.paddleHD) as GameObject;
		}
		else
		{
			this.paddle = UnityEngine.Object.Instantiate(this.paddleNormal) as GameObject;
		}
		this.ninjaListeners.AddLast(this.paddle.GetComponent<PaddleController>());
	}

	/// <summary>
	/// The listener is removed before the object is destroyed, so no later event is forwarded to a
	/// destroyed component.
	/// </summary>
	private void DestroyPaddle()
	{
		this.ninjaListeners.Remove(this.paddle.GetComponent<PaddleController>());
		UnityEngine.Object.Destroy(this.paddle);
	}

	/// <summary>
	/// Parks the episode's spikes at local y -250, centred horizontally. Any other episode leaves
	/// them as they are.
	/// </summary>
	private void SpikesDown()
	{
		if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
		{
			this.spikesTransform.localPosition = new Vector3(GScreen.width / 2f, -250f, 0f);
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
		{
			this.spikesTransform.localPosition = new Vector3(GScreen.width / 2f, -250f, 0f);
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
		{
			this.spikesTransform.localPosition = new Vector3(GScreen.width / 2f, -250f, 0f);
		}
	}

	public void SpikesUp(float upTime)
	{
		this.SpikesUp(upTime, 0f);
	}

	/// <summary>
	/// Tweens the spikes to a target y while keeping the current world x and z. For example, on a
	/// non-HD village screen with ads on and a banner height of 50, the target is -35 + 50/5 = -25.
	/// On HD with ads off it is 0.
	/// </summary>
	public void SpikesUp(float upTime, float delayTime)
	{
		Vector3 position = this.spikesTransform.position;
		float upY = 0f;
		if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
		{
			float baseY = (!PortingHelper.isHD()) ? -35f : 0f;
			upY = ((!GameContstants.ADS_ENABLED) ? baseY : (baseY + AdManager.GetBannerHeight() / 5f));
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
		{
			upY = (!PortingHelper.isHD()) ? -35f : 0f;
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
		{
			upY = (!PortingHelper.isHD()) ? -35f : 0f;
		}
		// The delay key is added only when the delay is positive. A zero delay gives the same move
		// without it.
		if (delayTime > 0f)
		{
			iTween.MoveTo(this.spikesTransform.gameObject, iTween.Hash(
				"x",
				position.x,
				"y",
				upY,
				"z",
				position.z,
				"time",
				upTime,
				"delay",
				delayTime));
		}
		else
		{
			iTween.MoveTo(this.spikesTransform.gameObject, iTween.Hash(
				"x",
				position.x,
				"y",
				upY,
				"z",
				position.z,
				"time",
				upTime));
		}
	}

	private void NoSpikesWallDown()
	{
		this.noSpikesWallTransfom.localPosition = new Vector3(GScreen.width / 2f, -200f, 0f);
	}

	private void NoSpikesWallUp()
	{
		this.noSpikesWallTransfom.localPosition = new Vector3(GScreen.width / 2f, 90f, 0f);
	}

	/// <summary>
	/// Called from Start, GameOverMenuOut, ReplayLevel and PlayNextLevel. It resets physics, lives,
	/// HUD and menus, and leaves the static mode, level and episode as they are.
	/// </summary>
	private void ResetGame()
	{
		this.firstNinjaSpawn = true;
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			// Physics.gravity is engine-wide, so this sets gravity for every body. Episodes other
			// than the three fall back to the forest values.
			if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
			{
				Physics.gravity = new Vector3(0f, GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE, 0f);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_VILLAGE;
			}
			else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
			{
				Physics.gravity = new Vector3(0f, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0f);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_FOREST;
			}
			else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
			{
				Physics.gravity = new Vector3(0f, GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO, 0f);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_VOLCANO;
			}
			else
			{
				Physics.gravity = new Vector3(0f, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0f);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_FOREST;
			}
			this.GravityLevel = 1;
		}
		else if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			// Level mode takes both start values from GravityAndForceHelper for the level's
			// gravity level and episode, so a level can begin above gravity level 1.
			GameContstants.FORCE_VALUE_ = GravityAndForceHelper.GetInitialForce(GameManager.Level.GravityLevel, GameManager.Level.Episode);
			Physics.gravity = new Vector3(0f, GravityAndForceHelper.GetInitialGravity(GameManager.Level.GravityLevel, GameManager.Level.Episode), 0f);
			this.GravityLevel = GameManager.Level.GravityLevel;
			this.levelEndMenuShown = false;
			GameManager.Level.ResetLevel();
			this.isCollectAllItemsLevelCheck = false;
			this.noItemsToCollectReported = false;
			// AIR_TUNNEL_TIME is a shared static: 8 for FANS survive levels and 10 for every other
			// level.
			if (GameManager.Level.SurviveType == LevelDef.Survive.FANS)
			{
				GameContstants.AIR_TUNNEL_TIME = 8f;
			}
			else
			{
				GameContstants.AIR_TUNNEL_TIME = 10f;
			}
		}
		this.hudManager.Lifes = GameContstants.INIT_LIFE_COUNT;
		this.hudManager.ResetHud();
		this.gameOverMenu.GetComponent<GameOverManager>().ResetGameOverMenu();
		// Each menu is parked at twice the screen width and half its height, off to the right,
		// then deactivated. The show methods reactivate a menu and tween it to the centre.
		Vector3 offScreen = new Vector3(GScreen.width * 2f, GScreen.height / 2f, 0f);
		this.pauseMenu.transform.position = offScreen;
		this.pauseMenu.SetActiveRecursively(false);
		this.gameOverMenu.transform.position = offScreen;
		this.gameOverMenu.SetActiveRecursively(false);
		this.ratingMenu.transform.position = offScreen;
		this.ratingMenu.SetActiveRecursively(false);
		// A fresh intro menu is instantiated on every level-mode reset and becomes
		// levelIntroManager.
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			GameObject introMenu = UnityEngine.Object.Instantiate(this.levelIntroMenuPrefab) as GameObject;
			this.levelIntroManager = introMenu.GetComponent<LevelMenuManager>();
			this.levelIntroManager.LevelMenuType = LevelMenuManager.LevelMenu.INTRO;
		}
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			this.SpikesDown();
			this.NoSpikesWallUp();
		}
		// Repeats Awake's steer-mode choice, so a level loaded by PlayNextLevel without a scene
		// reload gets its own steer mode.
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			if (GameManager.Level.SteerMode == LevelDef.Steer.TOUCH)
			{
				GameManager.SteerMode = GameManager.Steer.TOUCH;
			}
			else
			{
				GameManager.SteerMode = GameManager.Steer.PADDLE;
			}
		}
	}

	/// <summary>
	/// Instantiates a new text object on each call and copies the current GravityLevel into its
	/// controller.
	/// </summary>
	public void ShowGravityLevelText()
	{
		GameObject gravityText = UnityEngine.Object.Instantiate(this.gravityLevelTextPrefab) as GameObject;
		gravityText.GetComponent<GravityLevelTextController>().GravityLevel = this.GravityLevel;
	}

	/// <summary>
	/// Only the first call after a reset spawns the ninja 0.5 s later and may show a tip. In
	/// endless mode every call also raises the spikes over 0.5 s and lowers the wall.
	/// </summary>
	public void GravityLevelTextShown()
	{
		if (this.firstNinjaSpawn)
		{
			this.firstNinjaSpawn = false;
			if (this.firstPlay)
			{
				// The pause button moves up by the banner height only once per scene instance,
				// because repeating it on each reset would keep shifting it upward.
				Vector3 position = this.pauseButton.transform.position;
				this.pauseButton.transform.position = new Vector3(position.x, position.y + AdManager.GetBannerHeight(), position.z);
				this.firstPlay = false;
			}
			// Tips appear only on first plays: touch on level 1, paddle on level 2, spikes on
			// level 4.
			if (GameManager.GameType == GameManager.Type.TYPE_LEVEL && !this.levelReplayed)
			{
				GameObject tipMenu = null;
				if (GameManager.Level.LevelNum == 1)
				{
					tipMenu = UnityEngine.Object.Instantiate(this.tipMenuPrefab) as GameObject;
					this.tipMenuController = tipMenu.GetComponent<TipMenuController>();
					this.tipMenuController.TipType = TipMenuController.Tip.TOUCH;
				}
				else if (GameManager.Level.LevelNum == 4)
				{
					tipMenu = UnityEngine.Object.Instantiate(this.tipMenuPrefab) as GameObject;
					this.tipMenuController = tipMenu.GetComponent<TipMenuController>();
					this.tipMenuController.TipType = TipMenuController.Tip.SPIKES;
				}
				else if (GameManager.Level.LevelNum == 2)
				{
					tipMenu = UnityEngine.Object.Instantiate(this.tipMenuPrefab) as GameObject;
					this.tipMenuController = tipMenu.GetComponent<TipMenuController>();
					this.tipMenuController.TipType = TipMenuController.Tip.PADDLE;
				}
				if (tipMenu != null)
				{
					this.tipMenuController.Show();
				}
			}
			base.StartCoroutine(this.SpawnNinja(0.5f));
		}
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			this.SpikesUp(0.5f);
			this.NoSpikesWallDown();
		}
	}

	/// <summary>
	/// In level mode the first tap decides the hazard. Levels with spikes raise them (0.3 s late on
	/// 600x1024 screens) and lower the wall, while the others keep the wall up and the spikes down.
	/// Any tip menu is dismissed. Endless mode does nothing here.
	/// </summary>
	public void NinjaFirstTapped()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			if (GameManager.Level.HasSpikes)
			{
				if (PortingHelper.Is600x1024())
				{
					this.SpikesUp(0.5f, 0.3f);
				}
				else
				{
					this.SpikesUp(0.5f);
				}
				this.NoSpikesWallDown();
			}
			else
			{
				this.NoSpikesWallUp();
				this.SpikesDown();
			}
			if (this.tipMenuController != null)
			{
				this.tipMenuController.MoveAwayAndDestroy();
			}
		}
	}

	/// <summary>
	/// After the delay a new ninja is created, listeners hear NinjaSpawned, and then ninjaManager
	/// is pointed at the new ninja. Every started coroutine creates one ninja.
	/// </summary>
	private IEnumerator SpawnNinja(float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject go = UnityEngine.Object.Instantiate(this.ninjaPrefab) as GameObject;
		foreach (INinjaListener listener in this.ninjaListeners)
		{
			listener.NinjaSpawned();
		}
		this.ninjaManager = go.GetComponent<NinjaManager>();
	}

	/// <summary>
	/// A hit costs a life in both modes, taken before the listeners run so the HUD already sees the
	/// lower count.
	/// </summary>
	public void NinjaHit()
	{
		this.hudManager.Lifes--;
		foreach (INinjaListener listener in this.ninjaListeners)
		{
			listener.NinjaHit();
		}
	}

	/// <summary>
	/// An impale costs a life only in endless mode. In level mode it is only forwarded.
	/// </summary>
	public void NinjaImpaled()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			this.hudManager.Lifes--;
		}
		foreach (INinjaListener listener in this.ninjaListeners)
		{
			listener.NinjaImpaled();
		}
	}

	/// <summary>
	/// Endless mode: with lives left, either the rating menu opens (its Rate and Later handlers
	/// start the respawn) or a ninja respawns after 0.5 s. At zero lives the game-over menu opens.
	/// Level mode: a destroyed ninja ends the level as a failure unless an end menu is already up.
	/// </summary>
	public void NinjaDestroyed()
	{
		foreach (INinjaListener listener in this.ninjaListeners)
		{
			if (listener != null)
			{
				listener.NinjaDestroyed();
			}
		}
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			if (this.hudManager.Lifes > 0)
			{
				if (PersistentManager.ShowRateMenu())
				{
					this.ShowRatingMenu();
				}
				else
				{
					base.StartCoroutine(this.SpawnNinja(0.5f));
				}
			}
			else
			{
				this.hudManager.GameOver = true;
				this.ShowGameOverMenu();
			}
		}
		else if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			this.ShowEndLevelMenu(false);
		}
	}

	/// <summary>
	/// Required by INinjaListener. This object is not in ninjaListeners, so SpawnNinja never calls
	/// it.
	/// </summary>
	public void NinjaSpawned()
	{
	}

	/// <summary>
	/// Gravity y is negative and grows more negative with each UpdateGravityAndForce, so a value
	/// below the episode's start value means at least one increment has happened. For example, with
	/// a threshold of 5 and steps -20, -22.5, -25, the level rises once at -25. The latch blocks
	/// repeats while gravity stays there and clears at the next non-multiple. Only exact multiples
	/// count.
	/// </summary>
	private void Update()
	{
		float initialGravity;
		if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
		{
			initialGravity = GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
		{
			initialGravity = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
		}
		else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
		{
			initialGravity = GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;
		}
		else
		{
			initialGravity = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
		}
		if (Physics.gravity.y < initialGravity)
		{
			if (Physics.gravity.y % GameContstants.GRAVITY_NEXT_TRESHOLD == 0f)
			{
				if (!this.gravityLevelTextShown)
				{
					this.gravityLevelTextShown = true;
					this.GravityLevel++;
					this.ShowGravityLevelText();
				}
			}
			else
			{
				this.gravityLevelTextShown = false;
			}
		}
		// Polls at most every 0.3 s. Zero items ends the level as a success, and one item also
		// does when the level has beer or heavies on.
		if (this.isCollectAllItemsLevelCheck && !this.noItemsToCollectReported)
		{
			this.checkItemsTime += Time.deltaTime;
			if (this.checkItemsTime > 0.3f)
			{
				this.checkItemsTime = 0f;
				int itemsCount = this.spawnManager.GetItemsCount();
				if (itemsCount == 1)
				{
					if (GameManager.Level.BeerOn || GameManager.Level.HeavyOn)
					{
						this.noItemsToCollectReported = true;
						this.ShowEndLevelMenu(true);
					}
				}
				if (itemsCount == 0)
				{
					this.noItemsToCollectReported = true;
					this.ShowEndLevelMenu(true);
				}
			}
		}
	}

	/// <summary>
	/// Each call lowers gravity y by GRAVITY_INCREMENT_VALUE and takes the new force from the
	/// current ninja, so a ninja must already have spawned. Update then notices any threshold
	/// crossing.
	/// </summary>
	public void UpdateGravityAndForce()
	{
		Vector3 gravity = Physics.gravity;
		Physics.gravity = new Vector3(gravity.x, gravity.y - GameContstants.GRAVITY_INCREMENT_VALUE, gravity.z);
		this.currentForce = this.ninjaManager.UpdateForce();
	}

	public void EnablePauseButton(bool enable)
	{
		this.pauseButton.SetActiveRecursively(enable);
	}

	/// <summary>
	/// Zeroing both timeScale and fixedDeltaTime stops physics and scaled timers. The slide-in uses
	/// ignoretimescale so it still moves. An interstitial is requested with the placement name
	/// gamepause.
	/// </summary>
	public void PauseGame()
	{
		this.EnablePauseButton(false);
		this.pauseMenu.SetActiveRecursively(true);
		Vector3 center = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0f);
		iTween.MoveTo(this.pauseMenu, iTween.Hash(
			"x",
			center.x,
			"y",
			center.y,
			"z",
			center.z,
			"time",
			0.5f,
			"ignoretimescale",
			true));
		Time.timeScale = 0f;
		Time.fixedDeltaTime = 0f;
		ChartboostManager.ShowInterstial("gamepause");
	}

	/// <summary>
	/// Time stays frozen until PauseMenuOut runs at the end of the 0.5 s slide-out. PauseMenuOut
	/// restores the pause button, timeScale 1 and the default fixed step.
	/// </summary>
	public void ResumeGame()
	{
		iTween.MoveTo(this.pauseMenu, iTween.Hash(
			"x",
			GScreen.width * 2f,
			"ignoretimescale",
			true,
			"time",
			0.5f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"PauseMenuOut"));
	}

	private void PauseMenuOut()
	{
		this.EnablePauseButton(true);
		this.pauseMenu.SetActiveRecursively(false);
		Time.timeScale = 1f;
		Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
	}

	/// <summary>
	/// iTween.Stop is wrapped so a failure there still lets time be restored and the scene change.
	/// timeScale is engine-wide and would otherwise carry into the next scene. The score is saved
	/// before leaving, and level mode returns to campaign selection focused on this episode.
	/// </summary>
	public void GoToMenu()
	{
		try
		{
			iTween.Stop();
		}
		catch (Exception)
		{
			Debug.LogError("Failed to stop itween");
		}
		Time.timeScale = 1f;
		Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
		this.SavePointsAndGravity();
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
		{
			CampaignSelectionManager.episodeOnFocus = GameManager.Episode;
			Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
		}
		else
		{
			Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
		}
	}

	/// <summary>
	/// The game-over menu is filled with high scores, then slid in. Once the slide ends,
	/// GameOverMenuIn starts its counting.
	/// </summary>
	private void ShowGameOverMenu()
	{
		this.EnablePauseButton(false);
		this.gameOverMenu.SetActiveRecursively(true);
		this.gameOverMenu.GetComponent<GameOverManager>().SetupHighs();
		Vector3 center = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0f);
		iTween.MoveTo(this.gameOverMenu, iTween.Hash(
			"x",
			center.x,
			"y",
			center.y,
			"z",
			center.z,
			"time",
			0.5f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"GameOverMenuIn"));
	}

	/// <summary>
	/// The rating menu slides in with its get-bonus text hidden.
	/// </summary>
	private void ShowRatingMenu()
	{
		this.EnablePauseButton(false);
		this.ratingMenu.SetActiveRecursively(true);
		GameUtils.FindChild(this.ratingMenu, "get_bonus_txt", false).active = false;
		Vector3 center = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0f);
		iTween.MoveTo(this.ratingMenu, iTween.Hash(
			"x",
			center.x,
			"y",
			center.y,
			"z",
			center.z,
			"time",
			0.5f));
	}

	public void GameOverMenuIn()
	{
		this.gameOverMenu.GetComponent<GameOverManager>().StartCounting();
	}

	/// <summary>
	/// Endless replay: the game-over menu slides out, then GameOverMenuOut resets the game and
	/// shows the gravity text. ResetGame sets firstNinjaSpawn, so the next GravityLevelTextShown
	/// spawns a ninja again.
	/// </summary>
	public void Replay()
	{
		iTween.MoveTo(this.gameOverMenu, iTween.Hash(
			"x",
			GScreen.width * 2f,
			"ignoretimescale",
			true,
			"time",
			0.5f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"GameOverMenuOut"));
	}

	public void GameOverMenuOut()
	{
		this.EnablePauseButton(true);
		this.ResetGame();
		this.ShowGravityLevelText();
	}

	public void PlayLevel()
	{
		this.PlayLevel(false);
	}

	/// <summary>
	/// Ignored in endless mode. With replay true, the intro is not dismissed here because
	/// ReplayLevel already did it.
	/// </summary>
	private void PlayLevel(bool replay)
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			return;
		}
		this.EnablePauseButton(true);
		if (!replay)
		{
			this.levelIntroManager.MoveAwayAndDestroy();
		}
		this.ShowGravityLevelText();
		// Burgers, heavies and beers are tested in that order, so at most one of the three gets
		// the batch of 8.
		if (GameManager.Level.BurgerOn)
		{
			this.spawnManager.SpawnBurgers(8);
		}
		else if (GameManager.Level.HeavyOn)
		{
			this.spawnManager.SpawnHeavies(8);
		}
		else if (GameManager.Level.BeerOn)
		{
			this.spawnManager.SpawnBeers(8);
		}
		if (GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS)
		{
			this.spawnManager.SpawnAllItemsAtOnce(GameManager.Level.ValuesToCollect);
		}
		// SpawnParams are static and outlive a level, so each start writes every value it touches.
		// Armor works out to 15/15/0 on level 59, 40/40/0 on level 60, and 80/80/100 on every
		// other level; the second armor block skips 59 so its value holds.
		SpawnParams.SPAWN_MAGNET_DFLT = 25f;
		SpawnParams.SPAWN_MAGNET = 25f;
		SpawnParams.SPAWN_MAGNET_POINTS = 0f;
		SpawnParams.SPAWN_PURSE_DFLT = 30f;
		SpawnParams.SPAWN_PURSE = 30f;
		SpawnParams.SPAWN_PURSE_POINTS = 0f;
		// Level-specific extra spawns, added on top of the batches above.
		if (GameManager.Level.LevelNum == 32)
		{
			this.spawnManager.SpawnHeavies(2);
			this.spawnManager.SpawnBeers(2);
		}
		if (GameManager.Level.LevelNum == 36)
		{
			this.spawnManager.SpawnBeers(3);
			this.spawnManager.SpawnHeavies(1);
			this.spawnManager.SpawnGoldBarNoConstraints();
		}
		if (GameManager.Level.LevelNum == 37)
		{
			this.spawnManager.SpawnPlatformIndependently();
		}
		if (GameManager.Level.LevelNum == 38)
		{
			this.spawnManager.SpawnPlatformIndependently();
		}
		if (GameManager.Level.LevelNum == 39)
		{
			// Level 39's platform coroutine runs on this object with a 5 s argument, alongside the
			// immediate heavies and beers.
			base.StartCoroutine(this.spawnManager.SpawnPlatformIndependently(5f));
			this.spawnManager.SpawnHeavies(2);
			this.spawnManager.SpawnBeers(2);
		}
		if (GameManager.Level.LevelNum == 44)
		{
			SpawnParams.SPAWN_DEP_OBST = 10f;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 10f;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 0f;
		}
		else
		{
			SpawnParams.SPAWN_DEP_OBST = 30f;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 30f;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 10f;
		}
		if (GameManager.Level.LevelNum == 46)
		{
			SpawnParams.SPAWN_HEAVY_DFLT = 15f;
			SpawnParams.SPAWN_HEAVY = 15f;
			SpawnParams.SPAWN_HEAVY_POINTS = 0f;
			SpawnParams.SPAWN_DEP_OBST = 15f;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 15f;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 0f;
		}
		else
		{
			SpawnParams.SPAWN_HEAVY_DFLT = 70f;
			SpawnParams.SPAWN_HEAVY = 70f;
			SpawnParams.SPAWN_HEAVY_POINTS = 500f;
			SpawnParams.SPAWN_DEP_OBST = 30f;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 30f;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 10f;
		}
		if (GameManager.Level.LevelNum == 59)
		{
			SpawnParams.SPAWN_ARMOR_DFLT = 15f;
			SpawnParams.SPAWN_ARMOR = 15f;
			SpawnParams.SPAWN_ARMOR_POINTS = 0f;
		}
		else
		{
			SpawnParams.SPAWN_ARMOR_DFLT = 80f;
			SpawnParams.SPAWN_ARMOR = 80f;
			SpawnParams.SPAWN_ARMOR_POINTS = 100f;
		}
		if (GameManager.Level.LevelNum == 60)
		{
			SpawnParams.SPAWN_ARMOR_DFLT = 40f;
			SpawnParams.SPAWN_ARMOR = 40f;
			SpawnParams.SPAWN_ARMOR_POINTS = 0f;
		}
		else if (GameManager.Level.LevelNum != 59)
		{
			SpawnParams.SPAWN_ARMOR_DFLT = 80f;
			SpawnParams.SPAWN_ARMOR = 80f;
			SpawnParams.SPAWN_ARMOR_POINTS = 100f;
		}
		// Level mode creates the paddle only here, after the level's items, and ShowEndLevelMenu
		// destroys it again.
		if (GameManager.SteerMode == GameManager.Steer.PADDLE)
		{
			this.CreatePaddle();
		}
	}

	/// <summary>
	/// Order matters: dismiss the end menu, reset (which instantiates a new intro), dismiss that
	/// intro at once, then play with replay true so tips are skipped and the intro is not dismissed
	/// twice.
	/// </summary>
	public void ReplayLevel()
	{
		this.levelEndManager.MoveAwayAndDestroy();
		this.ResetGame();
		this.levelIntroManager.MoveAwayAndDestroy();
		this.levelReplayed = true;
		this.PlayLevel(true);
	}

	/// <summary>
	/// If the rating prompt is due it shows instead, and Rate or Later call back here. Levels 20
	/// and 40 leave for campaign selection focused on forest and volcano. Level 60 loads the main
	/// menu. Any other level loads the next level into the static Level and shows its intro without
	/// reloading the scene.
	/// </summary>
	public void PlayNextLevel()
	{
		if (PersistentManager.ShowRateMenu())
		{
			this.levelEndManager.MoveAwayAndDestroy();
			this.ShowRatingMenu();
			return;
		}
		this.levelReplayed = false;
		if (GameManager.Level.LevelNum == 20)
		{
			CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.FOREST;
			Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
		}
		else if (GameManager.Level.LevelNum == 40)
		{
			CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
			Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
		}
		else if (GameManager.Level.LevelNum == 60)
		{
			CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
			Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
		}
		else
		{
			GameManager.Level = LevelDictionary.GetNextLevel(GameManager.Level.LevelNum, GameManager.Episode);
			GameManager.Level.Episode = GameManager.Episode;
			if (GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS)
			{
				// A count of -1 from GetAllItemsCount keeps the level's own ValuesToCollect.
				int allItemsCount = GameUtils.GetAllItemsCount(GameManager.Level.AllItemsType);
				if (allItemsCount != -1)
				{
					GameManager.Level.ValuesToCollect = allItemsCount;
				}
			}
			if (this.levelEndManager != null)
			{
				this.levelEndManager.MoveAwayAndDestroy();
			}
			this.ResetGame();
			this.EnablePauseButton(false);
			this.levelIntroManager.Show();
		}
	}

	/// <summary>
	/// Only endless mode stores anything, under keys for each episode. The score includes
	/// PointsToAppend not yet added to Points, and the gravity level is read from the HUD rather
	/// than this class.
	/// </summary>
	public void SavePointsAndGravity()
	{
		int points = this.hudManager.Points + this.hudManager.PointsToAppend;
		int gravityLevel = this.hudManager.GravityLevel;
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
			{
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM, gravityLevel, true);
			}
			if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
			{
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM, gravityLevel, true);
			}
			if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
			{
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM, gravityLevel, true);
			}
		}
	}

	/// <summary>
	/// The episode comes from the scene name's prefix. For example, a scene named village_2 gives
	/// VILLAGE. A name matching none of the prefixes leaves the previous static value.
	/// </summary>
	private static void SetupEpisode()
	{
		string loadedLevelName = Application.loadedLevelName;
		if (loadedLevelName.StartsWith("village"))
		{
			GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
		}
		else if (loadedLevelName.StartsWith("forrest"))
		{
			GameManager.Episode = GameUtils.EpisodeType.FOREST;
		}
		else if (loadedLevelName.StartsWith("volcano"))
		{
			GameManager.Episode = GameUtils.EpisodeType.VOLCANO;
		}
		Debug.Log("SELECTED EPISODE -> " + loadedLevelName);
	}

	public static bool isVillage()
	{
		return GameManager.Episode == GameUtils.EpisodeType.VILLAGE;
	}

	public static bool isForrest()
	{
		return GameManager.Episode == GameUtils.EpisodeType.FOREST;
	}

	public static bool isVolcano()
	{
		return GameManager.Episode == GameUtils.EpisodeType.VOLCANO;
	}

	/// <summary>
	/// Marks the game as rated and slides the menu out. Endless mode respawns and awards 1000
	/// points through PointsToAppend with a combo text, while level mode continues through
	/// PlayNextLevel. Both end with linkTo gamescore.
	/// </summary>
	public void Rate()
	{
		PersistentManager.SetRated();
		this.RatingMenuGoOut();
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			base.StartCoroutine(this.SpawnNinja(0.5f));
			GameObject comboText = UnityEngine.Object.Instantiate(this.comboTextPrefab, new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0f), Quaternion.identity) as GameObject;
			comboText.GetComponent<ComboTextController>().Points = 1000;
			comboText.GetComponent<ComboTextController>().ComboText = "^5!! MEGA BONUS !!";
			this.hudManager.PointsToAppend += 1000;
		}
		else
		{
			this.PlayNextLevel();
		}
		Adunion4Unity.Instance.linkTo("gamescore");
	}

	/// <summary>
	/// Endless mode respawns and slides the menu out. Level mode goes straight to PlayNextLevel.
	/// </summary>
	public void Later()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			base.StartCoroutine(this.SpawnNinja(0.5f));
			this.RatingMenuGoOut();
		}
		else
		{
			this.PlayNextLevel();
		}
	}

	private void RatingMenuGoOut()
	{
		iTween.MoveTo(this.ratingMenu, iTween.Hash(
			"x",
			GScreen.width * 2f,
			"ignoretimescale",
			true,
			"time",
			0.5f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"RatingMenuOut"));
	}

	/// <summary>
	/// Called once the rating slide-out ends. It restores the pause button and deactivates the
	/// menu.
	/// </summary>
	public void RatingMenuOut()
	{
		this.EnablePauseButton(true);
		this.ratingMenu.SetActiveRecursively(false);
	}

	/// <summary>
	/// levelEndMenuShown makes this run once per reset. The ninja is destroyed and every listener
	/// receives NinjaImpaled directly, so lives are unchanged. A failure removes the next button
	/// and a success plays the combo sound. The paddle is destroyed in paddle mode, and successes
	/// past level 2 request an interstitial 0.2 s later.
	/// </summary>
	public void ShowEndLevelMenu(bool success)
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			return;
		}
		if (this.levelEndMenuShown)
		{
			return;
		}
		this.levelEndMenuShown = true;
		this.hudManager.GameOver = true;
		this.ninjaManager.DestroyNinja();
		foreach (INinjaListener listener in this.ninjaListeners)
		{
			listener.NinjaImpaled();
		}
		this.EnablePauseButton(false);
		GameObject endMenu = UnityEngine.Object.Instantiate(this.levelEndMenuPrefab) as GameObject;
		this.levelEndManager = endMenu.GetComponent<LevelMenuManager>();
		this.levelEndManager.LevelMenuType = LevelMenuManager.LevelMenu.OUTRO;
		this.levelEndManager.Success = success;
		if (!success)
		{
			this.levelEndManager.RemoveNextButton();
		}
		else
		{
			MusicManager.GetInstance().PlayIngameSound(this.ingameMusic.GetClip(IngameMusicStore.IngameSoundType.COMBO), 1f);
		}
		this.levelEndManager.Show();
		if (GameManager.SteerMode == GameManager.Steer.PADDLE)
		{
			this.DestroyPaddle();
		}
		if (success && GameManager.Level.LevelNum > 2)
		{
			base.StartCoroutine(this.LoadIntersitalDelayed());
		}
	}

	private IEnumerator LoadIntersitalDelayed()
	{
		yield return new WaitForSeconds(0.2f);
		ChartboostManager.ShowInterstial("gamegift");
	}

	/// <summary>
	/// SHURIKENS survive levels succeed when time runs out with both points and JumpNumber above
	/// zero; for example, 0 points fails. All other levels fail when time is up.
	/// </summary>
	public void TimeIsUp()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			return;
		}
		Debug.Log("!!!! TimeIsUp !!!!!");
		if (GameManager.Level.SurviveType == LevelDef.Survive.SHURIKENS)
		{
			if (this.hudManager.Points == 0 || GameManager.Level.JumpNumber == 0)
			{
				this.ShowEndLevelMenu(false);
			}
			else
			{
				this.ShowEndLevelMenu(true);
			}
		}
		else
		{
			this.ShowEndLevelMenu(false);
		}
	}

	/// <summary>
	/// Only values of the level's own collect type count. For example, with a target of 10 and 8
	/// already collected, adding 3 gives 11 ≥ 10, which ends the level as a success.
	/// </summary>
	public void ValuesCollected(int values, LevelDef.Collect collectType)
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			return;
		}
		if (collectType == GameManager.Level.CollectType)
		{
			GameManager.Level.ValuesCollected += values;
			if (GameManager.Level.ValuesCollected >= GameManager.Level.ValuesToCollect)
			{
				this.ShowEndLevelMenu(true);
			}
		}
	}

	/// <summary>
	/// In FANS survive levels each activation adds one to ValuesCollected, and the level succeeds
	/// once the count reaches FanActivationsNum.
	/// </summary>
	public void FanCollected()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			return;
		}
		if (GameManager.Level.SurviveType == LevelDef.Survive.FANS)
		{
			GameManager.Level.ValuesCollected++;
			if (GameManager.Level.ValuesCollected >= GameManager.Level.FanActivationsNum)
			{
				Debug.Log("!!! GAME OVER !!! - ALL VALUES COLLECTED : " + GameManager.Level.ValuesCollected + "/" + GameManager.Level.ValuesToCollect);
				this.ShowEndLevelMenu(true);
			}
		}
	}

	/// <summary>
	/// Endless mode always has spikes. Level mode has them only when the level's HasSpikes is set.
	/// </summary>
	public static bool SpikesEnabled()
	{
		return GameManager.GameType == GameManager.Type.TYPE_ENDLESS || (GameManager.GameType == GameManager.Type.TYPE_LEVEL && GameManager.Level.HasSpikes);
	}

	public HudManager GetHudManager()
	{
		return this.hudManager;
	}

	/// <summary>
	/// Runs only for a non-default locale. It fills the pause and rating texts, with smaller scales
	/// on non-HD screens.
	/// </summary>
	private void LocalizeScene()
	{
		if (!LocaleManager.NON_DEFAULT)
		{
			return;
		}
		bool isHD = PortingHelper.isHD();
		LocaleManager.SetTextForChild("pause_menu", "pause_text", "game_paused", true, (!isHD) ? 0.7f : 1f);
		GameObject ratingMenu = GameObject.Find("rating_menu");
		LocaleManager.SetTextForChild(ratingMenu, "rate_us_text", "rate_us_text", true, (!isHD) ? 0.7f : 0.8f);
		LocaleManager.SetTextForChild(ratingMenu, "get_bonus_txt", "get_bonus_txt", true, (!isHD) ? 0.4f : 0.6f);
		LocaleManager.SetTextForChild(ratingMenu, "rate_txt", "rate_txt", true, (!isHD) ? 0.5f : 0.7f);
		LocaleManager.SetTextForChild(ratingMenu, "later_txt", "later_txt", true, (!isHD) ? 0.5f : 0.7f);
	}
}
