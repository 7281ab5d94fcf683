/*
 * Wraps PlayerPrefs for audio settings, endless-episode locks and best values, ad and rating
 * prompts, per-episode level progress, per-level results and a game counter. Public static flags
 * cache some stored values, and they only become accurate after the matching Setup method or a
 * Save, Lock or Unlock call. Most readers treat a missing key as first run and write a default
 * back, so reading can also change storage. Level numbers arrive as global numbers: VILLAGE covers
 * 1–20, FOREST 21–40 and VOLCANO 41–60. They are reduced to 1–20 before being used in keys.
 */
using UnityEngine;

public class PersistentManager
{
    /// <summary>
    /// Default returned for a missing key. The Setup methods compare against the literal -1, so
    /// changing this value alone would stop them from detecting first run.
    /// </summary>
    public static int DEFAULT_PARAM_NO_VALUE = -1;
    public static float DEFAULT_FLOAT_PARAM_NO_VALUE = -1;

    private static string MUSIC_PARAM = "music_enabled";
    private static string SOUND_PARAM = "sound_enabled";

    public static string ENDLESS_VILLAGE_LOCK_PARAM = "VILLAGE_LOCKED_PARAM";
    public static string ENDLESS_FORREST_LOCK_PARAM = "FORREST_LOCKED_PARAM";
    public static string ENDLESS_VOLCANO_LOCK_PARAM = "VOLCANO_LOCKED_PARAM";

    public static string ENDLESS_VILLAGE_BEST_SCORE_PARAM = "VILLAGE_BEST_SCORE_PARAM";
    public static string ENDLESS_VILLAGE_BEST_GRAVITY_PARAM = "VILLAGE_BEST_GRAVITY_PARAM";

    public static string ENDLESS_FORREST_BEST_SCORE_PARAM = "FORREST_BEST_SCORE_PARAM";
    public static string ENDLESS_FORREST_BEST_GRAVITY_PARAM = "FORREST_BEST_GRAVITY_PARAM";

    public static string ENDLESS_VOLCANO_BEST_SCORE_PARAM = "VOLCANO_BEST_SCORE_PARAM";
    public static string ENDLESS_VOLCANO_BEST_GRAVITY_PARAM = "VOLCANO_BEST_GRAVITY_PARAM";

    /// <summary>
    /// Cached mirrors of stored values. They stay false until SetupMusicAndSound or
    /// SetupEndlessEpisodeLocks runs.
    /// </summary>
    public static bool MUSIC_ENABLED = false;
    public static bool SOUND_ENABLED = false;

    public static bool ENDLESS_VILLAGE_UNLOCKED = false;
    public static bool ENDLESS_FORREST_UNLOCKED = false;
    public static bool ENDLESS_VOLCANO_UNLOCKED = false;

    /// <summary>
    /// Compared against an int counter in ShowRateMenu.
    /// </summary>
    private static float SHOW_RATE_TIME = 3;

	/// <summary>
	/// Each of these keys stores the highest unlocked level number within one episode, from 1 to
	/// 20.
	/// </summary>
	private static string LEVEL_VILLAGE_LOCKS = "LEVEL_VILLAGE_LOCKS";
	private static string LEVEL_FOREST_LOCKS = "LEVEL_FOREST_LOCKS";
	private static string LEVEL_VOLCANO_LOCKS = "LEVEL_VOLCANO_LOCKS";

    /// <summary>
    /// On first run both settings are saved as 1, and SaveMusic and SaveSound set the flags to
    /// true. A stored value other than 0 or 1 leaves its flag at its current value.
    /// </summary>
    public static void SetupMusicAndSound()
    {
        int music = GetMusic();
        if (music == -1)
        {
            SaveMusic(1);
        }
        else
        {
            if (music == 1)
            {
                MUSIC_ENABLED = true;
            }
            else if (music == 0)
            {
                MUSIC_ENABLED = false;
            }
        }

        int sound = GetSound();
        if (sound == -1)
        {
            SaveSound(1);
        }
        else
        {
            if (sound == 1)
            {
                SOUND_ENABLED = true;
            }
            else if (sound == 0)
            {
                SOUND_ENABLED = false;
            }
        }
    }

