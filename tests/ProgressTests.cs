/*
 * Checks the saved-progress rules of PersistentManager and the start force and gravity values from
 * GameContstants and GravityAndForceHelper. The PersistentManager tests start from Scenes.Reset,
 * so each reads and writes a PlayerPrefs file of its own. The tall-screen test changes static
 * fields every test shares and restores them in its finally block.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void SavedLevelResultsMergeToTheBestOfEachValue()
	{
		Scenes.Reset();
		// Merging keeps the best of each field: the higher stars (2) and score (150), and the
		// lower seconds (60) and jumps (10).
		PersistentManager.SaveLevelResutls(GameUtils.EpisodeType.FOREST, 25, new LevelResults { Stars = 2, Score = 100, Seconds = 60, Jumps = 20 });
		PersistentManager.SaveLevelResutls(GameUtils.EpisodeType.FOREST, 25, new LevelResults { Stars = 1, Score = 150, Seconds = 70, Jumps = 10 });

		// Results saved under 25 are read back under 5 in the same episode. Level 6 has nothing
		// saved, so its read returns null.
		LevelResults saved = PersistentManager.GetLevelResults(GameUtils.EpisodeType.FOREST, 5);
		Assert.Equal(new float[] { 2, 150, 60, 10 }, new float[] { saved.Stars, saved.Score, saved.Seconds, saved.Jumps });
		Assert.Null(PersistentManager.GetLevelResults(GameUtils.EpisodeType.FOREST, 6));
	}

	[Fact]
	public void UnlockNextLevelOpensTheNextLevelAndAfterTwentyTheNextEpisode()
	{
		Scenes.Reset();
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));
		// Unlocking after level 3 raises VILLAGE to 4, and the later call for level 2 does not
		// lower it.
		PersistentManager.UnlockNextLevel(GameUtils.EpisodeType.VILLAGE, 3);
		PersistentManager.UnlockNextLevel(GameUtils.EpisodeType.VILLAGE, 2);
		Assert.Equal(4, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));

		Assert.Equal(0, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));
		// The level numbers passed here continue across episodes: finishing 20 opens the first
		// FOREST level, and finishing 40 opens the first VOLCANO level.
		PersistentManager.UnlockNextLevel(GameUtils.EpisodeType.VILLAGE, 20);
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));
		PersistentManager.UnlockNextLevel(GameUtils.EpisodeType.FOREST, 40);
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VOLCANO));
	}

	[Fact]
	public void RateMenuComesEveryFourthTimeAndNeverOnceRated()
	{
		Scenes.Reset();
		string shown = string.Empty;
		// Eight calls give ---x---x, so the rate menu appears on every fourth call.
		for (int i = 0; i < 8; i++) shown += PersistentManager.ShowRateMenu() ? "x" : "-";
		Assert.Equal("---x---x", shown);

		PersistentManager.SetRated();
		for (int i = 0; i < 8; i++) Assert.False(PersistentManager.ShowRateMenu());
	}

	[Fact]
	public void SavingABestValueKeepsOnlyAHigherOne()
	{
		Scenes.Reset();
		// With the flag true, a lower value is ignored. With it false, the value is written
		// regardless.
		PersistentManager.SaveFloatValue("score", 50f, true);
		PersistentManager.SaveFloatValue("score", 40f, true);
		Assert.Equal(50f, PersistentManager.GetBestValue("score"));
		PersistentManager.SaveFloatValue("score", 40f, false);
		Assert.Equal(40f, PersistentManager.GetBestValue("score"));
	}

	[Fact]
	public void TallScreensRaiseTheStartForceAndGravityOnlyAbove1200()
	{
		// Every value the setup can change is saved first, since these static fields are shared
		// with other tests.
		float height = GScreen.height, force = GameContstants.FORCE_VALUE_ON_START_VILLAGE, gravity = GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
		float forest = GameContstants.FORCE_VALUE_ON_START_FOREST, forestGravity = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
		float volcano = GameContstants.FORCE_VALUE_ON_START_VOLCANO, volcanoGravity = GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;
		float increment = GameContstants.FORCE_INCREMENT_VALUE;
		try
		{
			// A height of 1200 is not above the limit, so nothing changes.
			GScreen.height = 1200f;
			GameContstants.SetUpGravityAndForce();
			Assert.Equal(force, GameContstants.FORCE_VALUE_ON_START_VILLAGE);
			// At 1280 the start force gains 50000, the gravity falls by 100 and the increment
			// gains 50.
			GScreen.height = 1280f;
			GameContstants.SetUpGravityAndForce();
			Assert.Equal(force + 50000f, GameContstants.FORCE_VALUE_ON_START_VILLAGE);
			Assert.Equal(gravity - 100f, GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE);
			Assert.Equal(increment + 50f, GameContstants.FORCE_INCREMENT_VALUE);
		}
		finally
		{
			// Values are restored even when an assertion fails, so later tests see the originals.
			GScreen.height = height;
			GameContstants.FORCE_VALUE_ON_START_VILLAGE = force;
			GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE = gravity;
			GameContstants.FORCE_VALUE_ON_START_FOREST = forest;
			GameContstants.INITIAL_GRAVITY_VALUE_FOREST = forestGravity;
			GameContstants.FORCE_VALUE_ON_START_VOLCANO = volcano;
			GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO = volcanoGravity;
			GameContstants.FORCE_INCREMENT_VALUE = increment;
		}
	}

	[Fact]
	public void StartForceAndGravityGrowWithTheEpisodeAndGravityLevel()
	{
		// Gravity level n adds n-1 force steps, each worth the increment times the threshold.
		// Level 1 adds none, and level 3 in FOREST adds two.
		Assert.Equal(GameContstants.FORCE_VALUE_ON_START_VILLAGE, GravityAndForceHelper.GetInitialForce(1, GameUtils.EpisodeType.VILLAGE));
		Assert.Equal(GameContstants.FORCE_VALUE_ON_START_FOREST + 2 * GameContstants.FORCE_INCREMENT_VALUE * GameContstants.GRAVITY_NEXT_TRESHOLD,
			GravityAndForceHelper.GetInitialForce(3, GameUtils.EpisodeType.FOREST));
		// At level 1, gravity starts 1 below the episode's value, then falls by one threshold for
		// each level above. Level 3 in VOLCANO is therefore two thresholds plus 1 below.
		Assert.Equal(GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE - 1f, GravityAndForceHelper.GetInitialGravity(1, GameUtils.EpisodeType.VILLAGE));
		Assert.Equal(GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO - 2 * GameContstants.GRAVITY_NEXT_TRESHOLD - 1f,
			GravityAndForceHelper.GetInitialGravity(3, GameUtils.EpisodeType.VOLCANO));
	}
}
