/*
 * Drives the game-over score panel. On wake it sets the label strings, finds the four value texts
 * by name prefix and resets the panel, loading the stored best score and gravity for the current
 * stage. StartCounting takes the final score and gravity level from the HUD, passes them to the
 * persistent store for the stage, and splits each total into a per-step increment. FixedUpdate
 * then counts the shown values up by that increment until the totals are reached, while SetupHighs
 * shows or hides the best-value texts.
 */
using System;
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
	public static float COUNTING_TIME = 2.5f;
	
	private float highScore;
	private float highGravity;
	
	private float score = 0;
	private float gravity = 0;
	
	private float scoreToAppend = 0;
	private float gravityToAppend = 0;
	
	private tk2dTextMesh scoreText;
	private tk2dTextMesh highScoreText;
	private tk2dTextMesh gravityText;
	private tk2dTextMesh highGravityText;
	private HudManager hudManager;
    private GameManager gameManager;

    private string scoreString;
    private string gravityString;
    private string highString;
	
	private float deltaScore = 1;
	private float deltaGravity = 1;

	private void Awake()
	{
        // Must run before ResetGameOverMenu, which writes the label strings this call sets into
        // the score and gravity texts.
        this.LocalizeObject();
        GameObject container = GameObject.Find("game_over_scores");
        this.hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        this.gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();

        tk2dTextMesh[] texts = container.GetComponentsInChildren<tk2dTextMesh>();
        foreach (tk2dTextMesh text in texts)
        {
            if (text.gameObject.name.StartsWith("gravity_value"))
            {
                this.gravityText = text;
            }
            else if (text.gameObject.name.StartsWith("high_gravity_value"))
            {
                this.highGravityText = text;
            }
            else if (text.gameObject.name.StartsWith("score_value"))
            {
                this.scoreText = text;
            }
            else if (text.gameObject.name.StartsWith("high_score_value"))
            {
                this.highScoreText = text;
            }
        }

        this.ResetGameOverMenu();
	}
	
	public void ResetGameOverMenu()
	{
		score = 0;
		gravity = 0;
		
		scoreToAppend = 0;
		gravityToAppend = 0;
		
		// If none of the three stage checks holds, the best values loaded by the previous reset
		// are kept.
		if (GameManager.isVillage())
		{
			highScore = PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM);
			highGravity = PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM);
		}
		
		if (GameManager.isForrest())
		{
			highScore = PersistentManager.GetBestValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM);
			highGravity = PersistentManager.GetBestValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM);
		}
		
		if (GameManager.isVolcano())
		{
			highScore = PersistentManager.GetBestValue(PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM);
			highGravity = PersistentManager.GetBestValue(PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM);
		}
		
		this.gravityText.text = this.gravityString + " 0"; this.gravityText.Commit();
		this.scoreText.text = this.scoreString + " 0"; this.scoreText.Commit();
	}

    public void SetupHighs()
    {
        // A best value of zero or less hides its text object instead of showing it.
        if (this.highGravity > 0)
        {
            this.highGravityText.text = this.highString + " " + this.highGravity;
            this.highGravityText.Commit();
        } else
        {
            this.highGravityText.gameObject.SetActiveRecursively(false);
        }
		
        if (this.highScore > 0)
        {
            this.highScoreText.text = this.highString + " " + this.highScore;
            this.highScoreText.Commit();
        } else
        {
            this.highScoreText.gameObject.SetActiveRecursively(false);
        }
    }

	public void StartCounting()
	{
		// Points still waiting to be added on the HUD are included, so the final score counts
		// them.
		this.scoreToAppend = this.hudManager.Points + this.hudManager.PointsToAppend;
		this.gravityToAppend = this.hudManager.GravityLevel;
		
		if (GameManager.isVillage())
		{
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM, scoreToAppend, true);
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM, gravityToAppend, true);
		}
		
		if (GameManager.isForrest())
		{
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM, scoreToAppend, true);
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM, gravityToAppend, true);
		}
		
		if (GameManager.isVolcano())
		{
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM, scoreToAppend, true);
			PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM, gravityToAppend, true);
		}
		
		// The count-up is spread over COUNTING_TIME seconds of physics steps; with a fixed step of
		// 0.02 s that is 125 steps.
		float ticks = GameOverManager.COUNTING_TIME / Time.fixedDeltaTime;
		
		Debug.Log("COUNTING_TIME -> " + GameOverManager.COUNTING_TIME);
		Debug.Log("fixedDeltaTime -> " + Time.fixedDeltaTime);
		Debug.Log("Ticks -> " + ticks);
		
		float rawDeltaScore = this.scoreToAppend / ticks;
		Debug.Log("rawDeltaScore -> " + rawDeltaScore);
		// Rounding up gives a positive total at least one unit per step, so it finishes within the
		// step count; with 125 steps, a score of 1001 gives 8.008, rounded up to 9.
		this.deltaScore = Mathf.Ceil(rawDeltaScore);
		Debug.Log("deltaScore -> " + this.deltaScore);
		
		float rawDeltaGravity = this.gravityToAppend / ticks;
		Debug.Log("rawDeltaGravity -> " + rawDeltaGravity);
		this.deltaGravity = Mathf.Ceil(rawDeltaGravity);
		Debug.Log("deltaGravity -> " + this.deltaGravity);
		
	}
	
	private void FixedUpdate()
	{
		if (this.gravityToAppend > 0) {
			float nextAppendValue = this.gravityToAppend - deltaGravity;
			// On the last step the increment overshoots, so the negative remainder is added back.
			// For example, 2 left with a delta of 9 adds 9 + (-7) = 2 and stops exactly at the
			// total.
			if (nextAppendValue < 0) {
				this.gravity = this.gravity + deltaGravity + nextAppendValue;
				this.gravityToAppend = 0;
			} else {
				this.gravity += deltaGravity;
				this.gravityToAppend = nextAppendValue;
			}
			this.gravityText.text = this.gravityString + " " + Convert.ToString(this.gravity);
			this.gravityText.Commit();
		}
		
		// Score counts up the same way as gravity; a total of zero leaves its text at the reset
		// value.
		if (this.scoreToAppend > 0) {
			float nextAppendValue = this.scoreToAppend - deltaScore;
			if (nextAppendValue < 0) {
				this.score = this.score + deltaScore + nextAppendValue;
				this.scoreToAppend = 0;
			} else {
				this.score += deltaScore;
				this.scoreToAppend = nextAppendValue;
			}
			this.scoreText.text = this.scoreString + " " + Convert.ToString(this.score);
			this.scoreText.Commit();
		}
	}

    public void LocalizeObject()
    {
        this.scoreString = "SCORE";
        this.gravityString = "GRAVITY";
        this.highString = "HIGH";

        // In the default locale the fixed English labels above remain and no text objects are
        // changed.
        if (!LocaleManager.NON_DEFAULT) return;

        bool isHD = PortingHelper.isHD();
        LocaleManager.SetText("game_over_text", "game_over", true, isHD? 0.9f : 0.8f);
        LocaleManager.SetText("score_value", "score_3", true, isHD? 0.7f : 0.5f);
        this.scoreString = LocaleManager.GetText("score_3");
        LocaleManager.SetText("gravity_value", "gravity_level", true, isHD? 0.7f : 0.5f);
        this.gravityString = LocaleManager.GetText("gravity_level");
        LocaleManager.SetText("high_score_value", "best_score", true);
        LocaleManager.SetText("high_gravity_value", "high_gravity_value", true);
        // The high prefix used for both best-value texts comes from the high_gravity_value key.
        this.highString = LocaleManager.GetText("high_gravity_value");
	}
}
