/*
 * Builds the episode picker. Three episode pages sit side by side, one screen width apart, and the
 * main camera is tweened sideways to bring one page into view. Awake localizes the labels, places
 * the pages, decides from saved progress whether endless play is open, and then shows or hides
 * each page's lock, hint and best-score texts. episodeOnFocus tracks the page the camera is
 * heading to: the arrow handlers step it, and LoadEpisode reads it to pick the episode before
 * loading the tutorial scene. GoBack, also fired by the Android Escape key, returns to the main
 * menu.
 */
using UnityEngine;

public class EpisodeSelectionManager : MonoBehaviour {
	private Camera camera;
	/// <summary>
	/// The page the camera is on or moving toward. Only NextEpisode and BackEpisode change it, and
	/// it starts at VILLAGE, which matches the x of 0 that BackEpisode uses for that page.
	/// </summary>
	private GameUtils.EpisodeType episodeOnFocus;
	/// <summary>
	/// Set once in Awake from IsEndlessUnlocled. It gates every lock setup method and LoadTutorial.
	/// </summary>
	private bool endlessUnlocked;
	
	// Use this for initialization
	void Awake () {
		camera = GameObject.Find ("main_camera").GetComponent<Camera>();
		episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
		 		
	 	// Locales
		LocalizeObject();
		
		Transform background = GameObject.Find ("background").transform;
		background.localPosition = new Vector3(GScreen.width / 2, GScreen.height / 2, 100);
		PortingHelper.RescaleObjectForNormal(background);
		
		Vector3 rightArrowPos = PortingHelper.GetRightArrowPos();
		Vector3 leftArrowPos = PortingHelper.GetLeftArrowPos();
		
		// HD devices use the one-argument Y_Proportional form, and other devices pass 800f as a
		// second argument. Each page's lantern, image and score box get the same offsets, so the
		// three pages line up.
		Vector3 lanternPos;
		if (PortingHelper.isHD()) {
			lanternPos = new Vector3(0, PortingHelper.Y_Proportional(1100), 5);
		} else {
			lanternPos = new Vector3(0, PortingHelper.Y_Proportional(680, 800f), 5);			
		}
		
		Vector3 imagePos;
		if (PortingHelper.isHD()) {
			imagePos = new Vector3(0, PortingHelper.Y_Proportional(680), 0);
		} else {
			imagePos = new Vector3(0, PortingHelper.Y_Proportional(400, 800f), 0);
		}
		
		Vector3 scorePos;
	    if (PortingHelper.isHD()) {
			scorePos = new Vector3(0, PortingHelper.Y_Proportional(280), 0);
		} else {
			scorePos = new Vector3(0, PortingHelper.Y_Proportional(160, 800f), 0);
		}
				
		// For screen width w, the page roots sit at x = w/2, 3w/2 and 5w/2, one width apart,
		// matching the camera targets 0, w and 2w in MoveCamera. With w = 480 the roots are at
		// 240, 720 and 1200, and the camera moves to 0, 480 and 960.
		GameObject.Find ("village").transform.localPosition = new Vector3(GScreen.width / 2, 0, 0);
		GameObject.Find ("village_lantern").transform.localPosition = lanternPos;
		GameObject.Find ("village_episode_image").transform.localPosition = imagePos;
		// Village is the first page, so it gets only a right arrow. Volcano, the last page, gets
		// only a left one.
		GameObject.Find ("village_right_arrow").transform.localPosition = rightArrowPos; 
		GameObject.Find ("village_score_box").transform.localPosition = scorePos;
		
		
		
		GameObject.Find ("forrest").transform.localPosition = new Vector3(GScreen.width + GScreen.width / 2, 0, 0);
		GameObject.Find ("forrest_lantern").transform.localPosition = lanternPos;
		GameObject.Find ("forrest_episode_image").transform.localPosition = imagePos;
		GameObject.Find ("forrest_right_arrow").transform.localPosition = rightArrowPos;
		GameObject.Find ("forrest_left_arrow").transform.localPosition = leftArrowPos;
		GameObject.Find ("forrest_score_box").transform.localPosition = scorePos;


		GameObject.Find ("volcano").transform.localPosition = new Vector3(2 * GScreen.width + GScreen.width / 2, 0, 0);
		GameObject.Find ("volcano_lantern").transform.localPosition = lanternPos;
		GameObject.Find ("volcano_episode_image").transform.localPosition = imagePos;
		GameObject.Find ("volcano_left_arrow").transform.localPosition = leftArrowPos;
		GameObject.Find ("volcano_score_box").transform.localPosition = scorePos;

		// Must be set before SetupLocks, which reads it for every page.
		endlessUnlocked = IsEndlessUnlocled();
		
		// Runs after LocalizeObject because SetupLocks deactivates text objects, and
		// GameObject.Find only returns active objects, so any localization done afterwards would
		// miss them.
		SetupLocks();
	}
	