    public static int GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC_PARAM, DEFAULT_PARAM_NO_VALUE);
    }

    /// <summary>
    /// Any int is persisted, but only 0 and 1 update the cached flag.
    /// </summary>
    public static void SaveMusic(int musicValue)
    {
        if (musicValue == 0)
        {
            MUSIC_ENABLED = false;
        }
        else if (musicValue == 1)
        {
            MUSIC_ENABLED = true;
        }
        PlayerPrefs.SetInt(MUSIC_PARAM, musicValue);
        PlayerPrefs.Save();
        Debug.Log("[SaveMusic] MUSIC_ENABLED -> " + MUSIC_ENABLED);
    }

    public static int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND_PARAM, DEFAULT_PARAM_NO_VALUE);
    }

    public static void SaveSound(int soundValue)
    {
        if (soundValue == 0)
        {
            SOUND_ENABLED = false;
        }
        else if (soundValue == 1)
        {
            SOUND_ENABLED = true;
        }
        PlayerPrefs.SetInt(SOUND_PARAM, soundValue);
        PlayerPrefs.Save();
        Debug.Log("[SaveSound] SOUND_ENABLED -> " + SOUND_ENABLED);
    }

    /// <summary>
    /// On first run village is stored as unlocked (1), while forest and volcano are stored as
    /// locked (0). Despite the key names, 1 means unlocked.
    /// </summary>
    public static void SetupEndlessEpisodeLocks()
    {
        int villageLocked = GetEndlessEpisodeLock(ENDLESS_VILLAGE_LOCK_PARAM);
        if (villageLocked == -1)
        {
            UnlockEpisode(ENDLESS_VILLAGE_LOCK_PARAM);
        }
        else
        {
            if (villageLocked == 1)
            {
                ENDLESS_VILLAGE_UNLOCKED = true;
            }
            else if (villageLocked == 0)
            {
                ENDLESS_VILLAGE_UNLOCKED = false;
            }
        }

        int forestLocked = GetEndlessEpisodeLock(ENDLESS_FORREST_LOCK_PARAM);
        if (forestLocked == -1)
        {
            LockEpisode(ENDLESS_FORREST_LOCK_PARAM);
        }
        else
        {
            if (forestLocked == 1)
            {
                ENDLESS_FORREST_UNLOCKED = true;
            }
            else if (forestLocked == 0)
            {
                ENDLESS_FORREST_UNLOCKED = false;
            }
        }

        int volcanoLocked = GetEndlessEpisodeLock(ENDLESS_VOLCANO_LOCK_PARAM);
        if (volcanoLocked == -1)
        {
            LockEpisode(ENDLESS_VOLCANO_LOCK_PARAM);
        }
        else
        {
            if (volcanoLocked == 1)
            {
                ENDLESS_VOLCANO_UNLOCKED = true;
            }
            else if (volcanoLocked == 0)
            {
                ENDLESS_VOLCANO_UNLOCKED = false;
            }
        }
    }

    public static int GetEndlessEpisodeLock(string episodeParamName)
    {
        return PlayerPrefs.GetInt(episodeParamName, DEFAULT_PARAM_NO_VALUE);
    }

    /// <summary>
    /// The key is matched by value against the three public constants. Any other key is still
    /// written, but no flag changes.
    /// </summary>
    public static void UnlockEpisode(string episodeParamName)
    {
        PlayerPrefs.SetInt(episodeParamName, 1);
        PlayerPrefs.Save();
        if (episodeParamName == ENDLESS_VILLAGE_LOCK_PARAM)
        {
            ENDLESS_VILLAGE_UNLOCKED = true;
        }
        else if (episodeParamName == ENDLESS_FORREST_LOCK_PARAM)
        {
            ENDLESS_FORREST_UNLOCKED = true;
        }
        else if (episodeParamName == ENDLESS_VOLCANO_LOCK_PARAM)
        {
            ENDLESS_VOLCANO_UNLOCKED = true;
        }
    }

    public static void LockEpisode(string episodeParamName)
    {
        PlayerPrefs.SetInt(episodeParamName, 0);
        PlayerPrefs.Save();
        if (episodeParamName == ENDLESS_VILLAGE_LOCK_PARAM)
        {
            ENDLESS_VILLAGE_UNLOCKED = false;
        }
        else if (episodeParamName == ENDLESS_FORREST_LOCK_PARAM)
        {
            ENDLESS_FORREST_UNLOCKED = false;
        }
        else if (episodeParamName == ENDLESS_VOLCANO_LOCK_PARAM)
        {
            ENDLESS_VOLCANO_UNLOCKED = false;
        }
    }

    /// <summary>
    /// Reading the six values seeds any missing one with 0 through GetBestValue. Apart from
    /// logging, that seeding is the only effect.
    /// </summary>
    public static void SetupEndlessAchievements()
    {
        string debugStas = "TOUCH ";
        float villageScore = GetBestValue(ENDLESS_VILLAGE_BEST_SCORE_PARAM);
        float villageGravity = GetBestValue(ENDLESS_VILLAGE_BEST_GRAVITY_PARAM);
        Debug.Log(debugStas + "[SetupEndlessAchievements] villageScore -> " + villageScore);
        Debug.Log(debugStas + "[SetupAchievements] villageGravity -> " + villageGravity);


        float forestScore = GetBestValue(ENDLESS_FORREST_BEST_SCORE_PARAM);
        float forestGravity = GetBestValue(ENDLESS_FORREST_BEST_GRAVITY_PARAM);
        Debug.Log(debugStas + "[SetupAchievements] forestScore -> " + forestScore);
        Debug.Log(debugStas + "[SetupAchievements] forestGravity -> " + forestGravity);

        float volcanoScore = GetBestValue(ENDLESS_VOLCANO_BEST_SCORE_PARAM);
        float volcanoGravity = GetBestValue(ENDLESS_VOLCANO_BEST_GRAVITY_PARAM);
        Debug.Log(debugStas + "[SetupAchievements] volcanoScore -> " + volcanoScore);
        Debug.Log(debugStas + "[SetupAchievements] volcanoGravity -> " + volcanoGravity);
    }

    /// <summary>
    /// A missing key returns -1, which is replaced by a stored 0. A genuinely stored -1 is treated
    /// the same way.
    /// </summary>
    public static float GetBestValue(string episodeNameParam)
    {
        float val = PlayerPrefs.GetFloat(episodeNameParam, DEFAULT_FLOAT_PARAM_NO_VALUE);
        if (val == -1)
        {
            SaveFloatValue(episodeNameParam, 0, false);
            val = 0;
        }
        return val;
    }

    /// <summary>
    /// GetBestValue only calls this with best false, which does not call back into GetBestValue, so
    /// the two cannot recurse endlessly.
    /// </summary>
    public static void SaveFloatValue(string episodeNameParam, float floatValue, bool best)
    {
        if (best)
        {
            float currentValue = GetBestValue(episodeNameParam);
            // Strictly greater: an equal value is not rewritten. Because a missing value is seeded
            // as 0, a best of 0 or below is never saved.
            if (floatValue > currentValue)
            {
                PlayerPrefs.SetFloat(episodeNameParam, floatValue);
                PlayerPrefs.Save();
                Debug.Log("[SaveFloatValue] " + episodeNameParam + " BEST SAVED -> " + floatValue);
            }
        }
        else
        {
            PlayerPrefs.SetFloat(episodeNameParam, floatValue);
            PlayerPrefs.Save();
            Debug.Log("[SaveFloatValue] " + episodeNameParam + " NO-BEST SAVED -> " + floatValue);
        }
    }

    public static void DisableAds()
    {
        PlayerPrefs.SetInt("ad_enabled", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The global switch wins without touching storage. The first real call stores 1, so ads
    /// default to on until DisableAds writes 0.
    /// </summary>
    public static bool GetAdEnabled()
    {
        if (!GameContstants.ADS_ENABLED)
            return false;

        // -100 is used here instead of -1 to detect a key that has never been written.
        int adsEnabled = PlayerPrefs.GetInt("ad_enabled", -100);
        if (adsEnabled == -100)
        {
            PlayerPrefs.SetInt("ad_enabled", 1);
            PlayerPrefs.Save();
        }

        bool ret = PlayerPrefs.GetInt("ad_enabled", 1) == 1 ? true : false;
        Debug.Log("AdEnabled -> " + ret);
        return ret;
    }

    private static void SetRateAppear(bool setZero)
    {
        if (setZero)
        {
            PlayerPrefs.SetInt("rate_appear", 0);
            PlayerPrefs.Save();
        }
        else
        {
            int rateTimes = PlayerPrefs.GetInt("rate_appear", 0);
            rateTimes++;
            PlayerPrefs.SetInt("rate_appear", rateTimes);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each call while not rated advances a counter. The first three calls see 0, 1 and 2, return
    /// false and increment it. The fourth sees 3, returns true and resets it to 0, so the prompt
    /// appears on every fourth call. If rating is switched off, isRated returns true and the
    /// counter is never touched.
    /// </summary>
    public static bool ShowRateMenu()
    {
        if (isRated())
            return false;

        bool showRate = false;

        int rateTimes = PlayerPrefs.GetInt("rate_appear", 0);
        if (rateTimes == SHOW_RATE_TIME)
        {
            showRate = true;
            SetRateAppear(true);
        }
        else
        {
            SetRateAppear(false);
            showRate = false;
        }
        return showRate;
    }

    public static void SetRated()
    {
        PlayerPrefs.SetInt("app_rated", 1);
        PlayerPrefs.Save();
    }

    private static bool isRated()
    {
        // Disabled rating is reported as already rated, which suppresses the prompt.
        if (!GameContstants.RATING_ENABLED)
            return true;

        int rated = PlayerPrefs.GetInt("app_rated", 0);
        return rated == 1;
    }

    /// <summary>
    /// The counter starts at 1, so the first call sees an odd value and returns false, the second
    /// returns true, and results alternate from then on. Unlike the other writes, this one is not
    /// followed by PlayerPrefs.Save.
    /// </summary>
    public static bool CanShowChartboost()
    {
        if (!GameContstants.CHARTBOOST_ENABLED)
            return false;

        bool showChartboost = false;
        int showChartboostTimes = PlayerPrefs.GetInt("chartboost_appear", 1);
        Debug.Log("[BEFORE] CHARTBOOST APPEAR -> " + showChartboostTimes);
        if (showChartboostTimes % 2 == 0)
            showChartboost = true;
        else
            showChartboost = false;
        
        showChartboostTimes++;
        PlayerPrefs.SetInt("chartboost_appear", showChartboostTimes);

        Debug.Log("[AFTER] CHARTBOOST APPEAR -> " + showChartboostTimes + "| RESULT: " + showChartboost);


        return showChartboost;
    }
	
	/// <summary>
	/// Village defaults to 1 and persists it, so its first level is always open. Forest and volcano
	/// return 0 until something is saved, meaning no level there is unlocked.
	/// </summary>
	public static int GetEpisodeLevelLocks(GameUtils.EpisodeType episodeType)
	{
		int levelLocks = 0;
		if (episodeType == GameUtils.EpisodeType.VILLAGE)
		{
			levelLocks = PlayerPrefs.GetInt(LEVEL_VILLAGE_LOCKS,0);
			if (levelLocks == 0)
			{
				PlayerPrefs.SetInt(LEVEL_VILLAGE_LOCKS,1);
				PlayerPrefs.Save();
				levelLocks = 1;
			}
			
		}
		else if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			levelLocks = PlayerPrefs.GetInt(LEVEL_FOREST_LOCKS,0);
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			levelLocks = PlayerPrefs.GetInt(LEVEL_VOLCANO_LOCKS,0);
		}
		
		return levelLocks;
	}
	
	/// <summary>
	/// Example: forest global level 25 becomes 5, and level 6 is written only if the stored count
	/// is below 6, so progress never goes down. Finishing in-episode level 20 opens level 1 of the
	/// next episode if that episode has none. For VOLCANO the type is left unchanged, so only
	/// volcano's own count is checked. Values above 20 do nothing.
	/// </summary>
	public static void UnlockNextLevel(GameUtils.EpisodeType episodeType, int levelNum)
	{
		if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			levelNum-=20;
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			levelNum-=40;
		}
		
		if (levelNum < 20)
		{
			int episodeLocks = GetEpisodeLevelLocks(episodeType);
			levelNum++;
			if (levelNum > episodeLocks)
			{
				UnlockLevel(episodeType,levelNum);
			}
		}
		else
		{
			if (levelNum == 20)
			{
				if (episodeType == GameUtils.EpisodeType.VILLAGE)
				{
					episodeType = GameUtils.EpisodeType.FOREST;
				}
				else if (episodeType == GameUtils.EpisodeType.FOREST)
				{
					episodeType = GameUtils.EpisodeType.VOLCANO;
				}
				
				int episodeLocks = GetEpisodeLevelLocks(episodeType);
				
				if (episodeLocks < 1)
				{
					UnlockLevel(episodeType,1);
				}
			}
		}
	}
	
	/// <summary>
	/// Overwrites the stored count with no comparison, so callers must check first to avoid
	/// lowering progress.
	/// </summary>
	public static void UnlockLevel(GameUtils.EpisodeType episodeType, int levelNum)
	{
		
		if (episodeType == GameUtils.EpisodeType.VILLAGE)
		{
			PlayerPrefs.SetInt(LEVEL_VILLAGE_LOCKS,levelNum);
		}
		else if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			PlayerPrefs.SetInt(LEVEL_FOREST_LOCKS,levelNum);
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			PlayerPrefs.SetInt(LEVEL_VOLCANO_LOCKS,levelNum);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The key has the form "level_&lt;episode&gt;_&lt;n&gt;", where n is the in-episode number.
	/// When a record exists, each field is merged on its own: the higher stars and score and the
	/// lower seconds and jumps. The saved record can therefore combine values from different runs.
	/// </summary>
	public static void SaveLevelResutls(GameUtils.EpisodeType episodeType, int levelNum, LevelResults results)
	{
		string levelId = "level_";
		
		if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			levelNum-=20;
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			levelNum-=40;
		}
		
		if (episodeType == GameUtils.EpisodeType.VILLAGE)
		{
			levelId+="village_";
		}
		else if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			levelId+="forest_";
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			levelId+="volcano_";
		}
		
		levelId+=levelNum;
		
		LevelResults savedResult = GetLevelResults(levelId);
		
		if (savedResult != null)
		{
			LevelResults mergeResult = new LevelResults();
			if (results.Stars > savedResult.Stars)
			{
				mergeResult.Stars = results.Stars;
			}
			else
			{
				mergeResult.Stars = savedResult.Stars;
			}
			
			if (results.Score > savedResult.Score)
			{
				mergeResult.Score = results.Score;
			}
			else
			{
				mergeResult.Score = savedResult.Score;
			}
			
			if (results.Seconds < savedResult.Seconds)
			{
				mergeResult.Seconds = results.Seconds;
			}
			else
			{
				mergeResult.Seconds = savedResult.Seconds;
			}
			
			if (results.Jumps < savedResult.Jumps)
			{
				mergeResult.Jumps = results.Jumps;
			}
			else
			{
				mergeResult.Jumps = savedResult.Jumps;
			}
			
			string newMergeResultString = mergeResult.GetResultAsString();
			PlayerPrefs.SetString(levelId,newMergeResultString);
			PlayerPrefs.Save();
			Debug.Log("[SaveLevelResutls MERGE] >"+levelId+"<-> "+newMergeResultString);
		}
		else
		{
			string resultString = results.GetResultAsString();
			PlayerPrefs.SetString(levelId,resultString);
			PlayerPrefs.Save();
			Debug.Log("[SaveLevelResutls NEW] >"+levelId+"<-> "+resultString);
		}
		
	}
	
	/// <summary>
	/// Unlike SaveLevelResutls, this does not subtract the episode offset, so callers must pass the
	/// in-episode number from 1 to 20.
	/// </summary>
	public static LevelResults GetLevelResults(GameUtils.EpisodeType episodeType, int levelNum)
	{
		string levelId = "level_";
		
		if (episodeType == GameUtils.EpisodeType.VILLAGE)
		{
			levelId+="village_";
		}
		else if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			levelId+="forest_";
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			levelId+="volcano_";
		}
		
		levelId+=levelNum;
		
		return GetLevelResults(levelId);
	}
	
	/// <summary>
	/// A missing or empty key returns null, which SaveLevelResutls uses to tell a first result from
	/// a merge. Fields are read in the order stars, score, seconds, jumps. Extra fields are ignored
	/// and missing ones keep their defaults. A non-numeric field makes Convert.ToInt32 throw.
	/// </summary>
	public static LevelResults GetLevelResults(string levelId)
	{
		LevelResults results = null;
		
		string resultString = PlayerPrefs.GetString(levelId,string.Empty);
		
		if (resultString.Equals(string.Empty))
		{
			return null;
		}
		
		results = new LevelResults();
		
		string[] resultArray = resultString.Split('|');
		
		int resultIndex = 0;
		foreach (string result in resultArray)
		{
			if (resultIndex == 0)
			{
				results.Stars = System.Convert.ToInt32(result);
			}
			else if (resultIndex == 1)
			{
				results.Score = System.Convert.ToInt32(result);
			}
			else if (resultIndex == 2)
			{
				results.Seconds = System.Convert.ToInt32(result);
			}
			else if (resultIndex == 3)
			{
				results.Jumps = System.Convert.ToInt32(result);
			}
			resultIndex++;
		}
		
		return results;
	}

    /// <summary>
    /// Each read also refreshes GameContstants.GAME_COUNT with the stored value.
    /// </summary>
    public static int GetGameCount()
    {
        int ret = PlayerPrefs.GetInt("game_count", 0);
        GameContstants.GAME_COUNT = ret;
        return ret;
    }

    /// <summary>
    /// Reading through GetGameCount first ensures the increment starts from the stored value, not
    /// from the cached constant.
    /// </summary>
    public static void IncreaseGameCount()
    {
        int ret = GetGameCount();
        ret++;
        PlayerPrefs.SetInt("game_count", ret);
        PlayerPrefs.Save();
        GameContstants.GAME_COUNT = ret;
        Debug.Log("[IncreaseGameCount] GAME_COUNT -> " + GameContstants.GAME_COUNT);
    }
}
