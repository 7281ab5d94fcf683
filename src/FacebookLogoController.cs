/*
 * Places a logo by proportional screen coordinates and opens the fan page URL when GoToFacebook is
 * called. When the feature flag is off, the object destroys itself in Awake.
 */
using UnityEngine;

public class FacebookLogoController : MonoBehaviour {

	public static string FAN_PAGE = "http://www.facebook.com/SolneTro";
	
	void Awake () {
		if (!GameContstants.FACEBOOK_ENABLED) {
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3(
			PortingHelper.X_Proportional(432 , 480), 
			PortingHelper.Y_Proportional(150, 854),
			-1);
	}
	
	public void GoToFacebook() {
		Application.OpenURL(FAN_PAGE);
	}

	
	
}
