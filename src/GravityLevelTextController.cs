/*
 * Plays the gravity-level announcement as a chain of iTween callbacks. The label starts half a
 * screen off the left edge, slides to the center, updates the HUD's gravity level and pulses the
 * gravity_level display. It then swells and shrinks, whips off past the right edge, tells the game
 * manager it was shown, and destroys itself. GravityLevel must be set before Start, which writes
 * it into the text once.
 */
using UnityEngine;

public class GravityLevelTextController : MonoBehaviour
{
	private int _gravityLevel;

    private GameManager gameManager;
    private HudManager hudManager;
    private float normalScale;
	
	public int GravityLevel
	{
		get {  return _gravityLevel; }
		set { _gravityLevel = value; }
	}

    private void Awake()
    {
        LocalizeObject();

        this.gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();
        this.hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        // The platform font scale serves as the initial scale, the base for the 1.5x swell, and
        // the size the label returns to.
        this.normalScale = PortingHelper.GetGravityLevelFontScale();
        if (this.normalScale != 1)
        {
            this.transform.localScale = new Vector3(this.normalScale, this.normalScale, this.normalScale);
        }
    }

    private void Start()
    {
        tk2dTextMesh[] texts = this.GetComponentsInChildren<tk2dTextMesh>();
        foreach (tk2dTextMesh t in texts)
        {
            if (t.name == "gravity_level_text")
            {
                t.text = "" + this.GravityLevel;
                t.Commit();
            }
        }
		
        this.PlayText();
    }

    public void ResetPosition()
    {
        // Half a screen left of the origin and centered vertically, so the label enters from off
        // screen.
        this.transform.position = new Vector3(-GScreen.width / 2f, GScreen.height / 2f, 0);
    }

    public void PlayText()
    {
        this.ResetPosition();
        iTween.MoveTo(this.gameObject, iTween.Hash("x", GScreen.width / 2f, "time", 0.7, "easetype", iTween.EaseType.easeInQuint, "onComplete", "OnCenter"));
    }

    private void OnCenter()
    {
        this.hudManager.SetGravityLevel(this.GravityLevel);
        GameObject.Find("gravity_level").GetComponent<GravityLevelScaler>().DoScale();
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.normalScale * 1.5, "y", this.normalScale * 1.5, "z", this.normalScale * 1.5, "time", 0.4, "onComplete", "ScaleToNormal"));
    }

    private void ScaleToNormal()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.normalScale, "y", this.normalScale, "z", this.normalScale, "time", 0.3, "onComplete", "GoAway"));
    }

    private void GoAway()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", GScreen.width * 2f, "time", 1, "easetype", iTween.EaseType.easeOutQuint, "onComplete", "PlayFinished"));
    }

    private void PlayFinished()
    {
        // GravityLevelTextShown is reached only at the end of the whole sequence, after the exit
        // move completes.
        this.gameManager.GravityLevelTextShown();
        Destroy(this.gameObject);
    }

    private void LocalizeObject()
    {
        if (!LocaleManager.NON_DEFAULT) return;

        LocaleManager.SetText(this.gameObject, "gravity_level", true, 0.5f);
    }
}
