/*
 * Builds a campaign selection screen that places three episode panels side by side, one screen
 * width apart, and slides the camera between them. The static episodeOnFocus is read in Awake to
 * snap the camera and pick the header, so the screen reopens on the last focused episode. Awake
 * fills each panel with a grid of level items, then positions backgrounds, header and arrows. The
 * arrow handlers change the focus, tween the camera and refresh the header. LoadLevel, called from
 * a level item, publishes the chosen level through GameManager.Level and loads the scene for the
 * focused episode.
 */
using UnityEngine;

public class CampaignSelectionManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value when scenes change; MoveCameraNow, SetHeader, the arrow
	/// handlers and LoadLevel all read it.
	/// </summary>
	public static GameUtils.EpisodeType episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
	
	Camera camera;
	public GameObject levelItemPrefab;

	GameObject villageGrey;
	GameObject villageLabel;
	
	GameObject forestGrey;
	GameObject forestLabel;
	
	GameObject volcanoGrey;
	GameObject volcanoLabel;

	GameObject episodeText;

	void Awake()
	{
		// The camera must be found before MoveCameraNow, which reads camera.transform.
		camera = GameObject.Find("main_camera").GetComponent<Camera>();
		MoveCameraNow();

		GameObject header = GameUtils.FindChild(gameObject,"campaign_header");
		villageGrey = GameUtils.FindChild(header,"village_grey");
		forestGrey = GameUtils.FindChild(header,"forest_grey");
		volcanoGrey = GameUtils.FindChild(header,"volcano_grey");
		villageLabel = GameUtils.FindChild(header,"village_label");
		forestLabel = GameUtils.FindChild(header,"forest_label");
		volcanoLabel = GameUtils.FindChild(header,"volcano_label");

		// On the 600x1024 layout the header is shrunk to 85% and the ad is hidden.
		if (PortingHelper.Is600x1024())
		{
			header.transform.localScale = new Vector3(.85f,.85f,.85f);
			AdManager.HideAd(true);
		}

		// With a non-default locale the three fixed label objects are hidden and SetHeader writes
		// into episode_txt instead; otherwise episodeText stays unassigned and SetHeader never
		// touches it.
		if (LocaleManager.NON_DEFAULT)
		{
			bool isHD = PortingHelper.isHD();
			
			episodeText = GameUtils.FindChild(header,"episode_txt");
			
			villageLabel.active = false;
			forestLabel.active = false;
			volcanoLabel.active = false;
		}

		// Panel k is centered at k*width + width/2; with a 480-wide screen the grids center on
		// 240, 720 and 1200.
		BuildLevelGrids(GScreen.width/2f, GameUtils.EpisodeType.VILLAGE);
		BuildLevelGrids(GScreen.width + GScreen.width/2f, GameUtils.EpisodeType.FOREST);
		BuildLevelGrids(2* GScreen.width + GScreen.width/2f, GameUtils.EpisodeType.VOLCANO);

		Transform backgroundTransform = GameObject.Find("background").transform;
		backgroundTransform.localPosition = new Vector3(GScreen.width/2f, GScreen.height/2f, 100);
		
		PortingHelper.RescaleObjectForNormal(backgroundTransform);
		
		GameObject.Find("campaign_header").transform.localPosition = new Vector3(GScreen.width/2f, PortingHelper.Y_Proportional(770f,854f),5f);

		// The panels use the same centers as the grids above, so each grid sits over its own
		// panel.
		GameObject.Find("village").transform.localPosition = new Vector3(GScreen.width/2f, 0 ,0);
		GameObject.Find("forrest").transform.localPosition = new Vector3(GScreen.width + GScreen.width/2f, 0 ,0);
		GameObject.Find("volcano").transform.localPosition = new Vector3(2*GScreen.width + GScreen.width/2f, 0 ,0);
		
		// Both arrows share one y and have mirrored x values, so each panel's arrows sit
		// symmetrically about its center.
		Vector3 rightArrowPos = new Vector3(PortingHelper.X_Proportional(210f,480f),PortingHelper.Y_Proportional(340f,800f),0);
		Vector3 leftArrowPos = new Vector3(PortingHelper.X_Proportional(-210f,480f),PortingHelper.Y_Proportional(340f,800f),0);

		GameObject.Find("village_right_arrow").transform.localPosition = rightArrowPos;
		GameObject.Find("forrest_left_arrow").transform.localPosition = leftArrowPos;
		GameObject.Find("forrest_right_arrow").transform.localPosition = rightArrowPos;
		GameObject.Find("volcano_left_arrow").transform.localPosition = leftArrowPos;

		// Runs last because it needs the grey and label objects found above.
		SetHeader(episodeOnFocus);
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		// The Android back key (Escape) leaves for the mode selection scene.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
			}
		}
	}
	
	/// <summary>
	/// Shows only the given episode without its grey overlay and greys the other two, then either
	/// writes the localized episode name or shows that episode's label alone. Any other episode
	/// value changes nothing.
	/// </summary>
	private void SetHeader(GameUtils.EpisodeType episodeType)
	{
		if (episodeType == GameUtils.EpisodeType.VILLAGE)
		{
			villageGrey.active = false;
			forestGrey.active = true;
			volcanoGrey.active = true;
			
			if (LocaleManager.NON_DEFAULT)
			{
				LocaleManager.SetText(episodeText,"village",true);
			}
			else
			{
				villageLabel.active = true;
				forestLabel.active = false;
				volcanoLabel.active = false;
			}
		}
		else if (episodeType == GameUtils.EpisodeType.FOREST)
		{
			villageGrey.active = true;
			forestGrey.active = false;
			volcanoGrey.active = true;
			
			
			if (LocaleManager.NON_DEFAULT)
			{
				LocaleManager.SetText(episodeText,"forest",true);
			}
			else
			{
				villageLabel.active = false;
				forestLabel.active = true;
				volcanoLabel.active = false;
			}
		}
		else if (episodeType == GameUtils.EpisodeType.VOLCANO)
		{
			villageGrey.active = true;
			forestGrey.active = true;
			volcanoGrey.active = false;
			
			if (LocaleManager.NON_DEFAULT)
			{
				LocaleManager.SetText(episodeText,"volcano",true);
			}
			else
			{
				villageLabel.active = false;
				forestLabel.active = false;
				volcanoLabel.active = true;
			}
		}
	}
	
	/// <summary>
	/// Lays out 20 level items in 5 rows of 4, numbered 1 to 20 left to right from the top row
	/// down. The first episodeLocks numbers are unlocked and get their saved star count.
	/// </summary>
	private void BuildLevelGrids(float centerPoint, GameUtils.EpisodeType episodeType)
	{
		int episodeLocks = PersistentManager.GetEpisodeLevelLocks(episodeType);

		// The top row sits at two thirds of the screen height and each next row is levelDown
		// lower.
		float panelBase = GScreen.height * 2f/3f;

		float levelDown;
		float levelSide;

		// HD screens get wider spacing: 150 between rows and 120 between columns, against 100 and
		// 85.
		if (PortingHelper.isHD())
		{
			levelDown = 150;
			levelSide = 120;
		}
		else
		{
			levelDown = 100;
			levelSide = 85;
		}
		
		int levelNum = 0;
		for (int i = 0; i < 5; i++)
		{
			float yPos = panelBase - (i * levelDown);
			for (int j = 0; j < 4; j++)
			{
				float xPos = 0;
				// Columns are symmetric about centerPoint, one levelSide apart; for centerPoint
				// 240 and levelSide 85 the x values are 112.5, 197.5, 282.5 and 367.5.
				if (j == 0)
				{
					xPos = centerPoint - (levelSide/2) - levelSide;
				}
				else if (j == 1)
				{
					xPos = centerPoint - (levelSide/2);
				}
				else if (j == 2)
				{
					xPos = centerPoint + (levelSide/2);
				}
				else if (j == 3)
				{
					xPos = centerPoint + (levelSide/2) + levelSide;
				}
				
				Vector3 itemPos = new Vector3(xPos, yPos, 0);
				
				// Incremented before use, so the first item is level 1.
				levelNum++;
				// The properties below are set right after instantiation; LevelItemController
				// reads them in Start, which Unity runs later, so they are in place by then.
				GameObject newLevelItem = Instantiate(levelItemPrefab, itemPos, Quaternion.identity) as GameObject;
				
				LevelItemController itemController = newLevelItem.GetComponent<LevelItemController>();
				itemController.LevelNum = levelNum;
				
				// With episodeLocks 5, levels 1 to 5 are unlocked and 6 to 20 locked; with 0 every
				// item is locked. Locked items keep the default StarsNum of 0.
				if (levelNum <= episodeLocks)
				{
					itemController.Locked = false;
					
					LevelResults results = PersistentManager.GetLevelResults(episodeType, levelNum);
					// A level with no saved results shows zero stars.
					if (results != null)
					{
						itemController.StarsNum = results.Stars;
					}
					else
					{
						itemController.StarsNum = 0;
					}
				}
				else
				{
					itemController.Locked = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the focus village to forest to volcano and tweens the camera to x = width or 2*width.
	/// On volcano the focus stays, but the sound still plays and the header is refreshed.
	/// </summary>
	public void NextEpisode()
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1);
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
		{
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			MoveCamera(GScreen.width);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
		{
			episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
			MoveCamera(GScreen.width * 2);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
		{
		}
		
		SetHeader(episodeOnFocus);
	}
	
	/// <summary>
	/// Mirror of NextEpisode: volcano goes to forest (x = width) and forest to village (x = 0).
	/// </summary>
	public void BackEpisode()
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1);
		if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
		{
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			MoveCamera(GScreen.width);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
		{
			episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
			MoveCamera(0);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
		{
			//never happens !!!
			Debug.Log("NEVER HAPPENS !!!");
		}
		
		SetHeader(episodeOnFocus);
	}
	
	/// <summary>
	/// Called with the pressed item's number. The level from LevelDictionary is stamped with the
	/// focused episode and stored in the static GameManager.Level so the next scene can read it.
	/// </summary>
	public void LoadLevel(int levelNum)
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1);
		Debug.Log("LoadLevel num -> " + levelNum + " | Episode -> " + episodeOnFocus);
		
		Level level = LevelDictionary.GetLevel(levelNum, episodeOnFocus);
		level.Episode = episodeOnFocus;

		GameManager.Level = level;

		if (level.CollectType == LevelDef.Collect.ALL_ITEMS)
		{
			// For collect-all levels the target becomes the live item count. A result of -1 keeps
			// the level's own ValuesToCollect.
			int totalItemCount = GameUtils.GetAllItemsCount(level.AllItemsType);
			if (totalItemCount != -1)
			{
				level.ValuesToCollect = totalItemCount;
			}
		}

		// Each episode has its own game scene; the village levels load the "tutorial" scene.
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
		{
			Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
		{
			Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
		{
			Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
		}
	}
	
	public void GoBack()
	{
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1);
		Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
	}
	
	/// <summary>
	/// Tweens the camera to the given x over 0.6 seconds; only the x target is passed to iTween.
	/// </summary>
	private void MoveCamera(float moveAmount)
	{
		iTween.MoveTo(camera.gameObject, iTween.Hash("time", .6f, "x", moveAmount));
	}
	
	/// <summary>
	/// Snaps the camera to the focused episode's x (0, width or 2*width) without animation, keeping
	/// y and z.
	/// </summary>
	private void MoveCameraNow()
	{
		Vector3 vec = camera.transform.position;
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
		{
			camera.transform.position = new Vector3(0,vec.y,vec.z);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
		{
			camera.transform.position = new Vector3(GScreen.width,vec.y,vec.z);
		}
		else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
		{
			camera.transform.position = new Vector3(GScreen.width*2,vec.y,vec.z);
		}
	}
}
