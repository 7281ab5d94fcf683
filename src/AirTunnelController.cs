/*
 * Runs an air tunnel made of an upper and a lower child sprite. The tunnel slides to the screen
 * centre and its halves bob up and down. While active, it keeps up to ten AirTrailController
 * trails moving between the halves. Trails report back through RemoveTrail so the count stays
 * bounded. InitDestroyTunnel tells the game manager a fan was collected, clears the trails and
 * slides the tunnel off screen before destroying it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirTunnelController : MonoBehaviour {
	
	public GameObject trailPrefab;
	
	float spawnElapsedTime;
	
	/// <summary>
	/// Cap on trails alive at once; TrailCount is raised on spawn and lowered in RemoveTrail.
	/// </summary>
	static int MAX_TRAILS_COUNT = 10;
	
	private bool _left = true;
	private bool spawnTrails = true;
	
	private float _upperY;
	private float _lowerY;
	private int _trailsCount;
		
	public float UpperY{get{return this._upperY;}}
	public float LowerY{get{return this._lowerY;} }
	public int TrailCount { get {return this._trailsCount;} 
						    set { this._trailsCount = value;}}
	public bool Left { 
		get{ return this._left;} 	
		set { this._left = value; }
	}
	
	private tk2dSprite upperSprite;
	private tk2dSprite lowerSprite;
	
	GameManager manager;
	
	private LinkedList<GameObject> trails;
		
	void Awake () 
	{
		this.manager = GameObject.Find("game_manager").GetComponent<GameManager>();
		this.trails = new LinkedList<GameObject>();
		
		// Children are told apart only by name prefix; if either prefix is missing, the sprite
		// stays null and the bounds lookups below fail.
		tk2dSprite[] tunnels = GetComponentsInChildren<tk2dSprite>() as tk2dSprite[];
		foreach(tk2dSprite tunnel in tunnels)
		{
			if(tunnel.gameObject.name.StartsWith ("tunnel_down"))
			{
				lowerSprite = tunnel;
			}else if(tunnel.gameObject.name.StartsWith ("tunnel_up"))
			{
				upperSprite = tunnel;
			}
		}
		
		float upperHeight = upperSprite.GetBounds().size.y;
		float lower = lowerSprite.GetBounds().size.y;
		
		// Pushes each half outward by its own height so the two halves open a gap around the
		// tunnel's origin.
		upperSprite.gameObject.transform.position = new Vector3 (upperSprite.gameObject.transform.position.x, upperSprite.gameObject.transform.position.y + upperHeight, upperSprite.gameObject.transform.position.z);
		lowerSprite.gameObject.transform.position = new Vector3 (lowerSprite.gameObject.transform.position.x, lowerSprite.gameObject.transform.position.y - lower, lowerSprite.gameObject.transform.position.z);
		
		iTween.MoveTo(this.gameObject, iTween.Hash("x", GScreen.width / 2, "time", 1)); //entry animation
		// Each half bobs 10 units toward the centre and back every 3s, starting after the 1s entry
		// slide.
		iTween.MoveTo (this.upperSprite.gameObject, iTween.Hash("y", this.upperSprite.gameObject.transform.position.y - 10, "time", 3, "delay", 1, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveTo (this.lowerSprite.gameObject, iTween.Hash("y", this.lowerSprite.gameObject.transform.position.y + 10, "time", 3, "delay", 1, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));		
		
		// Trail spawn band edges, read after the outward offset. For example, an upper half moved
		// to y 700 with height 100 gives UpperY 750.
		this._upperY = upperSprite.gameObject.transform.position.y + (upperHeight / 2);
		this._lowerY = lowerSprite.gameObject.transform.position.y - (lower / 2);	
		
		Debug.Log ("Tunnel upperY -> "+_upperY);
		Debug.Log ("Tunnel lowerY -> "+_lowerY);			
	}

	private void Update () {
		this.spawnElapsedTime += Time.deltaTime;
		
		// The timer keeps running after spawning stops but is no longer used.
		if(!spawnTrails) {
			return;
		}
		
		// At most one trail is spawned every 0.2s, and only while fewer than MAX_TRAILS_COUNT are
		// alive.
		if(spawnElapsedTime > 0.2) {
			spawnElapsedTime = 0;
			
			if(TrailCount < MAX_TRAILS_COUNT) {
				TrailCount++;
				
				SpawnTrail();
			}
		}
	}
	
	private void SpawnTrail() {
		float startY = UnityEngine.Random.Range(this.LowerY, this.UpperY);
		// Left-side trails start off screen at negative x, and AirTrailController then moves them
		// right to x 1000; right-side ones start at positive x and move left.
		float startX = Left?  UnityEngine.Random.Range(-1000, -1500) : UnityEngine.Random.Range(1000, 1500);
		
		Vector3 trailPosition = new Vector3(startX, startY, 70); 
		GameObject trail = Instantiate(trailPrefab, trailPosition, Quaternion.identity) as GameObject;
		trail.GetComponent<AirTrailController>().Left = Left;
		
		trails.AddLast(trail);
	}
	
	public void InitDestroyTunnel()
	{
		manager.FanCollected();
						
		spawnTrails = false;
		
		// Trails destroyed here never call RemoveTrail, so TrailCount is not lowered; spawning is
		// already off, so this does not matter.
		foreach(GameObject trail in trails) {
			// Trails that already finished and destroyed themselves compare equal to null under
			// Unity's equality.
			if(trail != null) {
				Destroy(trail);
			}
		}
		
		iTween.Stop(this.upperSprite.gameObject);
		iTween.Stop (this.lowerSprite.gameObject);
		
		// Exits off the far side: a width of 800 gives x 2000 when Left, otherwise x -800; iTween
		// then sends DestroyTunnel.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", Left? GScreen.width * 5 / 2: -GScreen.width, "time", 1, "onComplete", "DestroyTunnel"));
	}

	private void DestroyTunnel()
	{
		Destroy(this.gameObject);
	}
	
	public void RemoveTrail(GameObject gameObject)
	{
		if(gameObject != null) {
			trails.Remove(gameObject);
		}
		// Decremented even when the object is null, so each finished trail frees a slot.
		TrailCount--;
	}
}
