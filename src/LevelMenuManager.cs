/*
 * Builds and animates the pre-level goals panel and the post-level results panel for the current
 * GameManager.Level. Awake parks the panel off screen, and Start builds either the intro or the
 * outro content from LevelMenuType and Success, so both must be set after instantiation and before
 * the first frame. Show slides the panel in and then calls LevelMenuShown. On a won outro, that
 * call saves results, unlocks the next level and starts the count-up. FixedUpdate then moves
 * score, jumps and time toward their final values while a coroutine reveals the earned stars, and
 * MoveAwayAndDestroy slides the panel out and removes it.
 */
using System.Collections;
using UnityEngine;

public class LevelMenuManager : MonoBehaviour
{
	/// <summary>
	/// Sound store taken from the game manager object in Awake; it is used only to fetch the star
	/// sound when a star finishes popping.
	/// </summary>
	protected IngameMusicStore ingameMusic;

    /// <summary>
    /// INTRO shows the level goals before play; OUTRO shows the result afterwards.
    /// </summary>
    public enum LevelMenu
    {
        INTRO,
        OUTRO
    };
	
    private LevelMenuManager.LevelMenu _levelMenu;

	/// <summary>
	/// Awake resets this to false, so a caller must set it after instantiation and before Start for
	/// the won outro layout to be built.
	/// </summary>
	private bool _success;

	private static Color lockedStarColor   = new Color((float)44/255, (float)19/255, (float)19/255, (float)  70/255);
	/// <summary>
	/// Opaque white tint applied to each earned star just before it pops.
	/// </summary>
	private static Color unlockedStarColor = new Color(1f, 1f, 1f, 1f);

    private GameManager manager;
	private GameObject starsObject;
	private tk2dSprite[] stars;

	/// <summary>
	/// Length in seconds of the count-up; it is also the delay before the first star appears, so
	/// stars start once the numbers have settled.
	/// </summary>
	public static float COUNTING_TIME = 1.5f;

	/// <summary>
	/// Each counted value has three parts: the value shown so far, the amount still to add, and the
	/// step added per fixed update. The amounts start at zero, so FixedUpdate does nothing until
	/// StartCounting fills them.
	/// </summary>
	private float score;
    private float scoreToAppend;
    /// <summary>
    /// Set in StartCounting so that the score count-up takes about COUNTING_TIME.
    /// </summary>
    private float deltaScore = 1f;
	
    private float jumps;
    private float jumpsToAppend;
    private float deltaJumps = 1f;
	
    private float seconds;
    private float secondsToAppend;
    private float deltaSeconds = 1f;
	
    /// <summary>
    /// Fetched in StartCounting; the counters only touch these while an amount remains, which never
    /// happens before they are assigned.
    /// </summary>
    private tk2dTextMesh scoreValue;
    private tk2dTextMesh secondsValue;
    private tk2dTextMesh jumpsValue;
	
	/// <summary>
	/// Label prefix for the level number, set in LocalizeObject before BuildIntroMenu reads it.
	/// </summary>
	private string levelString;

    public LevelMenuManager.LevelMenu LevelMenuType
    {
        get
        {
            return this._levelMenu;
        }
        set
        {
            this._levelMenu = value;
        }
    }

	public bool Success
	{
		get
        {
            return this._success;
        }
        set
        {
            this._success = value;
        }
	}

	private void Awake()
    {
        // Finds the manager by the object name "game_manager", so that object must exist in the
        // scene when a menu is created.
        GameObject gameManagerObj = GameObject.Find("game_manager");
        manager = gameManagerObj.GetComponent<GameManager>();
		ingameMusic = manager.GetComponent<IngameMusicStore>();
		
		// Points this menu's buttons at the manager object so their presses are handled there.
		GameUtils.AssignTargetToButtons(this.gameObject, manager.gameObject);
		
		// Parks the panel off screen until Show slides it in.
		this.Hide();

    	Success = false;
    }

