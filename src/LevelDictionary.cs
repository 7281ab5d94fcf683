using System.Collections.Generic;
using UnityEngine;

public class LevelDictionary
{
    private static Dictionary<int, Level> levels;
	
	public LevelDictionary()
	{
	}
	
	public static void LoadLevels(TextAsset levelXml)
	{
		levels = LevelParser.CreateLevelsFromXML(levelXml);
	}
	
	public static Level GetLevel(int LevelNum, GameUtils.EpisodeType episodeType)
	{
		int num = 1;
		if(episodeType == GameUtils.EpisodeType.VILLAGE){
			num = LevelNum;
		}
		else if(episodeType == GameUtils.EpisodeType.FOREST){
			num = LevelNum+20;
		}
		else if(episodeType == GameUtils.EpisodeType.VOLCANO){
			num = LevelNum+40;
		}
		
		return levels[num];
	}
	
	public static Level GetNextLevel(int currentLevelNum, GameUtils.EpisodeType episodeType)
	{	
		Debug.Log("[GetNextLevel]  currentLevelNum -> "+currentLevelNum);
		int num = 1;
		currentLevelNum++;
		num = currentLevelNum;
		Debug.Log("[GetNextLevel]  num -> "+num);
		return levels[num];
	}
}
