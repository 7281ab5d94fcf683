/*
 * Holds one level's settings (steering, gravity, spikes, goals, time limit and star thresholds)
 * and its per-run counters, and turns a finished run into a rating of one to three stars. The
 * level menus read these values to show goals and to rate results. ResetLevel clears only the run
 * counters, so settings survive a replay.
 */
using UnityEngine;

public class Level 
{
    /// <summary>
    /// Defaults describe a level whose goal is 100 points, with no time limit, no spikes and no
    /// survive task; all three star thresholds start at 10.
    /// </summary>
    public Level()
    {
        this.LevelNum = 0;
		this.GravityLevel = 1;
        this.SteerMode = LevelDef.Steer.TOUCH;
        this.TimeLimit = 0f;
        this.HasSpikes = false;
        this.CollectType = LevelDef.Collect.POINTS;
		this.ValuesCollected = 0;
        this.ValuesToCollect = 100;
        this.SurviveType = LevelDef.Survive.NONE;
        this.FanActivationsNum = 0;
        this.CountJumps = false;
        this.JumpNumber = 0;
        this.BurgerOn = false;
        this.HeavyOn = false;
        this.BeerOn = false;
        this.IsAsap = false;
        this.Episode = GameUtils.EpisodeType.VILLAGE;
        this.AllItemsType = LevelDef.AllItems.NONE;
        this.CriteriaType = LevelDef.Criteria.POINTS;
        this.S1 = 10f;
        this.S2 = 10f;
        this.S3 = 10f;

    }

    #region Variables and Properties Definitions

    private int _levelNum;
    public int LevelNum
    {
        get{ return this._levelNum;}
        set{ this._levelNum = value;}
    }

	private int _gravityLevel;
	public int GravityLevel
    {
        get{ return this._gravityLevel;}
        set{ this._gravityLevel = value;}
    }
	
    private LevelDef.Steer _steerMode;
    public LevelDef.Steer SteerMode
    {
        get{ return this._steerMode;}
        set{ this._steerMode = value;}
    }

    /// <summary>
    /// A value under 1 makes the intro show the as-soon-as-possible task instead of a number of
    /// seconds.
    /// </summary>
    private float _timeLimit;
    public float TimeLimit
    {

        get{ return this._timeLimit;}
        set{ this._timeLimit = value;}
    }

    private bool _hasSpikes;
    public bool HasSpikes
    {
        get{ return this._hasSpikes;}
        set{ this._hasSpikes = value;}
    }


    private LevelDef.Collect _collectType;
    public LevelDef.Collect CollectType
    {
        get{ return this._collectType;}
        set{ this._collectType = value;}
    }
	
    private LevelDef.AllItems _allItems;
    public LevelDef.AllItems AllItemsType
    {
        get{ return this._allItems;}
        set{ this._allItems = value;}
    }
	
	/// <summary>
	/// Run counter, cleared by ResetLevel.
	/// </summary>
	private int _valuesCollected;
	public int ValuesCollected
    {
        get{ return this._valuesCollected;}
        set{ this._valuesCollected = value;}
    }

    /// <summary>
    /// Goal count shown in the intro for item and point tasks.
    /// </summary>
    private int _valuesToCollect;
    public int ValuesToCollect
    {
        get{ return this._valuesToCollect;}
        set{ this._valuesToCollect = value;}
    }
	
    private LevelDef.Survive _surviveType;
    public LevelDef.Survive SurviveType
    {
        get{ return this._surviveType;}
        set{ this._surviveType = value;}
    }

    private int _fanActivationsNum;
    public int FanActivationsNum
    {
        get{ return this._fanActivationsNum;}
        set{ this._fanActivationsNum = value;}
    }

    private bool _countJumps;
    public bool CountJumps
    {
        get{ return this._countJumps;}
        set{ this._countJumps = value;}
    }

