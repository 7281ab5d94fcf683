/*
 * Runs the splash scene that sets up the whole game. Awake fixes GScreen from the camera's forced
 * resolution, loads locale texts, physics constants and level data from XML, sets up the endless
 * episode locks and places a background. Start spawns the game logo with id 1. LogoController
 * reports back through LogoShown: id 0 spawns the game logo and id 1 loads the main menu.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour {
	
	public GameObject gameLogoPrefabHD;
    public GameObject companyLogoPrefabHD;
    public GameObject gameLogoPrefabNormal;
    public GameObject companyLogoPrefabNormal;

    public GameObject backgroundHD;
    public GameObject backgroundNormal;

    private MusicManager musicManager;

	public TextAsset levelXml;
    public TextAsset localizationXml;
	
	private Transform cameraTransform;

	void Awake()
	{
        // setup globals also for bootstrap scene!
        SetupResolution();

        //load localization from xml
        LocaleManager.ResolveLocale();
        LocaleManager.LoadTexts(localizationXml);

        //load gravity from xml for dynamic game speed
        GameContstants.SetUpGravityAndForce();

        //load levels based on xml
        LevelDictionary.LoadLevels(levelXml);

        PersistentManager.SetupEndlessEpisodeLocks();

        // Prevent from Sleep
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        GameObject background;
        // Uses GScreen, which SetupResolution filled in first; with an 800x1280 forced resolution
        // the background goes to (400, 640, 100).
        Vector3 backgroundPosition = new Vector3(GScreen.width/2, GScreen.height/2, 100f);
        if (PortingHelper.isHD()) {
            background = Instantiate(backgroundHD, backgroundPosition, Quaternion.identity) as GameObject;
        } else {
            background = Instantiate(backgroundNormal, backgroundPosition, Quaternion.identity) as GameObject;
            // Only the normal background is rescaled; the HD prefab is used at its own size.
            PortingHelper.RescaleObjectForNormal(background.transform);
        }
        
        // Counts one game launch each time this scene wakes.
        PersistentManager.IncreaseGameCount();
    }

    private void SetupResolution()
    {
        Vector2 forcedResolution =  GameObject.Find("main_camera").GetComponent<tk2dCamera>().forceResolution;
        GScreen.width = forcedResolution.x;
        GScreen.height = forcedResolution.y;
        // With Dev.RES_ON_MOBILE set, the real device size replaces the forced one, so the layout
        // follows the actual screen.
        if (Dev.RES_ON_MOBILE) {
            GScreen.width = Screen.width;
            GScreen.height = Screen.height;
        }

        Debug.Log("GScreen.height :" + GScreen.height);
        Debug.Log("GScreen.width  :" + GScreen.width);

        bool isHD = PortingHelper.isHD();
        Debug.Log("RESOLUTION TYPE: " + (isHD ? "HD" : "NORMAL"));
    }

	void Start () {
        GameObject gameLogo;
        if (PortingHelper.isHD()) {
            gameLogo = Instantiate(gameLogoPrefabHD) as GameObject;
        } else {
            gameLogo = Instantiate(gameLogoPrefabNormal) as GameObject;
        }
        // Set right after instantiation; LogoController reads the id only once its tweens finish,
        // well after this assignment.
        gameLogo.GetComponent<LogoController>().LogoId = 1;
    }

    void Update () {
    }

    public void LogoShown(int logoId){
        // Id 0 chains on to the game logo, so a logo spawned with id 0 leads into the game logo;
        // Start itself only spawns id 1, which goes straight to the main menu.
        if (logoId == 0) {
            //company logo shown, instantiate game name logo
            GameObject gameLogo;
            if (PortingHelper.isHD()) {
                gameLogo = Instantiate(gameLogoPrefabHD) as GameObject;
            } else {
                gameLogo = Instantiate(gameLogoPrefabNormal) as GameObject;
            }
			gameLogo.GetComponent<LogoController>().LogoId = 1;
        } else if (logoId == 1) {
            //splash logo shown, switch to actual level
            Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
        }
    }
}
