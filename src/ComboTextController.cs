/*
 * Shows a combo popup. On start it fills a title text and a "+N!" points text, then places itself
 * at the horizontal screen center near the ninja's height. It grows to 1.5 times its font scale,
 * then drifts upward and destroys itself when the move ends. ComboText and Points must be set
 * after instantiation and before Start runs, since Start reads them only once.
 */
using System;
using UnityEngine;

public class ComboTextController : MonoBehaviour
{
	private int _points;
	private string _comboText;
	
	private tk2dTextMesh comboText;
	private tk2dTextMesh comboPoints;
	
	private float fontScale;

    private IngameMusicStore ingameMusic;
	
	public int Points
	{
		get {  return _points; }
		set { _points = value; }
	}
	
	public string ComboText
	{
		get {  return _comboText; }
		set { _comboText = value; }
	}
	
	private void Start()
	{
        LocalizeObject();

        ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();

        tk2dTextMesh[] texts = this.GetComponentsInChildren<tk2dTextMesh>();
        string prefix;
        if (PortingHelper.isHD())
        {
            prefix = "combo_text";
        } else
        {
            prefix = "combo_text_normal";
        }
		foreach (tk2dTextMesh t in texts)
		{
            // HD builds match children named with the "combo_text" prefix and other builds
            // "combo_text_normal". The child starting with "combo_points" receives the points
            // text.
            if (t.name.StartsWith(prefix))
			{
                this.comboText = t;
            }
            else if (t.name.StartsWith("combo_points"))
            {
                this.comboPoints = t;
            }
        }

        this.comboText.text = this.ComboText;
		if (LocaleManager.NON_DEFAULT)
		{
            this.comboText.scale = new Vector3(0.45f, 0.45f, 0.45f);
		}

        this.comboText.Commit();
        this.comboPoints.text = "+" + Points.ToString() + "!";
        this.comboPoints.Commit();
		
		fontScale = PortingHelper.GetComboFontScale();
		if (fontScale != 1)
		{
			gameObject.transform.localScale = new Vector3(fontScale, fontScale, fontScale);
		}
		
		Vector3 ninjaPos = Vector3.zero;
		float x = GScreen.width/2f;
		float y;
		float z = 0;
		
		GameObject ninja = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
		// If no object carries the ninja tag, FindWithTag returns null and reading its transform
		// throws, so the popup falls back to mid-screen height.
		try
		{
			y = ninja.transform.position.y;
			// The height is clamped between a third of the screen and nine tenths of it; with a
			// screen height of 900 that range is 300 to 810.
			if (y < GScreen.height / 3f)
			{
				y = GScreen.height / 3f;
			} else if (y > GScreen.height - GScreen.height / 10f)
			{
				y = GScreen.height - GScreen.height / 10f;
			}
        } catch (Exception)
        {
        	y = GScreen.height/2f;
        }
		
		ninjaPos = new Vector3(x, y, z);
		this.transform.position = ninjaPos;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.fontScale * 1.5, "y", this.fontScale * 1.5, "z", this.fontScale * 1.5, "time", 0.2, "easetype", iTween.EaseType.easeOutQuad));
		
		this.MoveUp();
	}
	
	private void ScaleToNormal()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.fontScale, "y", this.fontScale, "z", this.fontScale, "time", 0.2, "easetype", iTween.EaseType.easeInQuad));
	}
	
	private void MoveUp()
	{
        float y = this.transform.position.y + GScreen.height / 6f;
        // Starts after a 0.5 s delay and rises a sixth of the screen height over 0.4 s. iTween
        // then invokes DestroyObject by name on this object.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", y, "delay", 0.5, "time", 0.4, "onComplete", "DestroyObject", "easetype", iTween.EaseType.linear));
	}
	
    private void DestroyObject()
	{
        Destroy(this.gameObject);
	}

    private void LocalizeObject()
    {
        if (!LocaleManager.NON_DEFAULT) return;

        LocaleManager.SetText(this.gameObject, "empty", true);
    }
}
