/*
 * Boots the game twice in one test and checks what must survive the second launch. The first boot
 * must open the main menu in English, number every episode's levels and count one launch. The
 * second boot, after the endless flags are cleared, must count two launches and set the flags
 * again from the saved locks.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLoadsTheDataCountsTheLaunchAndOpensTheMainMenu()
	{
		Scenes.Reset();
		Scenes.Boot();

		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal("en", LocaleManager.LOCALE);
		GameUtils.EpisodeType[] episodes = { GameUtils.EpisodeType.VILLAGE, GameUtils.EpisodeType.FOREST, GameUtils.EpisodeType.VOLCANO };
		for (int e = 0; e < 3; e++)
			for (int n = 1; n <= 20; n++)
				Assert.Equal(e * 20 + n, LevelDictionary.GetLevel(n, episodes[e]).LevelNum);
		Assert.Equal(1, PlayerPrefs.GetInt("game_count", 0));
		Assert.Equal(1, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM));
		Assert.Equal(0, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM));

		// The next launch starts a new process: the saved locks are read back into the flags.
		PersistentManager.ENDLESS_VILLAGE_UNLOCKED = false;
		// The forest lock is saved before its flag is cleared, so only the saved value can set
		// that flag true again.
		PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);
		PersistentManager.ENDLESS_FORREST_UNLOCKED = false;
		Engine.Reset();
		Scenes.Boot();

		Assert.Equal(2, PlayerPrefs.GetInt("game_count", 0));
		Assert.True(PersistentManager.ENDLESS_VILLAGE_UNLOCKED);
		Assert.True(PersistentManager.ENDLESS_FORREST_UNLOCKED);

		// The boot scene loaded again keeps the one music manager it made first.
		MusicManager music = MusicManager.GetInstance();
		Application.sceneLoader = name => Program.BuildBootScene();
		Application.LoadLevel("boot");
		Engine.Step(Scenes.Frame);
		Assert.Same(music, MusicManager.GetInstance());
	}
}
