/*
 * Drives one level button in the campaign grid. CampaignSelectionManager sets LevelNum, Locked and
 * StarsNum after instantiating it, and Start reads them once to write the number, tint a locked
 * item and dim the stars not earned. A press forwards the level number to the manager's LoadLevel
 * only when the item is unlocked.
 */
using UnityEngine;

public class LevelItemController : MonoBehaviour
{
	private int _levelNum;
	private bool _locked;
	private int _starsNum;

	/// <summary>
	/// Shared by all items; lockedStarColor tints both every star of a locked level and the
	/// unearned stars of an unlocked one.
	/// </summary>
	private static Color lockedColor = new Color(.17254902f,.07450981f, .07450981f, .39215687f);
	private static Color lockedStarColor = new Color(.17254902f,.07450981f, .07450981f, .27450980f);
	private static Color lockedLevelNumColor = new Color(1,1f, 1f, .6274510f);

	public int LevelNum
	{
		get { return _levelNum; }
		set { _levelNum = value; }
	}
	
	public bool Locked
	{
		get { return _locked; }
		set { _locked = value; }
	}
	
	public int StarsNum
	{
		get { return _starsNum; }
		set { _starsNum = value; }
	}

	tk2dTextMesh levelNumText;
	CampaignSelectionManager campaignSelectionManager;

	void Awake()
	{
		// The manager is looked up as a component of the "main_camera" object.
		campaignSelectionManager = GameObject.Find("main_camera").GetComponent<CampaignSelectionManager>();
		tk2dButton button = GetComponentInChildren<tk2dButton>();

		// Points the child button's targetObject at this item.
		GetComponentInChildren<tk2dButton>().targetObject = this.gameObject;
	}


	void Start()
	{
		levelNumText = GetComponentInChildren<tk2dTextMesh>();
		levelNumText.text = "" + LevelNum;
		levelNumText.Commit();
		
		GameObject stars = GameUtils.FindChild(gameObject,"stars");
		
		tk2dSprite star1 = GameUtils.FindChild(stars,"star1").GetComponent<tk2dSprite>();
		tk2dSprite star2 = GameUtils.FindChild(stars,"star2").GetComponent<tk2dSprite>();
		tk2dSprite star3 = GameUtils.FindChild(stars,"star3").GetComponent<tk2dSprite>();
		
		if (Locked)
		{
			GameObject levelImage = GameUtils.FindChild(gameObject,"level_image");
			levelImage.GetComponent<tk2dSprite>().color = lockedColor;
			
			levelNumText.color = lockedLevelNumColor;
			levelNumText.Commit();
			
			star1.color = lockedStarColor;
			star2.color = lockedStarColor;
			star3.color = lockedStarColor;
		}
		else
		{
			// Stars beyond StarsNum are dimmed, so 1 dims star2 and star3 and 3 dims none; a value
			// outside 0 to 3 leaves all three undimmed.
			if (StarsNum == 0)
			{
				star1.color = lockedStarColor;
				star2.color = lockedStarColor;
				star3.color = lockedStarColor;
			}
			else if (StarsNum == 1)
			{
				star2.color = lockedStarColor;
				star3.color = lockedStarColor;
			}
			else if (StarsNum == 2)
			{
				star3.color = lockedStarColor;
			}
			else if (StarsNum == 3)
			{

			}
		}			
	}
	
	void Update()
	{
		
	}
	
	public void LoadLevel()
	{
		// A press on a locked item does nothing.
		if (!Locked)
		{
			campaignSelectionManager.LoadLevel(LevelNum);
		}
	}
}
