/*
 * Holds every parsed level in one static table keyed by global level number. LoadLevels must run
 * before either lookup, or the table is null; GetLevel maps an episode-local number onto that
 * global key.
 */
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
		// Episode offsets, e.g. FOREST level 3 becomes key 23 and VOLCANO level 3 key 43; an
		// unmatched episode falls back to key 1, and a missing key throws KeyNotFoundException.
		int globalLevelNum = 1;
		if(episodeType == GameUtils.EpisodeType.VILLAGE){
			globalLevelNum = LevelNum;
		}
		else if(episodeType == GameUtils.EpisodeType.FOREST){
			globalLevelNum = LevelNum+20;
		}
		else if(episodeType == GameUtils.EpisodeType.VOLCANO){
			globalLevelNum = LevelNum+40;
		}
		
		return levels[globalLevelNum];
	}
	
	public static Level GetNextLevel(int currentLevelNum, GameUtils.EpisodeType episodeType)
	{	
		Debug.Log("[GetNextLevel]  currentLevelNum -> "+currentLevelNum);
		// The next level is found by adding one to the given number and using the result directly
		// as the dictionary key.
		currentLevelNum++;
		Debug.Log("[GetNextLevel]  num -> "+currentLevelNum);
		return levels[currentLevelNum];
	}
}
