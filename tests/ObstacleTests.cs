/*
 * Plays obstacles in a running game scene, either endless or a campaign level, and checks their
 * timing, their effect on the ninja, their scoring and the level goals they serve. GameScene
 * starts the game, holds the ninja in place and advances time, while obstacles come from the
 * spawner's prefabs and move only as frames are stepped. Destroyed objects are checked with
 * Unity's overloaded ==, because a destroyed object compares equal to null even though the
 * variable still holds its reference.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	/// <summary>
	/// Starts the level, taps its play button and returns the ninja the scene holds.
	/// </summary>
	static GameObject PlayLevel(int levelNum, GameUtils.EpisodeType episode)
	{
		GameScene.StartLevel(levelNum, episode);
		Scenes.TapAt(GameObject.Find("btn_play").transform.position);
		return GameScene.HeldNinja();
	}

	[Fact]
	public void FanOpensATunnelThatPushesTheNinjaInsideItsBandAndCloses()
	{
		GameScene.StartEndless();
		GameObject ninja = GameScene.HeldNinja();
		GameScene.Touch(GameScene.Spawner.fanPrefab);
		GameObject tunnel = GameObject.Find("air_tunnel(Clone)");
		AirTunnelController controller = tunnel.GetComponent<AirTunnelController>();
		GameScene.Stay(0.5f);
		Assert.NotNull(GameObject.Find("air_trail(Clone)"));

		// This is the middle of the tunnel's band, where the ninja must feel the push.
		float band = (controller.UpperY + controller.LowerY) / 2f;
		// The condition never ends the loop, so it runs the full 0.1 seconds and re-places the
		// ninja every frame.
		Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, band, 130f)); return false; }, 0.1f);
		// Inside the band, sideways gravity reaches at least 1000 in either direction. After a
		// tenth of a second of Stay it is back to 0.
		Assert.True(Mathf.Abs(Physics.gravity.x) >= 1000f);
		GameScene.Stay(0.1f);
		Assert.Equal(0f, Physics.gravity.x);

		// Once the tunnel's lifetime plus a margin has passed, both the tunnel and its trail are
		// gone.
		GameScene.Stay(GameContstants.AIR_TUNNEL_TIME + 1.2f);
		Assert.True(tunnel == null);
		Assert.Null(GameObject.Find("air_trail(Clone)"));
	}

	[Fact]
	public void FansCountInASurviveFansLevel()
	{
		PlayLevel(1, GameUtils.EpisodeType.FOREST);
		Scenes.Tap(GameScene.Spot);
		// A fan counts only once its tunnel time has run out, and two fans complete level 1.
		for (int fan = 1; fan <= 2; fan++)
		{
			GameScene.Touch(GameScene.Spawner.fanPrefab);
			GameScene.Stay(GameContstants.AIR_TUNNEL_TIME + 0.2f);
			Assert.Equal(fan, GameManager.Level.ValuesCollected);
		}
		Scenes.Step(1f);
		GameObject end = GameObject.Find("level_end(Clone)");
		Assert.NotNull(GameUtils.FindChild(end, "success"));
		LevelResults saved = PersistentManager.GetLevelResults(GameUtils.EpisodeType.FOREST, 1);
		// A score of 0 and one jump are saved, and the end screen's texts repeat the saved seconds
		// and jumps.
		Assert.Equal(new object[] { 0f, 1, "00:" + saved.Seconds, "1" }, new object[] { saved.Score, saved.Jumps,
			GameUtils.FindChild(end, "time_value").GetComponent<tk2dTextMesh>().text, GameUtils.FindChild(end, "jumps_value").GetComponent<tk2dTextMesh>().text });
	}

	[Fact]
	public void ShurikenFliesInBehindItsMarkStandsLeavesAndKills()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		GameObject shuriken = (GameObject)Object.Instantiate(GameScene.Spawner.shurikenPrefab);
		GameObject mark = GameObject.Find("exclamation_mark(Clone)");
		Assert.NotNull(mark);
		// The warning mark is gone once the shuriken has entered, and the shuriken now stands
		// inside the screen.
		GameScene.Stay(GameContstants.SHIRIKEN_ENTER_TIME + 0.2f);
		Assert.True(mark == null);
		Vector3 standing = shuriken.transform.position;
		Assert.True(standing.x > 0f && standing.x < GScreen.width && standing.y > 0f && standing.y < GScreen.height);
		// It holds still for all but the last half second of its live time, then leaves and is
		// destroyed.
		GameScene.Stay(SpawnParams.SHURIKEN_LIVE_TIME - 0.5f);
		Assert.Equal(standing, shuriken.transform.position);
		GameScene.Stay(GameContstants.SHIRIKEN_LEAVE_TIME + 0.8f);
		Assert.True(shuriken == null);

		shuriken = (GameObject)Object.Instantiate(GameScene.Spawner.shurikenPrefab);
		GameScene.Stay(GameContstants.SHIRIKEN_ENTER_TIME + 0.2f);
		// One hit from a standing shuriken costs a life, leaving 2, and removes the ninja's
		// collider.
		GameScene.Hit(shuriken, 1);
		Assert.Equal(2, GameScene.Hud.Lifes);
		Assert.Null(GameScene.Ninja.collider);
	}

	[Fact]
	public void MovingGoldBarTakesThreeHitsForThreeHundredPointsAndCountsInAGoldBarLevel()
	{
		PlayLevel(5, GameUtils.EpisodeType.FOREST);
		GameObject bar = (GameObject)Object.Instantiate(GameScene.Spawner.goldBarPrefab);
		// The bar is fixed at height 205 and moves across until it is within 150 of the screen
		// centre, with up to 12 seconds allowed.
		bar.GetComponent<GoldBarController>().ObjectY = 205f;
		GameScene.Stay(0.1f);
		float start = bar.transform.position.x;
		Assert.True(GameScene.StayUntil(() => Mathf.Abs(bar.transform.position.x - GScreen.width / 2f) < 150f, 12f));
		int before = GameScene.Points;
		// Two hits leave the bar alive but pushed from its start. The third destroys it for 300
		// points, counts the level's one value and ends level 5 in success.
		GameScene.Hit(bar, 2);
		Assert.NotNull(bar);
		Assert.True(bar.transform.position.x != start);
		GameScene.Hit(bar, 1);
		Scenes.Step(0.5f);
		Assert.True(bar == null);
		Assert.Equal(before + 300, GameScene.Points);
		Assert.Equal(1, GameManager.Level.ValuesCollected);
		Assert.NotNull(GameUtils.FindChild(GameObject.Find("level_end(Clone)"), "success"));
	}

	[Fact]
	public void StaticGoldBarTakesThreeHitsForThreeHundredPoints()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		GameObject bar = (GameObject)Object.Instantiate(GameScene.StaticGoldBar, new Vector3(40f, 200f, 132f), Quaternion.identity);
		int before = GameScene.Points;
		// Three hits at once bring up the combo text, which must match exactly.
		GameScene.Hit(bar, 3);
		Assert.Equal("^5HO, HO, HO!", GameObject.Find("combo_text(Clone)").GetComponent<ComboTextController>().ComboText);
		GameScene.Stay(0.5f);
		Assert.True(bar == null);
		Assert.Equal(before + 300, GameScene.Points);
	}

	[Fact]
	public void BrickPlatformCrossesTheScreenClinksAndIsRemoved()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		// Sound is switched on so the clink is played and logged.
		PersistentManager.SaveSound(1);
		GameObject platform = (GameObject)Object.Instantiate(GameScene.Spawner.brickPlatform1Prefab);
		GameScene.Stay(3f);
		// After 3 seconds on screen, hitting a brick plays the lantern sound, and the platform
		// must be removed within 25 seconds.
		Assert.Contains("PlayOneShot lantern", Scenes.Logged(() => GameScene.Hit(GameUtils.FindChild(platform, "brick_1"), 1)));
		Assert.True(GameScene.StayUntil(() => platform == null, 25f));
	}
}
