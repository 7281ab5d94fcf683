/*
 * Drives the game scenes frame by frame through the GameScene, Scenes and Engine helpers and
 * checks gameplay by reading back HUD values, physics settings, scene objects and what
 * PersistentManager saved. Every test starts a mode itself, either endless or a campaign level,
 * then acts by holding the ninja at a point, tapping, spawning prefabs or stepping time, and
 * asserts after each stage. Static state such as Physics.gravity, GameContstants.FORCE_VALUE_,
 * Time.timeScale and saved bests carries over from step to step, so later assertions in a test
 * depend on the earlier steps. DieOnTheSpikes, Collect and Bounce bundle the sequences that
 * repeat.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Starts endless mode with the given steering, TOUCH by default, and returns the ninja once
	/// GameScene reports it present.
	/// </summary>
	static GameObject StartEndless(GameManager.Steer steer = GameManager.Steer.TOUCH)
	{
		GameScene.StartEndless(steer);
		return GameScene.WaitForNinja();
	}

	/// <summary>Holds the ninja on the spikes until he is impaled, then lets him fall off the screen.</summary>
	static void DieOnTheSpikes()
	{
		GameObject ninja = GameScene.Ninja;
		Vector3 spikes = GameObject.Find("village_spikes").transform.position;
		// Re-holding the ninja 80 above the spikes on every step keeps him pressed onto them;
		// losing his collider marks the impaling, and the first assertion fails if that takes over
		// 3 seconds, the second if he is not destroyed within 5 more.
		Assert.True(Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, spikes.y + 80f, 130f)); return ninja.collider == null; }, 3f));
		Assert.True(Scenes.StepUntil(() => ninja == null, 5f));
	}

	/// <summary>
	/// Reads the tk2dTextMesh text of the scene object with the given name.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

	[Fact]
	public void EndlessGameJumpsCollectsLosesLivesAndReplays()
	{
		GameObject ninja = StartEndless();
		Assert.Equal(3, GameScene.Hud.Lifes);
		// Kept to show later that jumping leaves the ninja's size unchanged.
		float scale = ninja.transform.localScale.x;

		GameScene.Hold(ninja, GameScene.Spot);
		// Captured before the first tap so the change one jump makes to these static values can be
		// measured.
		float gravity = Physics.gravity.y, force = GameContstants.FORCE_VALUE_;
		// A tap 20 units right of the ninja sends him up fast and to the left, away from the
		// tapped side.
		Scenes.Tap(GameScene.Spot + new Vector3(20f, 0f, 0f));
		Assert.True(ninja.rigidbody.velocity.y > 500f);
		Assert.True(ninja.rigidbody.velocity.x < 0f);
		// One jump lowers gravity.y by GRAVITY_INCREMENT_VALUE and raises FORCE_VALUE_ by
		// FORCE_INCREMENT_VALUE, so both keep growing as jumps add up.
		Assert.Equal(gravity - GameContstants.GRAVITY_INCREMENT_VALUE, Physics.gravity.y);
		Assert.Equal(force + GameContstants.FORCE_INCREMENT_VALUE, GameContstants.FORCE_VALUE_);
		for (int tap = 0; tap < 3; tap++)
		{
			GameScene.Hold(ninja, GameScene.Spot);
			Scenes.Tap(GameScene.Spot);
		}
		GameScene.Stay(0.5f);
		Assert.Equal(scale, ninja.transform.localScale.x);

		GameObject coin = null;
		// Holds the ninja while waiting up to 10 seconds for an object tagged "attractive", which
		// is then read as a coin.
		Assert.True(Scenes.StepUntil(() => { GameScene.Hold(ninja, GameScene.Spot); coin = GameObject.FindWithTag("attractive"); return coin != null; }, 10f));
		int points = coin.GetComponent<CoinController>().CoinPoints, before = GameScene.Points;
		// Stopping its tween and placing it on the ninja's spot makes the pickup certain within
		// 0.1 seconds.
		iTween.Stop(coin);
		coin.transform.position = GameScene.Spot;
		GameScene.Stay(0.1f);
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// see.
		Assert.True(coin == null);
		Assert.Equal(before + points, GameScene.Points);

		// Each death costs one life, 3 to 2 here and to 0 after the third; WaitForNinja between
		// deaths waits for the respawn.
		DieOnTheSpikes();
		Assert.Equal(2, GameScene.Hud.Lifes);
		GameScene.WaitForNinja();
		DieOnTheSpikes();
		GameScene.WaitForNinja();
		DieOnTheSpikes();
		Assert.Equal(0, GameScene.Hud.Lifes);

		// Four seconds after the last death the game-over screen shows the score, and both score
		// and gravity level are saved as endless village bests.
		Scenes.Step(4f);
		int score = GameScene.Hud.Points;
		Assert.True(score > 0);
		Assert.EndsWith(" " + score, Text("score_value"));
		Assert.Equal(score, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM));
		Assert.Equal(GameScene.Hud.GravityLevel, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM));

		// Replay starts a fresh run with 3 lives and 0 points.
		Scenes.TapAt(GameObject.Find("btn_Replay").transform.position);
		Assert.NotNull(GameScene.WaitForNinja());
		Assert.Equal(3, GameScene.Hud.Lifes);
		Assert.Equal(0, GameScene.Hud.Points);
	}

	[Fact]
	public void VillageScoreUnlocksTheForestAndEveryFourthDeathAsksForARating()
	{
		StartEndless();
		// 4999 points plus 1 pending make 5000 on the next frame, which unlocks the forest; the
		// flag is cleared first so only this frame can set it.
		GameScene.Hud.Points = 4999;
		GameScene.Hud.PointsToAppend = 1;
		PersistentManager.ENDLESS_FORREST_UNLOCKED = false;
		Engine.Step(Scenes.Frame);
		Assert.True(PersistentManager.ENDLESS_FORREST_UNLOCKED);
		Assert.Equal(1, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM));
		Assert.True(GameObject.Find("new_episode_unlocked").active);

		// Ten lives keep four deaths from ending the game.
		GameScene.Hud.Lifes = 10;
		// Deaths one to three show no rating menu; the fourth shows it after 0.6 seconds.
		for (int death = 1; death <= 3; death++)
		{
			DieOnTheSpikes();
			Assert.Null(GameObject.Find("rating_menu"));
			GameScene.WaitForNinja();
		}
		DieOnTheSpikes();
		Scenes.Step(0.6f);
		Assert.NotNull(GameObject.Find("rating_menu"));
		// Pending PointsToAppend is counted because the 1000 the Rate button grants may still be
		// pending when checked.
		int points = GameScene.Hud.Points + GameScene.Hud.PointsToAppend;
		string log = Scenes.Logged(() => Scenes.TapAt(GameObject.Find("btn_Rate").transform.position));
		Assert.Contains("link gamescore", log);
		Assert.Equal(points + 1000, GameScene.Hud.Points + GameScene.Hud.PointsToAppend);
		Assert.NotNull(GameScene.WaitForNinja());
	}

	/// <summary>
	/// Spawns the prefab on the ninja count times, stepping two frames after each so it is picked
	/// up; stops early once the ninja is gone, as he is when a level is won.
	/// </summary>
	static void Collect(GameObject prefab, int count)
	{
		GameObject ninja = GameScene.Ninja;
		for (int i = 0; i < count && ninja != null; i++)
		{
			Object.Instantiate(prefab, ninja.transform.position, Quaternion.identity);
			Engine.Step(Scenes.Frame);
			Engine.Step(Scenes.Frame);
		}
	}

	[Fact]
	public void CampaignLevelShowsItsGoalsIsWonByCollectingAndSavesStars()
	{
		// Village level 1 intro: collect 10, with bronze coins, an as-soon-as-possible time task
		// and no spikes.
		GameObject intro = GameScene.StartLevel(1, GameUtils.EpisodeType.VILLAGE);
		Assert.Equal("10", GameUtils.FindChild(intro, "collect_item_value").GetComponent<tk2dTextMesh>().text);
		Assert.Null(GameUtils.FindChild(intro, "coin_silver"));
		Assert.NotNull(GameUtils.FindChild(intro, "coin_bronze"));
		Assert.NotNull(GameUtils.FindChild(intro, "time_task_asap"));
		Assert.Null(GameUtils.FindChild(intro, "spikes_on"));

		Scenes.TapAt(GameObject.Find("btn_play").transform.position);
		GameScene.HeldNinja();
		Assert.Equal(TipMenuController.Tip.TOUCH, GameObject.Find("tip_menu(Clone)").GetComponent<TipMenuController>().TipType);
		GameScene.Stay(1.3f);
		// After 1.3 seconds of play the counter shows one whole second.
		Assert.Equal("00:01", Text("counter_text"));

		// Ten bronze coins win the level; four seconds later it is saved with 3 stars and the lock
		// count reaches 2, opening level 2.
		Collect(GameScene.Spawner.coinBronzePrefab, 10);
		Assert.Null(GameScene.Ninja);
		Scenes.Step(4f);
		LevelResults saved = PersistentManager.GetLevelResults(GameUtils.EpisodeType.VILLAGE, 1);
		Assert.Equal(3, saved.Stars);
		Assert.Equal(2, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));
		GameObject end = GameObject.Find("level_end(Clone)");
		Assert.Equal(saved.Score.ToString(), GameUtils.FindChild(end, "score_value").GetComponent<tk2dTextMesh>().text);

		// Next level loads level 2, whose intro shows 50 points.
		Scenes.TapAt(GameUtils.FindChild(end, "btn_next_level_play").transform.position);
		Scenes.Step(1f);
		Assert.Equal(2, GameManager.Level.LevelNum);
		Assert.Equal("50", GameUtils.FindChild(GameObject.Find("level_intro(Clone)"), "points_value").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void CampaignLevelIsLostWhenTimeRunsOutAndCanBeReplayed()
	{
		// Level 3 starts with the extra 3f argument; the test expects it to end within 5 seconds
		// with no success mark, no next button and the lock count still 1.
		GameScene.StartLevel(3, GameUtils.EpisodeType.VILLAGE, 3f);
		Scenes.TapAt(GameObject.Find("btn_play").transform.position);
		GameObject ninja = GameScene.HeldNinja();
		Assert.True(GameScene.StayUntil(() => GameObject.Find("level_end(Clone)") != null, 5f));
		Scenes.Step(1f);
		GameObject end = GameObject.Find("level_end(Clone)");
		Assert.Null(GameUtils.FindChild(end, "btn_next_level_play"));
		Assert.Null(GameUtils.FindChild(end, "success"));
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));

		// Replay reloads level 3 and clears the end screen.
		Scenes.TapAt(GameUtils.FindChild(end, "btn_level_replay").transform.position);
		Assert.NotNull(GameScene.WaitForNinja());
		Assert.Equal(3, GameManager.Level.LevelNum);
		Assert.Null(GameObject.Find("level_end(Clone)"));
	}

	[Fact]
	public void WinningLevelTwentyOpensTheForestInCampaignSelection()
	{
		GameScene.StartLevel(20, GameUtils.EpisodeType.VILLAGE);
		// Goal set to 10 so that one diamond completes level 20, which sets the forest lock count
		// to 1.
		GameManager.Level.ValuesToCollect = 10;
		Scenes.TapAt(GameObject.Find("btn_play").transform.position);
		GameScene.HeldNinja();
		Collect(GameScene.Spawner.diamondPrefab, 1);
		Scenes.Step(4f);
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));

		// After the last village level, next leads to campaign selection focused on the forest.
		Scenes.TapAt(GameObject.Find("btn_next_level_play").transform.position);
		Assert.Equal("campaign_selection", Application.loadedLevelName);
		Assert.Equal(GameUtils.EpisodeType.FOREST, CampaignSelectionManager.episodeOnFocus);
	}

	[Fact]
	public void PauseStopsTimeAndGoToMenuSavesTheBest()
	{
		StartEndless();
		// Pausing logs an interstitial request and freezes time by zeroing both timeScale and
		// fixedDeltaTime.
		string log = Scenes.Logged(() => Scenes.TapAt(GameObject.Find("pause").transform.position));
		Assert.Contains("interstitial gamepause", log);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Time.fixedDeltaTime);
		Scenes.Step(0.6f);
		GameObject menu = GameObject.Find("pause_menu");
		// After 0.6 seconds the menu sits at screen centre, compared to one decimal place.
		Assert.Equal(GScreen.width / 2f, menu.transform.position.x, 1);

		// Resume restores timeScale 1 and the default fixed step and removes the menu.
		Scenes.TapAt(GameObject.Find("btn_ResumeGame").transform.position);
		Scenes.Step(0.6f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameContstants.DEFAULT_FIXED_TIMESTAMP, Time.fixedDeltaTime);
		Assert.Null(GameObject.Find("pause_menu"));

		GameScene.Hud.Points = 321;
		Scenes.TapAt(GameObject.Find("pause").transform.position);
		Scenes.Step(0.6f);
		// Going to the menu from endless loads main_menu with time running and saves 321 as the
		// best score.
		Scenes.TapAt(GameObject.Find("btn_GoToMenu").transform.position);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(321f, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM));

		// From a forest level, GoToMenu opens campaign selection and sets focus back to the forest
		// even though it was set to village.
		GameScene.StartLevel(5, GameUtils.EpisodeType.FOREST);
		CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
		GameScene.Manager.GoToMenu();
		Engine.Step(Scenes.Frame);
		Assert.Equal("campaign_selection", Application.loadedLevelName);
		Assert.Equal(GameUtils.EpisodeType.FOREST, CampaignSelectionManager.episodeOnFocus);
	}

	/// <summary>
	/// Drops the ninja onto the paddle at the given horizontal offset from its centre: one frame
	/// held at 400 high, then 45 above the paddle for 0.05 seconds, and returns his velocity after
	/// the bounce.
	/// </summary>
	static Vector3 Bounce(GameObject ninja, GameObject paddle, float offset)
	{
		GameScene.Hold(ninja, new Vector3(paddle.transform.position.x + offset, 400f, 130f));
		Engine.Step(Scenes.Frame);
		GameScene.Hold(ninja, new Vector3(paddle.transform.position.x + offset, paddle.transform.position.y + 45f, 130f));
		Scenes.Step(0.05f);
		return ninja.rigidbody.velocity;
	}

	[Fact]
	public void PaddleFollowsTheTiltAndBouncesTheNinjaByTheOffset()
	{
		GameObject ninja = StartEndless(GameManager.Steer.PADDLE);
		GameObject paddle = GameObject.Find("paddle(Clone)");
		Input.acceleration = new Vector3(-0.5f, 0f, 0f);
		// The condition always returns false, so this only runs 0.2 seconds while the ninja is
		// held high out of the paddle's way.
		Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, 600f, 130f)); return false; }, 0.2f);
		Assert.True(paddle.transform.position.x < GScreen.width / 2f);
		Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, 600f, 130f)); return false; }, 3f);
		// Three seconds of left tilt stop the paddle at x 60 or more.
		Assert.True(paddle.transform.position.x >= 60f);
		Input.acceleration = Vector3.zero;
		// Zeroing sideways gravity leaves the bounce alone to decide horizontal velocity.
		Physics.gravity = new Vector3(0f, Physics.gravity.y, 0f);

		Vector3 right = Bounce(ninja, paddle, 40f);
		Assert.True(right.y > 0f && right.x > 0f);
		// Drunkenness reverses the bounce: the same offset of 40 now sends him left.
		ninja.GetComponent<NinjaManager>().NinjaDrunk();
		Vector3 drunk = Bounce(ninja, paddle, 40f);
		Assert.True(drunk.y > 0f && drunk.x < 0f);

		GameScene.StartLevel(2, GameUtils.EpisodeType.VILLAGE);
		Scenes.TapAt(GameObject.Find("btn_play").transform.position);
		ninja = GameScene.HeldNinja();
		// In campaign level 2 a single bounce counts as one jump.
		ninja.GetComponent<NinjaManager>().noMaterial = false;
		Bounce(ninja, GameObject.Find("paddle(Clone)"), 0f);
		Assert.Equal(1, GameManager.Level.JumpNumber);
	}
}
