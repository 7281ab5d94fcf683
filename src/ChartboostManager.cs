/*
 * Shows full-screen interstitial ads through Adunion4Unity when GameContstants.CHARTBOOST_ENABLED
 * is set; the menu variant also spaces them out with a static counter.
 */
using UnityEngine;

public class ChartboostManager : MonoBehaviour {
	public static int CB_COUNTER_FOR_MENU = 4;
	public static int SHOW_CB_THRESHOLD_FOR_MENU = 4;
	
	void OnEnable() {
		
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		Debug.Log("Interstial manager started !");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ShowInterstial(string adunionDescription)
	{
		if(!GameContstants.CHARTBOOST_ENABLED) {
			return;
		}

		Adunion4Unity.Instance.showInterstitialAd (adunionDescription);
	}
	
	public static void ShowInterstialSometimesForMenu(string adunionDescription)
	{
		if (!GameContstants.CHARTBOOST_ENABLED)
		{
			return;
		}
		
		// Nothing is counted until more than one game has been played.
		if(GameContstants.GAME_COUNT <= 1)
			return;
		
		// Starting at the threshold makes the first eligible call show an ad: 4 becomes 5, the ad
		// shows and the counter resets to 0, then every fourth call shows again.
		CB_COUNTER_FOR_MENU++;
		if(CB_COUNTER_FOR_MENU >= SHOW_CB_THRESHOLD_FOR_MENU) {
			Adunion4Unity.Instance.showInterstitialAd (adunionDescription);
			CB_COUNTER_FOR_MENU = 0;
		}
	}
}
