/*
 * Base for objects that slide straight across the screen at a set speed. Start places the object
 * one width beyond the starting edge, and Update moves it by ObjectSpeed per second. Once it is
 * two widths past the far edge, it is unregistered from the ItemSpawnManager and destroyed. Left,
 * ObjectWidth, ObjectSpeed and ObjectY must be set before Start.
 */
using UnityEngine;

public abstract class MovingObjectController : MonoBehaviour 
{
	protected ItemSpawnManager itemSpawnManager;

	protected float _objectWidth;
	protected bool _left = false;
	protected float _objectSpeed;
	private float _objectY = 0f;
	
	public float ObjectWidth { 
		get { return this._objectWidth; }
		set { this._objectWidth = value; }
	}

	public bool Left { 
		get { return this._left; }
		set { this._left = value; }
	}

	public float ObjectSpeed { 
		get { return this._objectSpeed; }
		set { this._objectSpeed = value; }
	}

	public float ObjectY { 
		get { return this._objectY; }
		set { this._objectY = value; }
	}

	protected void Start()
	{
		itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
		
		PreSetPosition();
	}

	public void PreSetPosition() 
	{
		float x = this.Left ? -this._objectWidth : GScreen.width + this._objectWidth;

		// A y of 0 means none was chosen, so a real y of 0 is replaced by a random height in the
		// middle third of the screen.
		if(this.ObjectY == 0) {
			this.ObjectY = Random.Range (GScreen.height / 3, GScreen.height * 2 / 3);
		}
	
		transform.position = new Vector3(x, this.ObjectY, transform.position.z);
	}

	
	protected void Update () 
	{		
		if(CheckOutOfScreen())
		{
			itemSpawnManager.RemoveItem(gameObject);
			// Returning right after Destroy skips moving the object on its last frame.
			Destroy(this.gameObject);	

			return;
		}
		
		float speed = this._objectSpeed * Time.deltaTime;
		
		if (this.Left) {
			transform.Translate (Vector3.right * speed, Space.World);
		} else {
			transform.Translate (Vector3.left * speed, Space.World);
		}
	}

	protected bool CheckOutOfScreen() {
		float x = transform.position.x;
		
		if(this.Left) {
			// With ObjectWidth 50 moving right, the object starts at x -50 and is removed once x
			// passes the screen width plus 100.
			return x > GScreen.width + this._objectWidth * 2;
		}else 
		{
			return x < - this._objectWidth * 2;
		}
	}
}
