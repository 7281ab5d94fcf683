using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void ParsesEachLevelWithItsSettings()
	{
		Dictionary<int, Level> levels = LevelParser.CreateLevelsFromXML(new TextAsset(
			"<levels><level Num=\"1\" GravityLevel=\"2\" SteerMode=\"TOUCH\" TimeLimit=\"60\" CollectType=\"COINS_GOLD\" ValuesToCollect=\"5\" Criteria=\"SECONDS\" S1=\"60\" S2=\"40\" S3=\"20\"/>"
			+ "<level Num=\"2\" GravityLevel=\"1\" SteerMode=\"PADDLE\" HasSpikes=\"true\" SurviveType=\"FANS\" FanActivationsNum=\"3\" CountJumps=\"true\" Criteria=\"JUMPS\" S1=\"30\" S2=\"20\" S3=\"10\"/></levels>"));

		Assert.Equal(2, levels.Count);
		Level first = levels[1], second = levels[2];
		Assert.Equal(new object[] { 2, LevelDef.Steer.TOUCH, 60f, false, LevelDef.Collect.COINS_GOLD, 5, LevelDef.Criteria.SECONDS, 40f, 20f },
			new object[] { first.GravityLevel, first.SteerMode, first.TimeLimit, first.HasSpikes, first.CollectType, first.ValuesToCollect, first.CriteriaType, first.S2, first.S3 });
		Assert.Equal(new object[] { LevelDef.Steer.PADDLE, true, LevelDef.Collect.NONE, LevelDef.Survive.FANS, 3, true, LevelDef.Criteria.JUMPS },
			new object[] { second.SteerMode, second.HasSpikes, second.CollectType, second.SurviveType, second.FanActivationsNum, second.CountJumps, second.CriteriaType });
	}
}
