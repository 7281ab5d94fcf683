/*
 * Checks level data: parsing level XML into Level objects, the numbering of the bundled levels.xml
 * across episodes, the star rules for each criterion, and loading texts from localization.xml.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void ParsesEachLevelWithItsSettings()
	{
		// Attributes left out default: level 1 has no HasSpikes and reads false, level 2 has no
		// CollectType and reads NONE.
		Dictionary<int, Level> levels = LevelParser.CreateLevelsFromXML(new TextAsset(
			"<levels><level Num=\"1\" GravityLevel=\"2\" SteerMode=\"TOUCH\" TimeLimit=\"60\" CollectType=\"COINS_GOLD\" ValuesToCollect=\"5\" Criteria=\"SECONDS\" S1=\"60.5\" S2=\"40\" S3=\"20\"/>"
			+ "<level Num=\"2\" GravityLevel=\"1\" SteerMode=\"PADDLE\" HasSpikes=\"true\" SurviveType=\"FANS\" FanActivationsNum=\"3\" CountJumps=\"true\" Criteria=\"JUMPS\" S1=\"30\" S2=\"20\" S3=\"10\"/></levels>"));

		Assert.Equal(2, levels.Count);
		Level first = levels[1], second = levels[2];
		// Object arrays compare element by element with their boxed types, so each expected value
		// must match the field type, such as 60f for a float.
		Assert.Equal(new object[] { 2, LevelDef.Steer.TOUCH, 60f, false, LevelDef.Collect.COINS_GOLD, 5, LevelDef.Criteria.SECONDS, 60.5f, 40f, 20f },
			new object[] { first.GravityLevel, first.SteerMode, first.TimeLimit, first.HasSpikes, first.CollectType, first.ValuesToCollect, first.CriteriaType, first.S1, first.S2, first.S3 });
		Assert.Equal(new object[] { LevelDef.Steer.PADDLE, true, LevelDef.Collect.NONE, LevelDef.Survive.FANS, 3, true, LevelDef.Criteria.JUMPS },
			new object[] { second.SteerMode, second.HasSpikes, second.CollectType, second.SurviveType, second.FanActivationsNum, second.CountJumps, second.CriteriaType });
	}
}

public class DataTests
{
	static TextAsset Data(string file)
	{
		// Reads a file from the data folder beside the test binaries and wraps its text in a
		// TextAsset.
		return new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", file)));
	}

	[Fact]
	public void LevelsXmlHoldsSixtyLevelsNumberedByEpisode()
	{
		LevelDictionary.LoadLevels(Data("levels.xml"));

		// Episodes hold 20 levels each: forest 5 is 25 and volcano 20 is 60, so village runs 1 to
		// 20, forest 21 to 40, volcano 41 to 60.
		Assert.Equal(25, LevelDictionary.GetLevel(5, GameUtils.EpisodeType.FOREST).LevelNum);
		Assert.Equal(26, LevelDictionary.GetNextLevel(25, GameUtils.EpisodeType.FOREST).LevelNum);
		Assert.Equal(1, LevelDictionary.GetLevel(1, GameUtils.EpisodeType.VILLAGE).LevelNum);
		Assert.Equal(60, LevelDictionary.GetLevel(20, GameUtils.EpisodeType.VOLCANO).LevelNum);
		Assert.Equal(LevelDef.Steer.PADDLE, LevelDictionary.GetLevel(2, GameUtils.EpisodeType.VILLAGE).SteerMode);
		Assert.Equal(LevelDef.Collect.LANTERNS, LevelDictionary.GetLevel(6, GameUtils.EpisodeType.VOLCANO).CollectType);
	}

	[Fact]
	public void StarsRateSecondsAndJumpsLowerIsBetterAndPointsHigherIsBetter()
	{
		Level level = new Level { S2 = 60f, S3 = 30f, CriteriaType = LevelDef.Criteria.SECONDS };
		// Seconds: 61 is above S2 of 60 for 1 star, 45 is within S2 for 2, and 30 equals S3 for 3,
		// so the bounds include equality.
		Assert.Equal(new[] { 1, 2, 3 }, new[] { level.CalculateStars(61f, 0f), level.CalculateStars(45f, 0f), level.CalculateStars(30f, 0f) });

		level.CriteriaType = LevelDef.Criteria.JUMPS;
		int[] stars = new int[3];
		int[] jumps = { 61, 31, 30 };
		for (int i = 0; i < 3; i++)
		{
			// For jumps the count comes from JumpNumber, not the arguments: 61, 31 and 30 give 1,
			// 2 and 3 stars.
			level.JumpNumber = jumps[i];
			stars[i] = level.CalculateStars(0f, 0f);
		}
		Assert.Equal(new[] { 1, 2, 3 }, stars);

		level = new Level { S2 = 100f, S3 = 200f, CriteriaType = LevelDef.Criteria.POINTS };
		// Points: 100 equals S2 yet gives 1 star, 150 gives 2 and 201, above S3 of 200, gives 3.
		Assert.Equal(new[] { 1, 2, 3 }, new[] { level.CalculateStars(0f, 100f), level.CalculateStars(0f, 150f), level.CalculateStars(0f, 201f) });
	}

	[Fact]
	public void TextsLoadInEnglishWhateverTheSystemLanguage()
	{
		// With the system language set to Japanese, the locale still resolves to English, not
		// marked non-default, and English texts load.
		Scenes.Reset();
		Application.systemLanguage = SystemLanguage.Japanese;
		LocaleManager.ResolveLocale();
		LocaleManager.LoadTexts(Data("localization.xml"));

		Assert.Equal("en", LocaleManager.LOCALE);
		Assert.False(LocaleManager.NON_DEFAULT);
		Assert.Equal("TAP THE NINJA TO JUMP", LocaleManager.GetText("tap_to_jump"));
	}
}
