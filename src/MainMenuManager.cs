/*
 * Runs the main menu, which moves between three screens by sliding the camera along x. Awake sets
 * up ad services, localizes labels, restores the music and sound choices and positions every
 * element from GScreen. The options panel sits one screen width to the right and the about panel
 * one to the left; GoToOptions, GoToAbout and GoBack tween the camera there and back, and
 * currentScreen records the target for Android's Escape key. The music and sound toggles store
 * each change through PersistentManager and show the matching on/off button.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {
	
	/// <summary>
	/// Button kinds recorded by SetPressed; NONE marks that nothing is pressed.
	/// </summary>
	public enum ButtonType
	{
		NONE,
	    PLAY,
	    OPTIONS,
	    ABOUT
	}
	
	public GameObject adManagerPrefab;
	public GameObject chartBoostManagerPrefab;
	
	public enum MenuScreen
	{
	    MAIN,
	    OPTIONS,
	    ABOUT
	}

	/// <summary>
	/// Record of the last pressed button; because it is a struct, GetPressed hands out a copy, so
	/// changing that copy does not change this menu.
	/// </summary>
	public struct Pressed
	{
		public bool isPressed;
		public ButtonType buttonType;
	}
	
	private Camera camera;
	/// <summary>
	/// The panel the camera is on or heading to; Escape uses it to choose between quitting and
	/// going back.
	/// </summary>
	private MenuScreen currentScreen;
	private Pressed pressed;
	private bool _musicEnabled;
	private bool _soundEnabled;

    private GameObject musicOff;
    private GameObject musicOn;
    private GameObject soundOff;
    private GameObject soundOn;

    public bool MusicEnabled {
        get {
            return _musicEnabled;
        }
        set {
            _musicEnabled = value;
        }
    }

    public bool SoundEnabled {
        get {
            return _soundEnabled;
        }
        set {
            _soundEnabled = value;
        }
    }

    void Awake()
    {
        // Looked up by tag so an ad manager that already exists is reused and only has its ad
        // hidden, rather than a second one being instantiated.
        GameObject adManager = GameObject.FindGameObjectWithTag("ad_manager");
        GameObject chartboostManager = GameObject.FindGameObjectWithTag("chartboost_manager");

        LocalizeScene();
        
		if (adManager == null) {
            //default ad manager not defined
			Instantiate(adManagerPrefab);
        } 
		else 
		{
            //default was already defined for platform, just call AdManager.HideAd()
            AdManager.HideAd(false);
        }
		
		if (chartboostManager == null) {
			Instantiate(chartBoostManagerPrefab);
        }

        if (!GameContstants.FACEBOOK_ENABLED) {
            Destroy(GameObject.Find("facebook_logo"));
        }

        if (PortingHelper.Is600x1024())
        {
            GameObject gameLabel = GameObject.Find("game_logo");
            gameLabel.GetComponent<tk2dSprite>().scale = new Vector3(0.8f, 0.8f, 0.8f);
        }

		currentScreen = MenuScreen.MAIN;
		camera = GetComponent<Camera>();
		
		SoundEnabled = true;
		MusicEnabled = true;
		
		ResetPressed();
		
		// The toggle buttons must be found before the saved settings are applied, because the
		// setters below switch them on and off.
		musicOff = GameObject.Find("btn_music_off");
        musicOn = GameObject.Find("btn_music_on");
        soundOff = GameObject.Find("btn_sound_off");
        soundOn = GameObject.Find("btn_sound_on");

        int musicValue = PersistentManager.GetMusic();
        Debug.Log("musicValue -> " + musicValue);
        // No saved value, or 1, turns music on and 0 turns it off; any other value calls no
        // setter, so the buttons keep their scene state and nothing is saved. Each setter also
        // writes its value back, so a first run stores 1.
        if (musicValue == PersistentManager.DEFAULT_PARAM_NO_VALUE)
        {
            SetMusicOn();
        }
        else if (musicValue == 0)
        {
            SetMusicOff();
        }
        else if (musicValue == 1)
        {
            SetMusicOn();
        }

        int soundValue = PersistentManager.GetSound();
        Debug.Log("soundValue -> " + soundValue);
        // Same rules as music: missing or 1 means on, 0 means off.
        if (soundValue == PersistentManager.DEFAULT_PARAM_NO_VALUE)
        {
            SetSoundOn();
        }
        else if(soundValue == 0)
        {
            SetSoundOff();
        }
        else if(soundValue == 1)
        {
            SetSoundOn();
        }

        //optimize menu buttons and decorations
	    Transform tBackground = GameObject.Find("background").transform;
	    tBackground.localPosition = new Vector3(GScreen.width / 2, GScreen.height / 2, 100f);
        PortingHelper.RescaleObjectForNormal(tBackground);

        //game logo
        GameObject.Find("game_logo").transform.localPosition = new Vector3(GScreen.width / 2, PortingHelper.Y_Proportional(1050), 0f);

        //buttons upper right
        Vector3 menuButtonsUpperRight = PortingHelper.GetMenuButtonUpperRightPos();
        GameObject exit = GameObject.Find("btn_exit");
        exit.transform.localPosition = menuButtonsUpperRight;
        GameObject back = GameObject.Find("btn_about_back");
        back.transform.localPosition = menuButtonsUpperRight;
        GameObject backOp = GameObject.Find("btn_options_back");
        backOp.transform.localPosition = menuButtonsUpperRight;
        
        //about box pos
		GameObject.Find("about_menu").transform.localPosition = new Vector3(-GScreen.width, 0f, 0f);
        // The about panel parent, set just above, sits at x = -GScreen.width, which is where
        // GoToAbout moves the camera; with 800 wide, both are at -800 and the box is centered 400
        // units into the panel.
        GameObject.Find("about_box").transform.localPosition = new Vector3(GScreen.width/2, PortingHelper.Y_Proportional(520), 0f);
        GameObject.Find("about_buttons").transform.localPosition = new Vector3(GScreen.width / 2, 0f, 0f);
        if (PortingHelper.isHD()) {
            GameObject.Find("about_label").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(1050), 0f);
        } else {
            GameObject.Find("about_label").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(1100), 0f);
        }

        //option pos
		GameObject.Find("options_menu").transform.localPosition = new Vector3(GScreen.width, 0f, 0f);
        // The options panel parent sits at x = GScreen.width, matching the camera target in
        // GoToOptions; with 800 wide, both are at 800.
        GameObject.Find("options_buttons").transform.localPosition = new Vector3(GScreen.width/2, 0f, 0f);

        if (PortingHelper.isHD()) {
            GameObject.Find("options_label").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(1050), 0f);
        } else {
            GameObject.Find("options_label").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(1100), 0f);
        }

        if (PortingHelper.isHD()) {
            // HD stacks music above sound with a proportional gap; the normal layout puts music at
            // proportional 0 and sound a fixed 140 units lower.
            GameObject.Find("music_option").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(220), 0f);
            GameObject.Find("sound_option").transform.localPosition = new Vector3(0f, 0f, 0f);
        } else {
            GameObject.Find("music_option").transform.localPosition = new Vector3(0f, PortingHelper.Y_Proportional(0), 0f);
            GameObject.Find("sound_option").transform.localPosition = new Vector3(0f, -140f, 0f);
        }

        GameObject.Find("about_button").transform.localPosition = PortingHelper.GetAboutLanternPos();
        GameObject.Find("option_button").transform.localPosition = PortingHelper.GetOptionLanternPos();
        GameObject.Find("play_button").transform.localPosition = PortingHelper.GetPlayLanternPos();
    }
	
	void Start()
	{
		StartCoroutine(LoadAds());
	}
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
        {
            // GetKeyDown fires once per press, so a held key does not repeat the action.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (currentScreen == MenuScreen.MAIN)
				{
					ExitGame();
				}
				else
				{
					// currentScreen stays OPTIONS or ABOUT until the return tween finishes, so an
					// Escape during the slide back starts GoBack again instead of quitting.
					GoBack();
				}
            }
        }
	}

    IEnumerator LoadAds()
    {
        // Waits 0.2 s after Start, then hides the banner ad and asks Chartboost for the menu
        // interstitial under the "gamestart" key.
        yield return new WaitForSeconds(0.2f);
        AdManager.HideAd(false);
        ChartboostManager.ShowInterstialSometimesForMenu("gamestart");
    }

    public void ResetPressed()
	{
		pressed = new Pressed();
		
		pressed.isPressed = false;
		pressed.buttonType = ButtonType.NONE;
	}
	
	/// <summary>
	/// Replaces the record with a pressed state for the given button; only ResetPressed clears it
	/// again.
	/// </summary>
	public void SetPressed(ButtonType buttonType)
	{
		pressed = new Pressed();
		
		pressed.isPressed = true;
		pressed.buttonType = buttonType;
	}
	
	public Pressed GetPressed()
	{
		return pressed;
	}
	
	public void ExitGame()
    {
        // Plays the whip sound before quitting; Application.Quit is ignored when running in the
        // editor.
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.Quit();
	}
	
	public void GoToOptions()
    {
        // Set before the tween starts, so an Escape during the slide already goes back instead of
        // quitting.
        currentScreen = MenuScreen.OPTIONS;
        // Only x is tweened, over one second. Because the camera is this object's own component,
        // iTween's by-name onComplete reaches GoToOptionsComplete in this script.
        iTween.MoveTo(camera.gameObject, iTween.Hash("time", 1, "x", GScreen.width, "onComplete", "GoToOptionsComplete"));
	}
	
	void GoToOptionsComplete()
	{
		ResetPressed();
	}
	
	public void GoToAbout()
    {
        currentScreen = MenuScreen.ABOUT;
		iTween.MoveTo(camera.gameObject, iTween.Hash("time", 1, "x", -GScreen.width, "onComplete", "GoToAboutComplete"));
	}
	
	void GoToAboutComplete()
	{
		ResetPressed();
	}
	
	public void Play()
	{
		try {
			// Stops every running tween, such as an unfinished camera slide, before leaving the
			// scene; a failure is only logged, so the scene load still happens.
			iTween.Stop();
		} catch (System.Exception) {
			Debug.LogError("Failed to stop itween");
		}
        Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
	}
	
	public void GoBack()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        // Slides back to x = 0, the main panel; currentScreen becomes MAIN only in GoBackComplete.
        iTween.MoveTo(camera.gameObject, iTween.Hash("time", 1, "x", 0, "onComplete", "GoBackComplete"));
	}
	
	void GoBackComplete()
	{
		currentScreen = MenuScreen.MAIN;
	}

    public void SetMusicOn()
    {
        // Each toggle first saves 1 or 0, then shows exactly one of its on/off buttons; the music
        // toggles also resume or pause playback.
        PersistentManager.SaveMusic(1);
        MusicEnabled = true;
        musicOff.active = false;
        musicOn.active = true;

        MusicManager.GetInstance().ResumeMusic();
    }

    public void SetMusicOff()
    {
        PersistentManager.SaveMusic(0);

        MusicEnabled = false;
        musicOn.active = false;
        musicOff.active = true;

        MusicManager.GetInstance().PauseMusic();
    }

    public void SetSoundOn()
    {
        // The sound toggles only save the flag and swap buttons; no playback is changed here.
        PersistentManager.SaveSound(1);

        SoundEnabled = true;
        soundOff.active = false;
        soundOn.active = true;
    }

    public void SetSoundOff()
    {
        PersistentManager.SaveSound(0);

        SoundEnabled = false;
        soundOff.active = true;
        soundOn.active = false;
    }

    public void LocalizeScene()
    {
        // The default locale keeps the image labels; other locales replace them with text taken
        // from the listed keys.
        if (LocaleManager.NON_DEFAULT)
        {
            bool isHD = PortingHelper.isHD();
            GameObject buttonsObj = GameObject.Find("main_menu");
            // GetComponentsInChildren returns the root and all of its descendants, so each label
            // call below is tried against every transform in the panel, and matching by name is
            // left to LocaleManager.
            Transform[] t = buttonsObj.GetComponentsInChildren<Transform>();

            foreach (Transform btnT in t) {
                // JP and KR get their own text scales; other locales use 1 on HD and 0 otherwise.
                if (LocaleManager.JP) {
                    LocaleManager.ReplaceLabelToText(btnT, "main_play_label", "main_play_label_txt", "play", isHD ? 0.7f : 0.6f);
                } else {
                    LocaleManager.ReplaceLabelToText(btnT, "main_play_label", "main_play_label_txt", "play", isHD ? 1f : 0f);
                }

                if (LocaleManager.JP) {
                    LocaleManager.ReplaceLabelToText(btnT, "main_options_label", "main_options_label_txt", "options", isHD ? 0.6f : 0.5f);
                } else {
                    LocaleManager.ReplaceLabelToText(btnT, "main_options_label", "main_options_label_txt", "options", isHD ? 1f : 0f);
                }

                if (LocaleManager.JP) {
                    LocaleManager.ReplaceLabelToText(btnT, "main_about_label", "main_about_label_txt", "about", isHD ? 0.6f : 0.5f);
                } else if (LocaleManager.KR) {
                    LocaleManager.ReplaceLabelToText(btnT, "main_about_label", "main_about_label_txt", "about", 0.6f);
                } else {
                    LocaleManager.ReplaceLabelToText(btnT, "main_about_label", "main_about_label_txt", "about", isHD ? 1f : 0f);
                }
            }

            GameObject optionsObj = GameObject.Find("options_menu");
            Transform[] to = optionsObj.GetComponentsInChildren<Transform>();
            foreach (Transform ot in to) {
                if (LocaleManager.JP) {
                    LocaleManager.ReplaceLabelToText(ot, "options_label_img", "options_label_txt", "options", isHD ? 0.6f : 0.5f);
                } else {
                    LocaleManager.ReplaceLabelToText(ot, "options_label_img", "options_label_txt", "options", isHD ? 1f : 0f);
                }

                LocaleManager.ReplaceLabelToText(ot, "music_label", "music_label_txt", "music", isHD ? 0.7f : 0.6f);
                LocaleManager.ReplaceLabelToText(ot, "sound_label", "sound_label_txt", "sound", isHD ? 0.7f : 0.6f);
            }

            GameObject aboutObj = GameObject.Find("about_menu");
            Transform[] a = aboutObj.GetComponentsInChildren<Transform>();
            foreach (Transform ta in a) {
                if (LocaleManager.JP) {
                    LocaleManager.ReplaceLabelToText(ta, "about_label_img", "about_label_txt", "about", isHD ? 0.6f : 0.5f);
                } else if (LocaleManager.KR) {
                    LocaleManager.ReplaceLabelToText(ta, "about_label_img", "about_label_txt", "about", 0.6f);
                } else {
                    LocaleManager.ReplaceLabelToText(ta, "about_label_img", "about_label_txt", "about", isHD ? 1f : 0f);
                }

                // The about text takes its body from the "desc" key at a smaller scale than the
                // headings.
                LocaleManager.ReplaceText(ta, "about_text", "desc", isHD ? 0.4f : 0.35f);
            }
        }
    }
}
