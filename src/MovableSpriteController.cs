/*
 * Base for sprites that tumble horizontally across the screen. Start places the sprite just off
 * one edge at a random height. Update moves it at 100 units per second while spinning it at 400
 * degrees per second. Once it passes the opposite edge, it is unregistered and destroyed. OnRight
 * must be set before Start.
 */
using UnityEngine;

public abstract class MovableSpriteController : MonoBehaviour {

	protected tk2dSprite sprite;
	protected Vector3 size;
	
	protected bool _onRigth=false;
	public bool OnRight
	{
		set { this._onRigth = value; }
	}
	
	protected ItemSpawnManager itemSpawnManager;

	protected void Start () {
	    sprite = GetComponent<tk2dSprite>();
		size = sprite.GetBounds().size;
		
		itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();

		float z = 70;
		float y = Random.Range(350f, 750f);				
		
		// With OnRight the sprite starts left of the screen at x -100 and travels right; otherwise
		// it starts at screen width plus 100 and travels left.
		if(this._onRigth)
		{
			float x = - 100;
			transform.position = new Vector3(x, y, z);
		}else
		{
			float x = GScreen.width + 100;
			transform.position = new Vector3(x, y, z);
		}
	}
	
	protected void Update () 
	{		
		// Destroy takes effect at the end of the frame, so the movement below still runs once on
		// the frame the sprite is removed.
		if(CheckOutOfScreen())
		{
			itemSpawnManager.RemoveItem(gameObject);
			if(this.gameObject != null)
			{
				Destroy(this.gameObject);			
			}
		}
		
		float speed = 100 * Time.deltaTime;

		if (this._onRigth) {
			transform.Rotate(Vector3.back * Time.deltaTime * 400);
			transform.Translate (Vector3.right * speed, Space.World);
		} else {
			transform.Rotate(Vector3.forward * Time.deltaTime * 400);
			transform.Translate (Vector3.left * speed, Space.World);
		}
	}

	protected bool CheckOutOfScreen() {
		float x = transform.position.x;

		if(this._onRigth) {
			// Half the sprite width past the edge means the sprite has fully left the screen.
			if(x > GScreen.width + size.x / 2) {
				return true;
			}
			return false;
		}
		else 
		{
			if(x < - size.x / 2) {
				return true;
			}
			return false;
		}
	}
}
