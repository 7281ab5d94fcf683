/*
 * Shows a "+N" points label that applies the platform font scale on start, rises a tenth of the
 * screen height over 0.5 s, then destroys itself through the iTween completion callback. Points
 * must be set before Start runs, because the text is written only there.
 */
using UnityEngine;

public class FlyingPointsController : MonoBehaviour
{
	private int _points;
	private tk2dTextMesh pointsText;
	private float fontScale;
	
	public int Points
	{
		get {  return _points; }
		set { _points = value; }
	}
	
	private void Start()
	{
		pointsText = this.GetComponent<tk2dTextMesh>();
		this.pointsText.text = "+" + Points.ToString();
		this.pointsText.Commit();
		
		fontScale = PortingHelper.GetFontScale();
		if (fontScale != 1)
		{
			gameObject.transform.localScale = new Vector3(fontScale, fontScale, fontScale);
		}
		
		this.MoveUp();
	}
	
	private void ScaleToNormal()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.fontScale, "y", this.fontScale, "z", this.fontScale, "time", 0.2, "easetype", iTween.EaseType.easeInQuart, "onComplete", "MoveUp"));
	}
	
	private void MoveUp()
	{
        float y = this.transform.position.y + GScreen.height / 10f;
        iTween.MoveTo(this.gameObject, iTween.Hash("y", y, "time", 0.5, "onComplete", "DestroyObject", "easetype", iTween.EaseType.linear));
	}
	
    private void DestroyObject()
	{
        Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update()
	{
	}
}
