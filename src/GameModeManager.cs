/*
 * Drives the game-mode selection screen. Awake swaps in localized text, and Start places the
 * background, lantern and both mode buttons from GScreen sizes. The public handlers record the
 * chosen mode in static GameManager fields before loading the next scene by id. On Android, Escape
 * leads back to the main menu.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {
	
	/// <summary>
	/// Set on the first Escape seen, so a key held over several frames requests the main-menu load
	/// only once; nothing here ever clears it.
	/// </summary>
	private bool escapePressed = false;

    void Awake() {

        // Runs in Awake so the localized text is in place before Start positions the scene.
        LocalizeScene();
    }

    void Start() {

        Transform tBackground = GameObject.Find("background").transform;
        // Centers the background on the screen; for an 800x1280 GScreen it lands at (400, 640,
        // 100).
        tBackground.localPosition = new Vector3(GScreen.width / 2, GScreen.height / 2, 100f);
        PortingHelper.RescaleObjectForNormal(tBackground);

        GameObject.Find("lantern_label").transform.localPosition = new Vector3(GScreen.width / 2, 0, 10);

        //lantern dependent after porting
        Vector3 villageLanternPos;
        if (PortingHelper.isHD()) {
            villageLanternPos = new Vector3(0, PortingHelper.Y_Proportional(1100), 5f);
        } else {
            villageLanternPos = new Vector3(0, PortingHelper.Y_Proportional(680, 800), 5f);
        }
        
        GameObject.Find("village_lantern").transform.localPosition = villageLanternPos;
        GameObject.Find("campaign_mode").transform.localPosition = new Vector3(GScreen.width / 2, PortingHelper.Y_Proportional(760), 5f);
        GameObject.Find("endless_mode").transform.localPosition = new Vector3(GScreen.width / 2, PortingHelper.Y_Proportional(400), 5f);        
    }

    // Update is called once per frame
    void Update() {
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKey(KeyCode.Escape) && !escapePressed) {
                escapePressed = true;
                Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
            }
        }
    }

    public void CampaignMode()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        // Sets the mode before loading so the campaign selection scene can read it; unlike
        // EndlessMode, SteerMode and Level keep whatever values they already had.
        GameManager.GameType = GameManager.Type.TYPE_LEVEL;
        Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
    }

    public void EndlessMode()
    {
        GameManager.SteerMode = GameManager.Steer.PADDLE;
        GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
        GameManager.Level = null;
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.LoadLevel(PortingHelper.GetLevelId("episode_selection"));
    }

	public void GoBack()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
	}

    public void LocalizeScene() {

        // The default locale keeps the image label from the scene; other locales destroy it and
        // write text instead, using smaller scales when not HD.
        if (!LocaleManager.NON_DEFAULT) {
            return;
        }

        bool isHD = PortingHelper.isHD();

        Object.Destroy(GameObject.Find("game_modes_label"));

        LocaleManager.SetText("game_modes_label_txt", "game_modes", true, isHD ? 0.8f : 0.6f);
        LocaleManager.SetText("campaign_mode_text", "campaign_mode", true, isHD ? 1f : 0.7f);
        LocaleManager.SetText("endless_mode_text", "endless_mode", true, isHD ? 1f : 0.7f);
    }
}
