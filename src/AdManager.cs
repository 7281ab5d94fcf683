/*
 * Holds the banner ad setting and switches the banner through Adunion4Unity. Awake reads the saved
 * ad preference into GameContstants.ADS_ENABLED, which the static HideAd checks before every call.
 */
using UnityEngine;
public class AdManager : MonoBehaviour
{
	void Awake(){
		GameContstants.ADS_ENABLED = PersistentManager.GetAdEnabled ();
		// If an object named ad_manager is found, this object is destroyed; otherwise Start keeps
		// it across scene loads.
		GameObject existing = GameObject.Find ("ad_manager");
		if (existing != null)
			Destroy (this.gameObject);
	}

	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	void Update()
	{}
	
	private static bool BANNER_ACTIVATED = false;

	public static void HideAd(bool shouldHide)
	{
		if (!GameContstants.ADS_ENABLED)
			return;
		if (shouldHide) {
			Adunion4Unity.Instance.closeBannerAd ();
		} else {
			Adunion4Unity.Instance.showBannerAd (7);
		}
	}
	
	public static float GetBannerHeight()
	{
		// Widths 320 and 360 give 50, 480 gives 70, and any other width gives 90.
		if(GScreen.width == 320.0f) {
			return 50.0f;
		} else if(GScreen.width == 360.0f) {
			return 50.0f;
		} else if(GScreen.width == 480.0f) {
			return 70.0f;
		} else if(GScreen.width == 720.0f) {
			return 90.0f;
		} else if(GScreen.width == 768.0f) {
			return 90.0f;
		} else if(GScreen.width == 800.0f) {
			return 90.0f;
		} else if(GScreen.width == 600.0f) {
			return 90.0f;
		}
		return 90.0f;
	}
	
}