    private void Start()
    {
        // Runs first so that levelString is already set when BuildIntroMenu writes the level
        // number.
        this.LocalizeObject();
		
		if(this.LevelMenuType == LevelMenuManager.LevelMenu.INTRO)
        {
			this.BuildIntroMenu();
 		}
        else
        {
			this.BuildOutroMenu();
		}
    }

    /// <summary>
    /// Shows only the goals that apply to the current level. Every task panel is switched off, then
    /// the panels matching the level's collect type, survive type and jump or time task are
    /// switched back on and filled in.
    /// </summary>
    public void BuildIntroMenu()
    {
        var gameObjs = this.gameObject.GetComponentsInChildren<Transform>();

        GameObject level_num = null;
        GameObject collect_all_items = null;
        GameObject collect_items = null;
        GameObject jumps = null;
        GameObject points = null;
        GameObject spikes_on_off = null;
        GameObject survive_fans = null;
        GameObject survive_shurikens = null;
        GameObject survive_time = null;
        GameObject time_task_asap = null;
        GameObject time_task_seconds = null;

        // One pass over all descendants, including the root, fills each local with the first
        // object whose name matches. A name that never matches leaves its local null, and the
        // calls below then throw.
        foreach (Transform currentObj in gameObjs)
        {
            level_num = GetGameObject(level_num, "level_num", currentObj);
            collect_all_items = GetGameObject(collect_all_items, "collect_all_items_task", currentObj);
            collect_items = GetGameObject(collect_items, "collect_item_task", currentObj);
            jumps = GetGameObject(jumps, "jump_task", currentObj);
            points = GetGameObject(points, "score_points_task", currentObj);
            spikes_on_off = GetGameObject(spikes_on_off, "spikes_on_off", currentObj);
            survive_fans = GetGameObject(survive_fans, "survive_fans_task", currentObj);
            survive_shurikens = GetGameObject(survive_shurikens, "survive_shurikens_task", currentObj);
            survive_time = GetGameObject(survive_time, "survive_time", currentObj);
            time_task_asap = GetGameObject(time_task_asap, "time_task_asap", currentObj);
            time_task_seconds = GetGameObject(time_task_seconds, "time_task_seconds", currentObj);
        }

        collect_all_items.SetActiveRecursively(false);
        collect_items.SetActiveRecursively(false);
        jumps.SetActiveRecursively(false);
        points.SetActiveRecursively(false);
        survive_fans.SetActiveRecursively(false);
        survive_shurikens.SetActiveRecursively(false);
        survive_time.SetActiveRecursively(false);
        time_task_asap.SetActiveRecursively(false);
        time_task_seconds.SetActiveRecursively(false);

		// Turns the global level number into its number within the episode; for example, level 27
		// in FOREST shows as 7 and level 45 in VOLCANO shows as 5.
		int actualLevelNum = GameManager.Level.LevelNum;
		if(GameManager.Episode == GameUtils.EpisodeType.FOREST){
			actualLevelNum = actualLevelNum - 20;
		}else if(GameManager.Episode == GameUtils.EpisodeType.VOLCANO){
			actualLevelNum = actualLevelNum - 40;
		}
		
        level_num.GetComponent<tk2dTextMesh>().text = levelString + " - " + actualLevelNum;
        level_num.GetComponent<tk2dTextMesh>().Commit();

        // The spikes panel itself stays visible; only its on or off label is hidden to match the
        // level.
        if (GameManager.Level.HasSpikes)
        {
            GameUtils.FindChild(spikes_on_off, "spikes_off", false).active = false;
        }
        else
        {
            GameUtils.FindChild(spikes_on_off, "spikes_on", false).active = false;
        }
		
		LevelDef.Collect collectType = GameManager.Level.CollectType;
		LevelDef.Survive surviveType = GameManager.Level.SurviveType;
		int valuesToCollect = GameManager.Level.ValuesToCollect;
		float timeLimit = GameManager.Level.TimeLimit;
		bool countJumps = GameManager.Level.CountJumps;
		
        // ALL_ITEMS shows a panel with no count, the listed item kinds show the count to collect,
        // and POINTS shows a target score. Any other collect type leaves all three panels hidden.
        if (collectType == LevelDef.Collect.ALL_ITEMS)
        {
            collect_all_items.SetActiveRecursively(true);
        }
        else if (collectType == LevelDef.Collect.COINS_BRONZE ||
                 collectType == LevelDef.Collect.COINS_SILVER ||
                 collectType == LevelDef.Collect.COINS_GOLD ||
                 collectType == LevelDef.Collect.COINS_DIAMOND ||
                 collectType == LevelDef.Collect.GOLD_BARS ||
                 collectType == LevelDef.Collect.LANTERNS ||
                 collectType == LevelDef.Collect.COMBOS)
        {
            collect_items.SetActiveRecursively(true);
            tk2dTextMesh textValue = GameUtils.FindChild(collect_items, "collect_item_value", false).GetComponent<tk2dTextMesh>();
            textValue.text = string.Empty + valuesToCollect;
            textValue.Commit();

            // Inside the collect panel, every child whose name starts with "coin_" is hidden
            // except the one for the current item; COMBOS hides none of them.
            if (collectType == LevelDef.Collect.COINS_BRONZE)
            {
                Inactivate(collect_items, "coin_", "coin_bronze");
            }
            else if (collectType == LevelDef.Collect.COINS_SILVER)
            {
                Inactivate(collect_items, "coin_", "coin_silver");
            }
            else if (collectType == LevelDef.Collect.COINS_GOLD)
            {
                Inactivate(collect_items, "coin_", "coin_gold");
            }
            else if (collectType == LevelDef.Collect.COINS_DIAMOND)
            {
                Inactivate(collect_items, "coin_", "coin_diamond");
            }
            else if (collectType == LevelDef.Collect.GOLD_BARS)
            {
                Inactivate(collect_items, "coin_", "coin_gold_bar");
            }
            else if (collectType == LevelDef.Collect.LANTERNS)
            {
                Inactivate(collect_items, "coin_", "coin_lantern");
            }
        }
        else if (collectType == LevelDef.Collect.POINTS)
        {
            points.SetActiveRecursively(true);
            tk2dTextMesh textValue = GameUtils.FindChild(points, "points_value", false).GetComponent<tk2dTextMesh>();

            textValue.text = string.Empty + valuesToCollect;
            textValue.Commit();
        }

        if (surviveType == LevelDef.Survive.SHURIKENS)
        {
            survive_shurikens.SetActiveRecursively(true);

        }
        else if (surviveType == LevelDef.Survive.FANS)
        {
            survive_fans.SetActiveRecursively(true);
        }

        // A level shows either the jump task or a time task, never both.
        if (countJumps)
        {
            jumps.SetActiveRecursively(true);
        }
        else
        {
            ShowTimeTask(time_task_asap, time_task_seconds, timeLimit);
        }
    }