	private void Update() {
		// The hardware back key is only handled on Android, once on the frame it goes down.
		if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown (KeyCode.Escape))
            {
                this.GoBack();
            }
        }
	}
	
	private bool IsEndlessUnlocled() {
		// True only when the village level count is exactly 20. Any other value, including a
		// larger one, leaves endless play locked.
		return PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE) == 20;
	}
	
	private void SetupLocks() {
		SetupVillageLock();
		SetupForestLock();
		SetupVolcanoLock();
	}
	
	private void SetupVillageLock() {
		// With endless open, the village page is always drawn unlocked, and a stored lock of -1 or
		// 0 is passed to UnlockEpisode so the saved state agrees. Otherwise only the score labels
		// are hidden and the lock icon stays visible.
		if (endlessUnlocked) {
			GameObject.Find ("village_endless_unlocked_text").SetActiveRecursively(false);
			GameObject.Find ("village_lock").SetActiveRecursively(false);
			GameObject villageBestScoreValueObject = GameObject.Find ("village_best_score_value");
			GameObject villageBestGravityLevelValueObject = GameObject.Find ("village_gravity_level_value");
			
			int lock_ = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM);
		 
			
			
			if (lock_ == -1 || lock_ == 0) {
				PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM);
			}
			
			// tk2dTextMesh needs Commit before the changed text is rebuilt on screen.
			tk2dTextMesh village_best_score_value = villageBestScoreValueObject.GetComponent<tk2dTextMesh>();
			village_best_score_value.text = string.Empty + PersistentManager.GetBestValue(
			          PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM);
			village_best_score_value.Commit();

			tk2dTextMesh village_gravity_level_value = villageBestGravityLevelValueObject.GetComponent<tk2dTextMesh>();
			village_gravity_level_value.text = string.Empty + PersistentManager.GetBestValue(
					  PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM);
			village_gravity_level_value.Commit();
		} else {
			GameObject.Find ("village_best_score_text").SetActiveRecursively(false);
			GameObject.Find ("village_gravity_level_text").SetActiveRecursively(false);
		}
	}
	
	private void SetupForestLock() {
		if (endlessUnlocked) {
			GameObject.Find ("forrest_endless_unlocked_text").SetActiveRecursively(false);
			
			int lock_ = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);
		 
			bool forestUnlocked = false;
			
			
			// A value of -1 triggers UnlockEpisode, but the page is still drawn locked on this
			// visit. Only 1 shows the scores; 0 and any other value stay locked because
			// forestUnlocked starts false.
			if (lock_ == -1) {
				PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);
				forestUnlocked = false;
			} else if (lock_ == 1) {
				forestUnlocked = true;
			} else if (lock_ == 0) {
				forestUnlocked = false;
			}
			
			if (forestUnlocked) {
				GameObject.Find ("forrest_lock").SetActiveRecursively(false);
				GameObject.Find ("forrest_lock_text").SetActiveRecursively(false);
				tk2dTextMesh forest_best_score_value = GameObject.Find ("forrest_best_score_value").GetComponent<tk2dTextMesh>();
				forest_best_score_value.text = string.Empty + PersistentManager.GetBestValue(
				          PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM);
				forest_best_score_value.Commit();
	
				tk2dTextMesh forrest_gravity_level_value = GameObject.Find ("forrest_gravity_level_value").GetComponent<tk2dTextMesh>();
				forrest_gravity_level_value.text = string.Empty + PersistentManager.GetBestValue(
						  PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM);
				forrest_gravity_level_value.Commit();
			} else {
				GameObject.Find ("forrest_best_score_text").SetActiveRecursively(false);
				GameObject.Find ("forrest_gravity_level_text").SetActiveRecursively(false);
			}
		} else {
			// With endless still locked, the lock icon stays, but the lock text is hidden as well,
			// so the endless hint is the only text left on the page.
			GameObject.Find ("forrest_best_score_text").SetActiveRecursively(false);
			GameObject.Find ("forrest_gravity_level_text").SetActiveRecursively(false);
			GameObject.Find ("forrest_lock_text").SetActiveRecursively(false);
		}
		
	}
	private void SetupVolcanoLock() {
		if (endlessUnlocked) {
			
			GameObject.Find ("volcano_endless_unlocked_text").SetActiveRecursively(false);
			int lock_ = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM);
			 
			bool volcanoUnlocked = false;
			
			
			// Same rule as the forest page: -1 is unlocked in storage but drawn locked until the
			// screen is built again, and only 1 shows the scores.
			if (lock_ == -1) {
				PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM);
				volcanoUnlocked = false;
			} else if (lock_ == 1) {
				volcanoUnlocked = true;
			} else if (lock_ == 0) {
				volcanoUnlocked = false;
			}
			
			if (volcanoUnlocked) {
				GameObject.Find ("volcano_lock").SetActiveRecursively(false);
				GameObject.Find ("volcano_lock_text").SetActiveRecursively(false);
				tk2dTextMesh volcano_best_score_value = GameObject.Find ("volcano_best_score_value").GetComponent<tk2dTextMesh>();
				volcano_best_score_value.text = string.Empty + PersistentManager.GetBestValue(
				          PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM);
				volcano_best_score_value.Commit();
	
				tk2dTextMesh volcano_gravity_level_value = GameObject.Find ("volcano_gravity_level_value").GetComponent<tk2dTextMesh>();
				volcano_gravity_level_value.text = string.Empty + PersistentManager.GetBestValue(
						  PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM);
				volcano_gravity_level_value.Commit();
			} else {
				GameObject.Find ("volcano_best_score_text").SetActiveRecursively(false);
				GameObject.Find ("volcano_gravity_level_text").SetActiveRecursively(false);
			}
		} else {
			GameObject.Find ("volcano_best_score_text").SetActiveRecursively(false);
			GameObject.Find ("volcano_gravity_level_text").SetActiveRecursively(false);
			GameObject.Find ("volcano_lock_text").SetActiveRecursively(false);
		}
		
	}
	
	
	public void GoBack() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		Application.LoadLevel (PortingHelper.GetLevelId("main_menu"));
	}
	
	/// <summary>
	/// The whip sound plays even on the last page, where the focus and the camera stay put.
	/// </summary>
	public void NextEpisode() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			// MoveCamera takes an absolute x, so a tap during a running slide retargets it to the
			// right page.
			MoveCamera(GScreen.width);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
			MoveCamera(GScreen.width * 2);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			
		}
	}
	
	public void BackEpisode() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			MoveCamera(GScreen.width);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
			MoveCamera(0);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			
		}
	}
	
	private void MoveCamera(float moveAmount) {
		// Tweens only the camera's x position, to the absolute target, over 0.6 seconds. iTween
		// sends the onComplete message to the camera object.
		iTween.MoveTo(camera.gameObject, iTween.Hash("time", 0.6,
			                                         "x", moveAmount,
													 "onComplete", "GoBackComplete"));
	}
	
	
	public void LoadTutorial() {
		// Acts only when endless play is open, and always starts the village episode, whatever
		// page is in focus.
		if (!endlessUnlocked) {
			return;
		}
		 
		// iTween.Stop with no arguments halts every running tween. A failure here is only logged,
		// so the scene load below still happens.
		try {
    		iTween.Stop();
		} catch (System.Exception) {
			Debug.LogError("Failed to stop itween");
		}
			
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
		Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		
	}
	
	public void LoadEpisode() {
		try {
    		iTween.Stop();
		} catch (System.Exception) {
			Debug.LogError("Failed to stop itween");
		}
		
		// These checks read PersistentManager's ENDLESS_*_UNLOCKED flags, not endlessUnlocked or
		// the stored locks. If the focused episode's flag is false, nothing loads. Every branch
		// loads the same tutorial scene; only GameManager.Episode differs.
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE && PersistentManager.ENDLESS_VILLAGE_UNLOCKED) {
			MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
			GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
			Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST && PersistentManager.ENDLESS_FORREST_UNLOCKED) {
			MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
			GameManager.Episode = GameUtils.EpisodeType.FOREST;
			Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO && PersistentManager.ENDLESS_VOLCANO_UNLOCKED) {
			MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
			GameManager.Episode = GameUtils.EpisodeType.VOLCANO;
			Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		}
		
	}
	
	private void LocalizeObject() {
		// With the default locale, the scene's own labels are kept and nothing below runs.
		if (!LocaleManager.NON_DEFAULT) {
			return;
		}	
		
		bool isHd = PortingHelper.isHD();
		
		GameObject village = GameObject.Find ("village");
	    GameObject forest = GameObject.Find ("forrest");
	    GameObject volcano = GameObject.Find ("volcano");

		// Page labels are scaled 1.0 on HD and 0.7 otherwise. The score box texts use smaller
		// pairs, such as 0.5 and 0.4.
		LocaleManager.ReplaceLabelToTextForChild(village, "label",
		                                         "label_txt", "village", isHd? 1.0f : 0.7f);
		LocaleManager.ReplaceLabelToTextForChild(forest, "label",
		                                         "label_txt", "forest", isHd? 1.0f : 0.7f);
		LocaleManager.ReplaceLabelToTextForChild(volcano, "label",
		                                         "label_txt", "volcano", isHd? 1.0f : 0.7f);
	 
	    LocaleManager.SetTextForChild(village, "easy", "easy", true, isHd? 1.0f : 0.7f);
	    LocaleManager.SetTextForChild(forest, "medium", "medium", true, isHd? 1.0f : 0.7f);
	    LocaleManager.SetTextForChild(volcano, "hard", "hard", true, isHd? 1.0f : 0.7f);
		
		// Score boxes.
		GameObject village_score_box = GameObject.Find("village_score_box");
		GameObject forest_score_box = GameObject.Find("forrest_score_box");
		GameObject volcano_score_box = GameObject.Find("volcano_score_box");
		
	    LocaleManager.SetTextForChild(village_score_box, "village_best_score_text", "best_score", true, isHd? 0.5f : 0.4f);
	    LocaleManager.SetTextForChild(village_score_box, "village_gravity_level_text", "gravity_level", true, isHd? 0.5f : 0.4f);
		
	    
		LocaleManager.SetTextForChild(village_score_box, "village_endless_unlocked_text", "unlock_endless", true, isHd? 0.6f : 0.4f);
		LocaleManager.SetTextForChild(forest_score_box, "forrest_best_score_text", "best_score", true, isHd? 0.5f : 0.4f);
	    LocaleManager.SetTextForChild(forest_score_box, "forrest_gravity_level_text", "gravity_level", true, isHd? 0.5f : 0.4f);
		// Korean text gets smaller lock texts: 0.4 or 0.3 instead of 0.45 or 0.35.
		if (LocaleManager.KR) {
	    	LocaleManager.SetTextForChild(forest_score_box, "forrest_lock_text", "unlock_forest_txt", true, isHd? 0.4f : 0.3f);
		} else {
			LocaleManager.SetTextForChild(forest_score_box, "forrest_lock_text", "unlock_forest_txt", true, isHd? 0.45f : 0.35f);			
		}
	    LocaleManager.SetTextForChild(forest_score_box, "forrest_endless_unlocked_text", "unlock_endless", true, isHd? 0.6f : 0.4f);
		LocaleManager.SetTextForChild(volcano_score_box, "volcano_best_score_text", "best_score", true, isHd? 0.5f : 0.4f);
	    LocaleManager.SetTextForChild(volcano_score_box, "volcano_gravity_level_text", "gravity_level", true, isHd? 0.5f : 0.4f);
		if (LocaleManager.KR) {
	    	LocaleManager.SetTextForChild(volcano_score_box, "volcano_lock_text", "unlock_volcano_txt", true, isHd? 0.4f : 0.3f);
		} else {
 	    	LocaleManager.SetTextForChild(volcano_score_box, "volcano_lock_text", "unlock_volcano_txt", true, isHd? 0.45f : 0.35f);
		}
	    LocaleManager.SetTextForChild(volcano_score_box, "volcano_endless_unlocked_text", "unlock_endless", true, isHd? 0.6f : 0.4f);
	}
}