    /// <summary>
    /// Jumps made in the current run. ResetLevel clears it, and CalculateStars reads it from here
    /// rather than from an argument.
    /// </summary>
    private int _jumpNumber;
    public int JumpNumber
    {
        get{ return this._jumpNumber;}
        set{ this._jumpNumber = value;}
    }

    private bool _burgerOn;
    public bool BurgerOn
    {
        get{ return this._burgerOn;}
        set{ this._burgerOn = value;}
    }

    private bool _heavyOn;
    public bool HeavyOn  
    {
        get{ return this._heavyOn;}
        set{ this._heavyOn = value;}
    }

    private bool _beerOn;
    public bool BeerOn
    {
        get{ return this._beerOn;}
        set{ this._beerOn = value;}
    }

    private bool _isAsap;
    public bool IsAsap
    {
        get{ return this._isAsap;}
        set{ this._isAsap = value;}
    }

    private GameUtils.EpisodeType _episode;
    public GameUtils.EpisodeType Episode
    {
        get{ return this._episode;}
        set{ this._episode = value;}
    }
    
    private LevelDef.Criteria _criteria;
    public LevelDef.Criteria CriteriaType
    {
        get{ return this._criteria;}
        set{ this._criteria = value;}
    }

    /// <summary>
    /// Star thresholds set per level; CalculateStars compares the run against S2 and S3.
    /// </summary>
    private float _s1;
    public float S1
    {
        get{ return this._s1;}
        set{ this._s1 = value;}
    }

    private float _s2;
    public float S2
    {
        get{ return this._s2;}
        set{ this._s2 = value;}
    }

    private float _s3;
    public float S3
    {
        get{ return this._s3;}
        set{ this._s3 = value;}
    }
	#endregion

	/// <summary>
	/// Clears the run counters only; every setting is kept.
	/// </summary>
	public void ResetLevel(){
		this.ValuesCollected = 0;
        this.JumpNumber = 0;
	}

    /// <summary>
    /// Starts at one star and upgrades it by the level's criteria. For JUMPS and SECONDS, lower is
    /// better: at most S3 gives three stars, at most S2 gives two, and more gives one. For POINTS,
    /// higher is better: above S3 gives three and above S2 gives two. Any other criteria keeps one
    /// star.
    /// </summary>
    public int CalculateStars(float seconds, float points)
    {
        Debug.Log("***********************************************");
        Debug.Log("[CalculateStars] seconds -> " + seconds);
        Debug.Log("[CalculateStars] points -> " + points);
        Debug.Log("[CalculateStars] [" + CriteriaType + "] S1:" + S1 + "|S2:" + S2 + "|S3:" + S3);
        int stars = 1;

        if (CriteriaType == LevelDef.Criteria.JUMPS)
        {
            if (JumpNumber > S2)
            {
                stars = 1;
            }
            else if (JumpNumber <= S2 && JumpNumber > S3)
            {
                stars = 2;
            }
            else if (JumpNumber <= S3)
            {
                stars = 3;
            }
        }
        else if (CriteriaType == LevelDef.Criteria.POINTS)
        {
            // With the constructor's thresholds of 10 for both, 10 points or fewer give one star
            // and anything more gives three.
            if (points <= S2)
            {
                stars = 1;
            }
            else if (points > S2 && points <= S3)
            {
                stars = 2;
            }
            else if (points > S3)
            {
                stars = 3;
            }
        }
        else if (CriteriaType == LevelDef.Criteria.SECONDS)
        {
            // For example, with S2 = 60 and S3 = 30, 45 seconds gives two stars, 30 gives three
            // and 61 gives one.
            if (seconds > S2)
            {
                stars = 1;
            }
            else if (seconds <= S2 && seconds > S3)
            {
                stars = 2;
            }
            else if (seconds <= S3)
            {
                stars = 3;
            }
        }

        Debug.Log("[CalculateStars] stars -> " + stars);
        Debug.Log("***********************************************");
        return stars;
    }
}