    /// <summary>
    /// Keeps the first match: once go is set it is returned unchanged, so a later object with the
    /// same name does not replace it. Otherwise it returns the transform's object when its name
    /// equals name exactly, else null.
    /// </summary>
    private static GameObject GetGameObject(GameObject go, string name, Transform transform)
    {
        if (go != null)
        {
            return go;
        }

        if (transform.gameObject.name.Equals(name))
        {
            return transform.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Hides every descendant of gameObject, including itself, whose name begins with prefix,
    /// sparing only the one named exactly exception. Because the match is exact, sparing
    /// "coin_gold" still hides "coin_gold_bar".
    /// </summary>
    private static void Inactivate(GameObject gameObject, string prefix, string exception)
    {
        var gameObjs = gameObject.GetComponentsInChildren<Transform>();
        
        foreach (Transform currentObj in gameObjs)
        {
            if (currentObj.gameObject.name.StartsWith(prefix) && !currentObj.gameObject.name.Equals(exception))
            {
                currentObj.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// A time under one second, such as the Level default of 0, shows the as-soon-as-possible
    /// panel. Otherwise the seconds panel shows the limit as given, so 45 shows "45".
    /// </summary>
    private static void ShowTimeTask(GameObject time_task_asap, GameObject time_task_seconds, float time)
    {
        if (time < 1)
        {
            time_task_asap.SetActiveRecursively(true);
        }
        else 
        {
            time_task_seconds.SetActiveRecursively(true);
            var gameObjs = time_task_seconds.GetComponentsInChildren<Transform>();

            // Writes only the first "seconds_value_text" found, then stops.
            foreach (Transform currentObj in gameObjs)
            {
                if (currentObj.gameObject.name.Equals("seconds_value_text"))
                {
                    tk2dTextMesh textValue = currentObj.gameObject.GetComponent<tk2dTextMesh>();
                    textValue.text = string.Empty + time;
                    textValue.Commit();
                    break;
                }

             }
        }
    }

    /// <summary>
    /// Switches the panel to the won or the lost layout. On a win it also keeps the stars container
    /// for ShowStars and fills the best-results block from saved data.
    /// </summary>
    public void BuildOutroMenu()
    {
        GameObject success = GameUtils.FindChild(this.gameObject, "success", false);
        GameObject fail = GameUtils.FindChild(this.gameObject, "fail", false);
        GameObject level_status = GameUtils.FindChild(this.gameObject, "level_status", false);

        if (Success)
        {
			this.starsObject = GameUtils.FindChild(this.gameObject, "stars", false);
            fail.SetActiveRecursively(false);
            GameUtils.FindChild(level_status, "level_failed", false).active = false;
			
			int actualLevelNum = GameManager.Level.LevelNum;
			if(GameManager.Episode == GameUtils.EpisodeType.FOREST){
				actualLevelNum = actualLevelNum - 20;
			}else if(GameManager.Episode == GameUtils.EpisodeType.VOLCANO){
				actualLevelNum = actualLevelNum - 40;
			}
		
            // Looks up saved results by episode and by the level number within the episode; when
            // nothing is stored yet, the whole best-results block is hidden.
            LevelResults levelResult = PersistentManager.GetLevelResults(GameManager.Episode, actualLevelNum);
			
			GameObject bestAchievements = GameUtils.FindChild(this.gameObject, "best_achievements", false);
			
			if(levelResult != null){
				tk2dTextMesh best_score_value_text = GameUtils.FindChild(bestAchievements, "best_score_value", false).GetComponent<tk2dTextMesh>();
				tk2dTextMesh best_time_value_text = GameUtils.FindChild(bestAchievements, "best_time_value", false).GetComponent<tk2dTextMesh>();
				tk2dTextMesh best_jumps_value_text = GameUtils.FindChild(bestAchievements, "best_jumps_value", false).GetComponent<tk2dTextMesh>();
				
				best_score_value_text.text = levelResult.Score + string.Empty;
				best_score_value_text.Commit();
				
	            // Time goes through the shared formatter rather than plain text, unlike score and
	            // jumps.
	            GameUtils.FormatTimeText(best_time_value_text, levelResult.Seconds);
				
				best_jumps_value_text.text = levelResult.Jumps + string.Empty;
				best_jumps_value_text.Commit();
			}else{
				bestAchievements.SetActiveRecursively(false);
			}
        }
        else
        {
            success.SetActiveRecursively(false);
            GameUtils.FindChild(level_status, "level_completed", false).active = false;
        }
    }

    /// <summary>
    /// Called by the Show tween when the slide-in ends. A won outro starts the count-up; any other
    /// panel, when a non-default locale is active, moves the seconds value to a fixed local
    /// position.
    /// </summary>
    public void LevelMenuShown()
    {
        if (LevelMenuType == LevelMenuManager.LevelMenu.OUTRO && Success)
        {
            this.StartCounting();
        }
		else if(LocaleManager.NON_DEFAULT)
		{
			GameObject seconds_value_text = GameUtils.FindChild(this.gameObject, "seconds_value_text", false);
			if(seconds_value_text != null)
			{
				seconds_value_text.transform.localPosition = new Vector3(-20f,-30f,-1f);
			}
		}
    }

    /// <summary>
    /// Captures the final values, sizes the score step, saves results, unlocks the next level and
    /// starts the star reveal. Every call saves and unlocks again.
    /// </summary>
    private void StartCounting()
    {
		// The score to show adds the points still pending in the HUD on top of the points already
		// counted.
		this.scoreToAppend = this.manager.GetHudManager().Points + this.manager.GetHudManager().PointsToAppend;
		this.jumpsToAppend = GameManager.Level.JumpNumber;
		this.secondsToAppend = this.manager.GetHudManager().GetSeconds();

		// Number of fixed steps in COUNTING_TIME. With a fixed step of 0.02 s that is 75, and a
		// score of 1000 then gives a step of ceil(13.33) = 14.
		float frameCounter = COUNTING_TIME / Time.fixedDeltaTime;
		this.deltaScore = Mathf.Ceil(this.scoreToAppend / frameCounter);
		
        GameObject achievements = GameUtils.FindChild(this.gameObject, "achievements", false);

        this.scoreValue = GameUtils.FindChild(achievements, "score_value", false).GetComponent<tk2dTextMesh>();
        this.secondsValue = GameUtils.FindChild(achievements, "time_value", false).GetComponent<tk2dTextMesh>();
        this.jumpsValue = GameUtils.FindChild(achievements, "jumps_value", false).GetComponent<tk2dTextMesh>();

		LevelResults levelResult = new LevelResults();
		// Stars come from the HUD's seconds and counted points only, without the pending points
		// that are added to the shown score.
		levelResult.Stars = GameManager.Level.CalculateStars(this.manager.GetHudManager().GetSeconds(), this.manager.GetHudManager().Points);
		levelResult.Score = this.scoreToAppend;
		levelResult.Seconds = this.secondsToAppend;
		levelResult.Jumps = (int)this.jumpsToAppend;

		PersistentManager.SaveLevelResutls(GameManager.Episode, GameManager.Level.LevelNum, levelResult);
        PersistentManager.UnlockNextLevel(GameManager.Episode, GameManager.Level.LevelNum);

        // Starts after saving, so the stored star count is the one revealed.
        this.StartCoroutine(ShowStars(levelResult.Stars));
    }

	/// <summary>
	/// Waits for the count-up, then pops the earned stars one at a time, 0.5 s apart. Each star
	/// turns white and grows to 1.5 times its size in 0.3 s; when that finishes, the matching
	/// ScaleDown method is called on this object by name.
	/// </summary>
	private IEnumerator ShowStars(int starsNum)
    {
		yield return new WaitForSeconds(COUNTING_TIME);
		
		// Stars are looked up here; starsObject is set only on the won path of BuildOutroMenu,
		// which is the only path that starts this coroutine.
		this.stars    = new tk2dSprite[3];
		this.stars[0] = GameUtils.FindChild(this.starsObject, "star1", false).GetComponent<tk2dSprite>();
		this.stars[1] = GameUtils.FindChild(this.starsObject, "star2", false).GetComponent<tk2dSprite>();
		this.stars[2] = GameUtils.FindChild(this.starsObject, "star3", false).GetComponent<tk2dSprite>();

		for (int i = 0; i < starsNum; i++)
		{
            // Builds the names "ScaleDown0" to "ScaleDown2", so renaming those methods breaks the
            // callback. starsNum from CalculateStars is 1 to 3, which stays within the array.
            string method = "ScaleDown" + i;
			this.stars[i].color = unlockedStarColor;
			iTween.ScaleTo(this.stars[i].gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.3, "easetype", iTween.EaseType.easeInQuart, 
				"onComplete", method, "oncompletetarget", this.gameObject));
			yield return new WaitForSeconds(0.5f);
		}
	}

    #region Scale down methods

	/// <summary>
	/// Tween callback for the first star: shrinks it back to normal size in 0.5 s and plays the
	/// star sound. Its name must match the string built in ShowStars.
	/// </summary>
	public void ScaleDown0()
    {
		iTween.ScaleTo(this.stars[0].gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart));
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.STAR), 1f);
	}

	/// <summary>
	/// Same as ScaleDown0, for the second star.
	/// </summary>
	public void ScaleDown1()
    {
		iTween.ScaleTo(this.stars[1].gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart));
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.STAR), 1f);
	}

	/// <summary>
	/// Same as ScaleDown0, for the third star.
	/// </summary>
	public void ScaleDown2()
    {
		iTween.ScaleTo(this.stars[2].gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart));
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.STAR), 1f);
	}
    
    #endregion

    /// <summary>
    /// Runs every fixed step from creation, but each counter acts only while it has an amount left,
    /// so nothing is counted until StartCounting.
    /// </summary>
    private void FixedUpdate()
    {
        this.CountScore();
        this.CountJumps();
        this.CountSeconds();
    }
	
    /// <summary>
    /// Adds one step per call. When less than a step remains, it adds just the remainder and sets
    /// the amount to zero, so the total lands exactly. For example, counting 1000 in steps of 14
    /// shows 994 after 71 steps with 6 left; the next call finds 6 - 14 = -8 and adds 14 - 8 = 6,
    /// ending at 1000.
    /// </summary>
    private void CountScore()
    {
        if (this.scoreToAppend > 0)
        {
            float appendRemainder = this.scoreToAppend - this.deltaScore;

            if (appendRemainder < 0)
            {
                this.score += this.deltaScore + appendRemainder;

                this.scoreToAppend = 0;
            }
            else
            {
                this.score += deltaScore;
                this.scoreToAppend = appendRemainder;
            }

            this.scoreValue.text = string.Empty + this.score;
            this.scoreValue.Commit();
        }
    }

    /// <summary>
    /// Counts the jump total up with the same remainder handling as CountScore, so the last step
    /// lands on the exact total.
    /// </summary>
    private void CountJumps()
    {
        if (this.jumpsToAppend > 0)
        {
            float appendRemainder = this.jumpsToAppend - this.deltaJumps;

            if (appendRemainder < 0)
            {
                this.jumps += this.deltaJumps + appendRemainder;

                this.jumpsToAppend = 0;
            }
            else
            {
                this.jumps += this.deltaJumps;
                this.jumpsToAppend = appendRemainder;
            }

            this.jumpsValue.text = string.Empty + this.jumps;
            this.jumpsValue.Commit();
        }
    }

    /// <summary>
    /// Counts time up with the same remainder handling, formatting each shown value as time.
    /// </summary>
    private void CountSeconds()
    {
        if (this.secondsToAppend > 0)
        {
            float appendRemainder = this.secondsToAppend - this.deltaSeconds;

            if (appendRemainder < 0)
            {
                this.seconds += this.deltaSeconds + appendRemainder;

                this.secondsToAppend = 0;
            }
            else
            {
                this.seconds += this.deltaSeconds;
                this.secondsToAppend = appendRemainder;
            }
			
			GameUtils.FormatTimeText(this.secondsValue, this.seconds);
        }
    }
	
	/// <summary>
	/// Slides to the screen centre in 0.5 s, ignoring the time scale so it moves even when the time
	/// scale is zero, then calls LevelMenuShown on this object.
	/// </summary>
	public void Show(){
        Vector3 screenCenter = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0);
		iTween.MoveTo(gameObject,iTween.Hash("x", screenCenter.x, "y", screenCenter.y, "z", screenCenter.z, "time", 0.5f, "ignoretimescale", true, "oncomplete","LevelMenuShown"));
	}

    /// <summary>
    /// Places the panel at twice the screen width, to the right of the visible area, with no
    /// animation.
    /// </summary>
    public void Hide()
    {
        Vector3 outsideScreen = new Vector3(GScreen.width * 2f, GScreen.height / 2f, 0);
        transform.position = outsideScreen;
    }
	
	/// <summary>
	/// Slides back off to the right; MovedAway is then found by name and destroys the panel.
	/// </summary>
	public void MoveAwayAndDestroy(){
		iTween.MoveTo(gameObject,iTween.Hash("x", GScreen.width * 2f, "ignoretimescale", true, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete","MovedAway"));
	}
	
	private void MovedAway(){
		Object.Destroy(gameObject);
	}

    /// <summary>
    /// Moves the replay button into the next-level button's place and destroys the next-level
    /// button; both must exist as children.
    /// </summary>
    public void RemoveNextButton()
    {
        GameObject nextButton = GameUtils.FindChild(this.gameObject, "btn_next_level_play", false);
        GameObject replayButton = GameUtils.FindChild(this.gameObject, "btn_level_replay", false);

        replayButton.transform.position = nextButton.transform.position;
        Destroy(nextButton);
    }
    /// <summary>
    /// Always sets the default "LEVEL" label first; the per-piece text replacements run only for a
    /// non-default locale.
    /// </summary>
    private void LocalizeObject()
    {
		this.levelString = "LEVEL";

		if(!LocaleManager.NON_DEFAULT)
		{
			return;
		}

        if(this.LevelMenuType == LevelMenuManager.LevelMenu.INTRO)
        {
            this.LocalizeIntro();
        }
		else if(this.LevelMenuType == LevelMenuManager.LevelMenu.OUTRO)
        {
            this.LocalizeOutro();
		}
    }

    /// <summary>
    /// Replaces the label prefix and the goal texts with localized ones. Every child is offered to
    /// every name and key pair, with larger size arguments on HD.
    /// </summary>
    private void LocalizeIntro()
    {
		levelString = LocaleManager.GetText("level");
		
		bool isHD = PortingHelper.isHD();
        
        Transform[] gameObjs = this.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform currentObj in gameObjs)
        {
	        LocaleManager.SetTextWithTransform(currentObj, "level_num", "level", true, isHD?0.7f:0.6f);
	        LocaleManager.SetTextWithTransform(currentObj, "level_objectives_txt", "level_objectives", true, isHD?0.5f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "collect_all_items_txt", "collect_all_cash", true, isHD?0.6f:0.5f);
	        LocaleManager.SetTextWithTransform(currentObj, "collect_txt", "collect3", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "jump_txt", "with_least_num_of_jumps", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "score_txt", "score_", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "spikes_txt", "spikes", true, isHD?0.5f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "spikes_on", "_on", true, isHD?0.55f:0.45f);
	        LocaleManager.SetTextWithTransform(currentObj, "spikes_off", "_off", true, isHD?0.55f:0.45f);
	        LocaleManager.SetTextWithTransform(currentObj, "survive_txt", "survive_", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "seconds_txt", "seconds", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "storm_txt", "_strike", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "survive_time_txt", "survive_time_", true, isHD?0.55f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "asap_txt", "asap", true, isHD?0.6f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "in_less_than_txt", "in_less_then_", true, isHD?0.55f:0.4f);
		}
    }

    /// <summary>
    /// Same for the results panel; the best-result labels use the call's default size.
    /// </summary>
    private void LocalizeOutro()
    {
		bool isHD = PortingHelper.isHD();
		
		Transform[] gameObjs = this.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform currentObj in gameObjs)
        {
	        LocaleManager.SetTextWithTransform(currentObj, "level_num", "level", true, isHD?0.7f:0.6f);
	        LocaleManager.SetTextWithTransform(currentObj, "level_completed", "level_completed", true, isHD?0.7f:0.6f);
	        LocaleManager.SetTextWithTransform(currentObj, "level_failed", "level_failed", true, isHD?0.7f:0.6f);
	        LocaleManager.SetTextWithTransform(currentObj, "score_txt", "score_2", true, isHD?0.5f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "time_txt", "time_", true, isHD?0.5f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "jumps_txt", "jumps_", true, isHD?0.5f:0.4f);
	        LocaleManager.SetTextWithTransform(currentObj, "best_score_txt", "best_score_", true);
	        LocaleManager.SetTextWithTransform(currentObj, "best_time_txt", "best_time_", true);
	        LocaleManager.SetTextWithTransform(currentObj, "best_jumps_txt", "best_jumps_", true);
        }
    }
}
