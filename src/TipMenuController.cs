/*
 * Shows one tutorial tip panel chosen by TipType. Awake parks the panel off screen, and Start
 * localizes its texts and hides the three tip panels that do not match, so TipType must be set
 * before Start. Show slides the panel in, and TipExit slides it out and destroys it.
 */
using UnityEngine;

public class TipMenuController : MonoBehaviour
{
    public enum Tip
    {
        TOUCH,
        SPIKES,
        PADDLE,
        LANTERN
    };
	
    /// <summary>
    /// Defaults to TOUCH, the first enum value, when never set.
    /// </summary>
    private TipMenuController.Tip _tip;

    public TipMenuController.Tip TipType
    {
        get
        {
            return this._tip;
        }
        set
        {
            this._tip = value;
        }
    }

	private void Awake()
    {
    	Hide();
   	}

    /// <summary>
    /// Each branch hides the other three panels. The touch panel is looked up only when it is to be
    /// hidden, so a TOUCH tip never needs it.
    /// </summary>
    private void Start()
    {
        this.LocalizeObject();

        GameObject lantern_tip = GameUtils.FindChild(gameObject, "lantern_tip", false);
        GameObject paddle_tip = GameUtils.FindChild(gameObject, "paddle_tip", false);
        GameObject spikes_tip = GameUtils.FindChild(gameObject, "spikes_tip", false);

        if (this.TipType == Tip.TOUCH)
        {
            lantern_tip.SetActiveRecursively(false);
            paddle_tip.SetActiveRecursively(false);
            spikes_tip.SetActiveRecursively(false);
        }
        else if (this.TipType == Tip.PADDLE)
        {
            lantern_tip.SetActiveRecursively(false);
            GameObject touch_tip = GameUtils.FindChild(gameObject, "touch_tip", false);
            touch_tip.SetActiveRecursively(false);
            spikes_tip.SetActiveRecursively(false);
        }
        else if (this.TipType == Tip.LANTERN)
        {
            paddle_tip.SetActiveRecursively(false);
            GameObject touch_tip = GameUtils.FindChild(gameObject, "touch_tip", false);
            touch_tip.SetActiveRecursively(false);
            spikes_tip.SetActiveRecursively(false);
        }
        else if (this.TipType == Tip.SPIKES)
        {
            paddle_tip.SetActiveRecursively(false);
            GameObject touch_tip = GameUtils.FindChild(gameObject, "touch_tip", false);
            touch_tip.SetActiveRecursively(false);
            lantern_tip.SetActiveRecursively(false);
        }
    }

    private void Update()
    {
    }
	
	/// <summary>
	/// Exit action for the tip: slides the panel out, then destroys it.
	/// </summary>
	public void TipExit()
	{
		MoveAwayAndDestroy();
	}
	
	/// <summary>
	/// Slides to the screen centre in 0.5 s regardless of the time scale.
	/// </summary>
	public void Show(){
        Vector3 screenCenter = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0);
		iTween.MoveTo(gameObject,iTween.Hash("x", screenCenter.x, "y", screenCenter.y, "z", screenCenter.z, "time", 0.5f, "ignoretimescale", true, "oncomplete","LevelMenuShown"));
	}

    /// <summary>
    /// Places the panel off the right edge with no animation.
    /// </summary>
    public void Hide()
    {
        Vector3 outsideScreen = new Vector3(GScreen.width * 2f, GScreen.height / 2f, 0);
        transform.position = outsideScreen;
    }
	
	/// <summary>
	/// After a 0.5 s slide to twice the screen width, MovedAway is called on this object by name
	/// and destroys it.
	/// </summary>
	public void MoveAwayAndDestroy(){
		iTween.MoveTo(gameObject,iTween.Hash("x", GScreen.width * 2f, "ignoretimescale", true, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete","MovedAway"));
	}
	
	private void MovedAway(){
		Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// Replaces the tip texts only for a non-default locale; all four headers share the same key.
	/// </summary>
	public void LocalizeObject()
	{
		if(!LocaleManager.NON_DEFAULT)
		{
			return;
		}
        
        Transform[] gameObjs = this.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform currentObj in gameObjs)
        {
	        LocaleManager.SetTextWithTransform(currentObj, "lantern_tip_header", "tutorial", true);
	        LocaleManager.SetTextWithTransform(currentObj, "paddle_tip_header", "tutorial", true);
	        LocaleManager.SetTextWithTransform(currentObj, "spikes_tip_header", "tutorial", true);
	        LocaleManager.SetTextWithTransform(currentObj, "touch_tip_header", "tutorial", true);
	        LocaleManager.SetTextWithTransform(currentObj, "paddle_tip_txt", "tilt_phone", true);
	        LocaleManager.SetTextWithTransform(currentObj, "spikes_tip_txt", "avoid_spikes", true);
	        LocaleManager.SetTextWithTransform(currentObj, "touch_tip_txt", "tap_to_jump", true);
		}
	}
}
