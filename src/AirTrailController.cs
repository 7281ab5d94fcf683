/*
 * Drives one decorative air trail. It flies horizontally across the tunnel for one second and then
 * asks the AirTunnelController to forget it before destroying itself.
 */
using UnityEngine;

public class AirTrailController : MonoBehaviour {

	private bool _left;
	
	public bool Left{ get {return this._left;} 
					  set { this._left = value;}}

	private tk2dSprite sprite;
	private AirTunnelController tunnelController;
	
	private void Start () 
	{
		sprite = GetComponent<tk2dSprite>();
		this.tunnelController = GameObject.FindGameObjectWithTag("air_tunnel").GetComponent<AirTunnelController>();
		// Left is assigned by the tunnel right after Instantiate, which is before Start runs, so
		// the direction is already known here.
		if(Left) {
			iTween.MoveTo(gameObject, iTween.Hash("x", 1000, "time", 1, "onComplete", "RemoveTrail"));
		} else {
			iTween.MoveTo(gameObject, iTween.Hash("x", - GScreen.width, "time", 1, "onComplete", "RemoveTrail"));
		}
		
	}
	
	private void RemoveTrail()
	{
		// Lets the tunnel decrement its live trail count so it can spawn a replacement.
		tunnelController.RemoveTrail(gameObject);
				
		Destroy(this.gameObject);
	}

}
