/*
 * Makes a sprite bob up and down forever. Awake caches the sprite and its bounds height for
 * subclasses, and Start begins a ping-pong tween of a tenth of that height, upward 40% of the
 * time, lasting 3 to 5 seconds per leg.
 */
using UnityEngine;

public class LanternLabelController : MonoBehaviour {
	protected tk2dSprite lanternSprite;
	protected float height;
	
	protected void Awake() {
		lanternSprite = GetComponent<tk2dSprite>();
		height = lanternSprite.GetBounds().size.y;
	}
	
	
	// Use this for initialization
	void Start () {
		MoveLantern();
	}

	
	 public void MoveLantern() {
 	
			float range = Random.Range(0, 10);
			float value = (range > 5) ? 1 : -1; 
			float to = transform.position.y + value * height / 10;
			float time = Random.Range(3, 6);

			 
			iTween.MoveTo(gameObject, iTween.Hash("y", to,
			                                      "time",time,
			                                      "looptype", iTween.LoopType.pingPong,
			                                      "easetype", iTween.EaseType.easeInOutQuad));
	}
	  
	
}
