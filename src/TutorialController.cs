/*
 * Runs the how-to-play screen. Panels sit side by side, one screen width apart, and each Next
 * press tweens the camera one width to the right, then restarts the lantern label when the tween
 * ends. Awake localizes texts, hides the banner ad, lays out the panels and picks the starting
 * page from the game type. In endless mode a choose-controls page comes first, and the player's
 * steer choice decides which first panel is kept. NextTutorial and MoveCamera share the current
 * page and the offset field, and PlayGame and GoBack leave the scene by loading a level chosen by
 * game type and episode.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// Pages in the order they are shown; NextTutorial only ever moves one step forward through
	/// them.
	/// </summary>
	public enum TutorialScreen
	{
		CHOOSE_CONTROLS,
		TUTORIAL_1,
		TUTORIAL_2,
		TUTORIAL_3,
		TUTORIAL_4
	}

	/// <summary>
	/// Camera on this same object; MoveCamera tweens its x, and its object is where iTween sends
	/// the completion callback.
	/// </summary>
	Camera camera;

	/// <summary>
	/// Current page; NextTutorial reads it to pick the next camera x and then advances it.
	/// </summary>
	TutorialScreen tutorialScreen;

	LanternLabelController lanternLabelController;

	/// <summary>
	/// Horizontal shift of all tutorial panels: one screen width in endless mode, where the
	/// choose-controls page fills the first slot, and 0 otherwise. With a width of 480, tutorial_2
	/// sits at 480+480+240 = 1200 in endless mode and at 720 otherwise.
	/// </summary>
	float offset;

	/// <summary>
	/// Markers for the touch and tilt options, assigned only in endless mode; SetPaddleOn and
	/// SetTouchOn use them, so those calls need that mode.
	/// </summary>
	GameObject onLeft;
	GameObject onRight;

	/// <summary>
	/// Localizing has to run first, because GameObject.Find only returns active objects and the
	/// steps below deactivate choose_controls and one of the first panels, so a later lookup of
	/// them would return null.
	/// </summary>
	void Awake() {
		// to localize menu objects and change objects for non english locales.
		LocalizeObject();

		// Showing and Hiding Ad
		AdManager.HideAd(true);

		camera = GetComponent<Camera>();
		lanternLabelController = GameObject.Find( "tutorial_lantern").GetComponent<LanternLabelController>();

		// Background is centred on screen at z 100, behind the panels placed at z 0.
		Transform background = GameObject.Find( "background" ).transform;
		background.localPosition = new Vector3(GScreen.width/2, GScreen.height/2, 100.0f);
		PortingHelper.RescaleObjectForNormal( background );

		float tutorialY = PortingHelper.GetTutorialY();
		// Both first-page panels are fetched before either may be deactivated, so the positioning
		// at the end still reaches them through these references.
		GameObject mobileTutorial = GameObject.Find("tutorial_1_touch");
		GameObject webTutorial = GameObject.Find("tutorial_1_paddle");

		if( GameManager.GameType == GameManager.Type.TYPE_ENDLESS ) {
			offset = GScreen.width;

			tutorialScreen = TutorialScreen.CHOOSE_CONTROLS;

			GameObject.Find("choose_controls").transform.localPosition = new Vector3(GScreen.width/2, PortingHelper.Y_Proportional(500.0f, 800.0f), 0.0f);

			onLeft = GameObject.Find("on_left");
			onRight = GameObject.Find("on_right");

			// Touch is the default each time the screen opens, so the left marker starts on.
			GameManager.SteerMode = GameManager.Steer.TOUCH;
			if( GameManager.SteerMode == GameManager.Steer.TOUCH ) {
				onLeft.active = true;
				onRight.active = false;
			}

			// For these two episodes the next button is turned off from the start, so the pages
			// can't be advanced through it.
			if( GameManager.Episode == GameUtils.EpisodeType.FOREST || GameManager.Episode == GameUtils.EpisodeType.VOLCANO ) {
				GameObject.Find( "next_button" ).SetActiveRecursively(false);
			}
		} else {
			// Campaign screens skip choosing controls: the level's own steer mode decides which
			// first panel stays, and if it is neither value both stay active.
			offset = 0;

			GameObject.Find("choose_controls").SetActiveRecursively(false);
			tutorialScreen = TutorialScreen.TUTORIAL_1;

			if( GameManager.Level.SteerMode == LevelDef.Steer.TOUCH ) {
				GameObject.Find("tutorial_1_paddle").SetActiveRecursively(false);
			} else if ( GameManager.Level.SteerMode == LevelDef.Steer.PADDLE ) {
				GameObject.Find("tutorial_1_touch").SetActiveRecursively(false);
			}
		}

		// Both first panels share one slot and only the one left active is seen; later panels step
		// one screen width each, so tutorial_3 lands at offset plus 2.5 widths.
		mobileTutorial.transform.localPosition = new Vector3(offset + GScreen.width/2, tutorialY, 0);
		webTutorial.transform.localPosition = new Vector3(offset + GScreen.width/2, tutorialY, 0);
		GameObject.Find("tutorial_2").transform.localPosition = new Vector3(offset + GScreen.width + GScreen.width/2, tutorialY, 0);
		GameObject.Find("tutorial_3").transform.localPosition = new Vector3(offset  + 2*GScreen.width + GScreen.width/2, tutorialY, 0);
		GameObject.Find("tutorial_4").transform.localPosition = new Vector3(offset  + 3*GScreen.width + GScreen.width/2, tutorialY, 0);
		// The lantern is placed from the helper's position and is not shifted by the offset.
		GameObject.Find("tutorial_lantern").transform.localPosition = PortingHelper.GetTutorialLanternPos();
	}

	/// <summary>
	/// On Android the back key arrives as Escape; it goes back once, on the frame it goes down.
	/// </summary>
	void Update() {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
	}

	/// <summary>
	/// Records tilt steering and moves the marker to the right option; NextTutorial later reads
	/// this choice to keep the matching first panel.
	/// </summary>
	public void SetPaddleOn() {
		Debug.Log("SetPaddleOn");
		GameManager.SteerMode = GameManager.Steer.PADDLE;
		onLeft.active = false;
		onRight.active = true;
	}

	/// <summary>
	/// Mirror of SetPaddleOn for touch steering.
	/// </summary>
	public void SetTouchOn() {
		Debug.Log("SetTouchOn");
		GameManager.SteerMode = GameManager.Steer.TOUCH;
		onLeft.active = true;
		onRight.active = false;
	}

	public void PlayGame() {
		// Stop the tutorial label lantern jump tween because we are switching to next level
		try{
			iTween.Stop();			
		} catch(System.Exception) {
			// A failure to stop is only logged, so the sound, the music pause and the level load
			// below still happen.
			Debug.LogError("Failed to stop itween");
		}
	
		MusicManager.GetInstance().PlayMenuSound( MusicManager.MenuSoundType.WHIP, 1.0f );
		MusicManager.GetInstance().PauseMusic();

		// Endless mode picks the scene from GameManager.Episode and campaign mode from
		// CampaignSelectionManager.episodeOnFocus; an episode outside these three loads nothing
		// and leaves the screen with its music paused.
		if( GameManager.GameType == GameManager.Type.TYPE_ENDLESS ) {
			if( GameManager.Episode == GameUtils.EpisodeType.VILLAGE ) {
				Application.LoadLevel( PortingHelper.GetLevelId("village_game") );
			} else if( GameManager.Episode == GameUtils.EpisodeType.FOREST ) {
				Application.LoadLevel( PortingHelper.GetLevelId("forrest_game") );
			} else if( GameManager.Episode == GameUtils.EpisodeType.VOLCANO ) {
				Application.LoadLevel( PortingHelper.GetLevelId("volcano_game") );
			}
		} else {
			if( CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.VILLAGE ) {
				Application.LoadLevel( PortingHelper.GetLevelId("village_game") );
			} else if( CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.FOREST ) {
				Application.LoadLevel( PortingHelper.GetLevelId("forrest_game") );
			} else if( CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.VOLCANO ) {
				Application.LoadLevel( PortingHelper.GetLevelId("volcano_game") );
			}
		}

	}

	/// <summary>
	/// The whip sound plays on every call, even on the last page, which has no case and changes
	/// nothing.
	/// </summary>
	public void NextTutorial() 	{
		MusicManager.GetInstance().PlayMenuSound( MusicManager.MenuSoundType.WHIP, 1.0f );
		switch( tutorialScreen ) {
			case TutorialScreen.CHOOSE_CONTROLS:
				// Keeps only the first panel that matches the chosen steer mode, then brings it
				// into view by moving the camera to x = offset.
				if( GameManager.SteerMode == GameManager.Steer.TOUCH ) {
					GameObject.Find("tutorial_1_paddle").SetActiveRecursively(false);
				} else if ( GameManager.SteerMode == GameManager.Steer.PADDLE ) {
					GameObject.Find("tutorial_1_touch").SetActiveRecursively(false);
				}
				MoveCamera(offset);
				tutorialScreen = TutorialScreen.TUTORIAL_1;
				break;
			case TutorialScreen.TUTORIAL_1:
				// Each step adds one screen width: with width 480 in endless mode, going from
				// TUTORIAL_1 to TUTORIAL_2 moves the camera to 960.
				MoveCamera(offset+1*GScreen.width);
				tutorialScreen = TutorialScreen.TUTORIAL_2;
				break;
			case TutorialScreen.TUTORIAL_2:
				MoveCamera(offset+2*GScreen.width);
				tutorialScreen = TutorialScreen.TUTORIAL_3;
				break;
			case TutorialScreen.TUTORIAL_3:
				MoveCamera(offset+3*GScreen.width);
				tutorialScreen = TutorialScreen.TUTORIAL_4;
				// The last page has been reached, so the next button is switched off.
				GameObject.Find( "next_button" ).SetActiveRecursively(false);
				break;
		}
	}

	/// <summary>
	/// Stops the lantern's own tween first, then moves the camera over one second. iTween calls
	/// MoveCameraComplete by name on the camera's object, which is this one, so renaming that
	/// method stops the lantern from restarting.
	/// </summary>
	void MoveCamera(float moveAmount) {
		iTween.Stop( lanternLabelController.gameObject );
		iTween.MoveTo( camera.gameObject, iTween.Hash("time", 1, "x", moveAmount, "onComplete", "MoveCameraComplete") );
	}

	/// <summary>
	/// Runs after each camera move to start the lantern motion on the new page.
	/// </summary>
	void MoveCameraComplete() {
		lanternLabelController.MoveLantern();
	}

	/// <summary>
	/// Returns to episode selection in endless mode and to campaign selection otherwise; the
	/// Android back key also leads here.
	/// </summary>
	public void GoBack() {
		MusicManager.GetInstance().PlayMenuSound( MusicManager.MenuSoundType.WHIP, 1.0f );
		if( GameManager.GameType == GameManager.Type.TYPE_ENDLESS ) {
			Application.LoadLevel( PortingHelper.GetLevelId("episode_selection") );
		} else {
			Application.LoadLevel( PortingHelper.GetLevelId("campaign_selection") );
		}
	}

	private void LocalizeObject() {

		// The default locale keeps the texts authored in the scene. For other locales each panel
		// text gets its translated key and a scale chosen by HD and sometimes by a Japanese or
		// Korean locale; for example, tutorial_2 body texts use 0.3 on non-HD JP or KR, 0.35
		// elsewhere, and 0.4 on HD for all.
		if (!LocaleManager.NON_DEFAULT)
						return;

		bool hd = false;

		if (PortingHelper.isHD ()) {
						hd = true;
				}
		GameObject obj;
		GameObject child;

		obj = GameObject.Find ("choose_controls");
		child = GameUtils.FindChild (obj, "choose_controls_text", false);
		LocaleManager.SetText (child, "controls", true, ((hd)?0.8f:0.6f));
		
		child = GameUtils.FindChild (obj, "touch_text", false);
		LocaleManager.SetText (child, "touch_mode", true, ((hd)?0.50f:0.45f));

		child = GameUtils.FindChild (obj, "paddle_text", false);
		LocaleManager.SetText (child, "paddle_mode", true, ((hd)?0.5f:0.45f));

		obj = GameObject.Find ("tutorial_1_paddle");
		child = GameUtils.FindChild (obj, "txt_1", false);
		LocaleManager.SetText (child, "tilt_phone", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_2", false);
		LocaleManager.SetText (child, "avoid_spikes", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "header", false);
		LocaleManager.SetText (child, "how_to_play", true, ((hd)?0.8f:0.6f));

		// The touch panel's first text is the only one where non-HD gets 0.35 for JP but 0.3 for
		// other locales.
		obj = GameObject.Find ("tutorial_1_touch");
		child = GameUtils.FindChild (obj, "txt_1", false);
		if(LocaleManager.JP)
			LocaleManager.SetText (child, "tap_to_jump", true, ((hd)?0.4f:0.35f));
		else
			LocaleManager.SetText (child, "tap_to_jump", true, ((hd)?0.5f:0.3f));

		child = GameUtils.FindChild (obj, "txt_2", false);
		LocaleManager.SetText (child, "avoid_spikes", true, ((hd)?0.5f:0.35f));

		child = GameUtils.FindChild (obj, "header", false);
		LocaleManager.SetText (child, "how_to_play", true, ((hd)?0.8f:0.6f));

		obj = GameObject.Find ("tutorial_2");
		child = GameUtils.FindChild (obj, "txt_1", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_2_1", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_2_1", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_2", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_2_2", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_2_2", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_3", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_2_3", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_2_3", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_4", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_2_4", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_2_4", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_5", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_2_5", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_2_5", true, ((hd)?0.4f:0.35f));
		child = GameUtils.FindChild (obj, "header", false);
		LocaleManager.SetText (child, "collect", true, ((hd)?0.8f:0.6f));

		
		obj = GameObject.Find ("tutorial_3");
		child = GameUtils.FindChild (obj, "txt_1", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_3_1", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_3_1", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_2", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_3_2", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_3_2", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_3", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_3_3", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_3_3", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "txt_4", false);
		if(LocaleManager.JP || LocaleManager.KR)
			LocaleManager.SetText (child, "tutorial_3_4", true, ((hd)?0.4f:0.3f));
		else
			LocaleManager.SetText (child, "tutorial_3_4", true, ((hd)?0.4f:0.35f));

		child = GameUtils.FindChild (obj, "header", false);
		LocaleManager.SetText (child, "avoid_obstacles", true, ((hd)?0.8f:0.6f));
		
		obj = GameObject.Find ("tutorial_4");
		child = GameUtils.FindChild (obj, "txt_1", false);
		LocaleManager.SetText (child, "tutorial_4_1_1", true, ((hd)?0.4f:0.3f));
	
		child = GameUtils.FindChild (obj, "txt_2", false);
		LocaleManager.SetText (child, "tutorial_4_1_2", true, ((hd)?0.4f:0.3f));
		
		child = GameUtils.FindChild (obj, "txt_3", false);
		LocaleManager.SetText (child, "tutorial_4_1_3", true, ((hd)?0.4f:0.3f));
		
		child = GameUtils.FindChild (obj, "header", false);
		LocaleManager.SetText (child, "lanterns", true, ((hd)?0.8f:0.6f));

		// The lantern, play and next labels go through ReplaceLabelToTextForChild with their own
		// keys; JP uses a fixed 0.4 for both buttons whatever the resolution, and KR on HD gets
		// 0.6 for next.
		if(LocaleManager.JP)
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("tutorial_lantern"), "label", "label_txt", "tutorial", ((hd)?0.45f:0.3f));
		else if(LocaleManager.KR)
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("tutorial_lantern"), "label", "label_txt", "tutorial", ((hd)?0.5f:0.4f));
		else
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("tutorial_lantern"), "label", "label_txt", "tutorial", ((hd)?0.8f:0.6f));

		if(LocaleManager.JP)
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("play_button"), "play_label", "play_label_txt", "play", 0.4f);
		else
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("play_button"), "play_label", "play_label_txt", "play", ((hd)?0.7f:0.6f));

		if(LocaleManager.JP)
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("next_button"), "next_label", "next_label_txt", "next", 0.4f);
		else if(LocaleManager.KR && hd)
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("next_button"), "next_label", "next_label_txt", "next", 0.6f);
		else
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find ("next_button"), "next_label", "next_label_txt", "next", ((hd)?0.7f:0.6f));

	}
}
