/*
 * Drives the player ninja: it places the ninja at a start point chosen by game type and steer
 * mode, turns taps into angled upward pushes, and reacts to spikes, shuriken and walls. A tap goes
 * through Tapped, which works out a tilted force and queues it, and FixedUpdate then applies it on
 * the physics step. Several effects work by rewriting the scene-wide Physics.gravity: the air
 * tunnel, gravity-off, touch drift and paddle steering all write it, in Update or in their
 * setters. Start finds the three child sprites, measures the sprite size and builds the armor
 * child that later calls depend on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NinjaManager : MonoBehaviour {
	public GameObject puffAnimationPrefab;
	public GameObject puffStarPrefab;
	
	private GameManager manager;
	private IngameMusicStore ingameMusic;
	private HudManager hudManager;
	
	private tk2dSprite sprite;
	private tk2dSprite spriteDrunk;
	private tk2dSprite spriteKilled;
	/// <summary>
	/// The sprite whose renderer SetForegroundSprite enabled last.
	/// </summary>
	private tk2dSprite currentSprite;
	
	/// <summary>
	/// Bounds of the normal sprite, taken in Start; a tap half this width from the centre gives the
	/// full tilt angle.
	/// </summary>
	private Vector3 spriteSize;
	
	private bool _alive = false;
	private bool _drunk = false;
	private bool _gravityOff = false;
	private bool _heavy = false;
	
	/// <summary>
	/// Gravity saved by SetGravityOff and put back by SetGravityOn.
	/// </summary>
	private Vector3 currentGravity;
	
	private ItemSpawnManager spawnManager;
	
	//stupid names, but those are based on intial direction on level with air tunnel
	private bool airTunnelEnabled= false;
	/// <summary>
	/// True while the sideways tunnel gravity is in force, so the random push is chosen once on
	/// entering the band and cleared once on leaving it.
	/// </summary>
	private bool airApplied = false;
	private bool airLeft;
	
	/// <summary>
	/// The tunnel acts only while the ninja's y lies strictly between lowerTunnelY and
	/// upperTunnelY.
	/// </summary>
	private float upperTunnelY;
	private float lowerTunnelY;
	
	/// <summary>
	/// Forces waiting for the next physics step; QueueForce fills this list and FixedUpdate empties
	/// it.
	/// </summary>
	private LinkedList<Vector3> forces = new LinkedList<Vector3>();
	
	//armor
	public GameObject armorPrefab;
	
	//decoy
	private GameObject armor;
	
	private bool armorEnabled =false;
	/// <summary>
	/// Armor pieces left, counting down from 4 to 0 as hits land.
	/// </summary>
	private int armorCount;
	/// <summary>
	/// Base scale from PortingHelper; the burger growth and the shrink back are both measured from
	/// it.
	/// </summary>
	private float ninjaScale;
	/// <summary>
	/// Collider material held aside in level mode while the collider has none; it is put back on
	/// the first tap.
	/// </summary>
	private PhysicMaterial ninjaMaterial;
	
	/// <summary>
	/// True in level mode until the first tap; it gates the tilt drift and the wall sound.
	/// </summary>
	public bool noMaterial = false;
	private float currentScale;
	private bool swelling;
	
	
	public bool Alive {
		get {
			return _alive;
		}
		set {
			_alive = value;
		}
	}
	
	public bool Drunk {
		get {
			return _drunk;
		}
	}

	public bool GravityOff {
		get {
			return _gravityOff;
		}
	}
	
	public bool Heavy {
		get {
			return _heavy;
		}
		set {
			_heavy = value;
		}
	}
	
	// Use this for initialization
	void Awake () {
		// Both objects are looked up by name, so the scene must contain "game_manager" and
		// "game_hud".
		GameObject gameManagerGameObject = GameObject.Find("game_manager");
		manager = gameManagerGameObject.GetComponent<GameManager>();
		spawnManager = gameManagerGameObject.GetComponent<ItemSpawnManager>();
		
		ingameMusic = gameManagerGameObject.GetComponent<IngameMusicStore>();
		
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		
		ninjaScale = PortingHelper.GetNinjaScale();
		if (ninjaScale != 1.0f) {
			this.transform.localScale = new Vector3(ninjaScale, ninjaScale, ninjaScale);
		}
		
		// Endless mode starts at screen centre. Touch starts at y 151, and paddle at 363 or 265.5
		// depending on HD. Any other pairing keeps the prefab's position.
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS) {
			this.transform.position = new Vector3(GScreen.width / 2, GScreen.height / 2, 130f);
		} else if (GameManager.SteerMode == GameManager.Steer.TOUCH) {
			//position on zero level
			this.transform.position = new Vector3(GScreen.width / 2, 151f, 130f);
		} else if (GameManager.SteerMode == GameManager.Steer.PADDLE) {
			if (PortingHelper.isHD()) {
				this.transform.position = new Vector3(GScreen.width / 2, 363f, 130f);
			} else {
				this.transform.position = new Vector3(GScreen.width / 2, 265.5f, 130f);
			}
		}
		
		//adding phys material for campaign
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL) {
			// In level mode the collider's material is taken off until the first tap; the cast
			// expects a SphereCollider.
			SphereCollider ninjaCollider = this.GetComponent<Collider>() as SphereCollider;
			ninjaMaterial = ninjaCollider.material;
			ninjaCollider.material = null;
			noMaterial = true;
		}
		
	}
	
	// Use this for initialization
	void Start () {
		// Sprites are matched by child name, and SetForegroundSprite touches all three, so every
		// name must be present.
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite spriteComponent in sprites) {
			if (spriteComponent.gameObject.name == "ninja_sprite") {
				this.sprite = spriteComponent;
			} else if (spriteComponent.gameObject.name == "ninja_drunk_sprite") {
				this.spriteDrunk = spriteComponent;
			} else if (spriteComponent.gameObject.name == "ninja_killed_sprite") {
				this.spriteKilled = spriteComponent;
			}
		}
		this.spriteSize = this.sprite.GetBounds().size;
		SetForegroundSprite(0);
		// Only endless mode gets an upward push at start.
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS) {
			//adding force to the ninja, this is only the one time force
			this.gameObject.rigidbody.AddForce(Vector3.up * GameContstants.INIT_FORCE_VALUE, ForceMode.Force);
		}
		//set param
		Alive = true;
		_drunk = false;
		_gravityOff = false;
		_heavy = false;
		airTunnelEnabled = false;
		airApplied = false;
		
		armorEnabled = false;
		
		
		//create decoy armor
		armor = Instantiate(armorPrefab, transform.position, transform.rotation) as GameObject;
		
		// The armor is a scaled copy placed under the ninja and hidden until EnableArmor shows it.
		float armorScale = PortingHelper.GetArmorScale();
		if (armorScale != 1.0f) {
			armor.transform.localScale = new Vector3(armorScale, armorScale, armorScale);
		}
		
		//remove decoy colliders
		Destroy(armor.GetComponentInChildren<Collider>());
		
		armor.transform.parent = this.transform;
		// Offsets the armor 5 right, 50 up and 1 nearer on z from the ninja's position.
		armor.transform.position = new Vector3(armor.transform.position.x + 5f, armor.transform.position.y + 50f, armor.transform.position.z - 1);
		
		armor.SetActiveRecursively(false);
	}

	/// <summary>
	/// Id 0 shows the normal sprite, 1 the drunk one and 2 the killed one; any other id changes
	/// nothing.
	/// </summary>
	private void SetForegroundSprite(int spriteId) {
		if (spriteId == 0) {
			this.sprite.gameObject.renderer.enabled = true;
			this.spriteDrunk.gameObject.renderer.enabled = false;
			this.spriteKilled.gameObject.renderer.enabled = false;
			this.currentSprite = this.sprite;
		} else if (spriteId == 1) {
			this.sprite.gameObject.renderer.enabled = false;
			this.spriteDrunk.gameObject.renderer.enabled = true;
			this.spriteKilled.gameObject.renderer.enabled = false;
			this.currentSprite = this.spriteDrunk;
		} else if (spriteId == 2) {
			this.sprite.gameObject.renderer.enabled = false;
			this.spriteDrunk.gameObject.renderer.enabled = false;
			this.spriteKilled.gameObject.renderer.enabled = true;
			this.currentSprite = this.spriteKilled;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Leaving the GScreen rectangle kills the ninja. Destroy takes effect at the end of the
		// frame, so the rest of Update still runs this frame.
		if (transform.position.y < 0 || transform.position.y > GScreen.height || transform.position.x < 0
			|| transform.position.x > GScreen.width) {
					
			Alive = false;
			manager.NinjaDestroyed();
			Destroy(this.gameObject);
		}
		
		//air tunnel disable gravity on X axis, and enable it after Y is passed
		if (airTunnelEnabled) {
			float ninjaY = this.transform.position.y;
			if (ninjaY > lowerTunnelY && ninjaY < upperTunnelY) {
				if (!airApplied) {
					airApplied = true;
					//since this doesn't happen every Update() loop it's ok
					Physics.gravity = new Vector3(airLeft ? UnityEngine.Random.Range(1000, 1500) + hudManager.GravityLevel * 200
						: UnityEngine.Random.Range(-1500, -1000) - hudManager.GravityLevel * 200, Physics.gravity.y, Physics.gravity.z);
					Debug.Log("GRAVITY X -> " + Physics.gravity.x);
				}
			} else {
				// Leaving the band zeroes x again.
				if (airApplied) {
					airApplied = false;
					Physics.gravity = new Vector3(0, Physics.gravity.y, Physics.gravity.z);
				}
			}
		} else {
			// With no tunnel, any x gravity is cleared, and z too. This runs before the steering
			// below, so paddle steering ends each frame at exactly ±100 instead of adding up.
			if (Physics.gravity.x != 0.0f) {
				Physics.gravity = new Vector3(0, Physics.gravity.y, 0);
			}
		}
		
		//adding material for first tap and drag ninja with acceleration vector
		if (noMaterial && GameManager.SteerMode == GameManager.Steer.TOUCH) {
				float x = - Input.acceleration.x;
				if (x > 0.0f) {
					x = Mathf.Abs(x);
					Physics.gravity = new Vector3(-150, Physics.gravity.y, Physics.gravity.z);
				} else {
					x = Mathf.Abs(x);
					Physics.gravity = new Vector3(150, Physics.gravity.y, Physics.gravity.z);
				}
		}
		
		// Paddle steering adds 100 to or takes 100 from the current x gravity every frame. Inside
		// an applied tunnel band the change adds up frame after frame.
		if (GameManager.SteerMode == GameManager.Steer.PADDLE) {
				float x = - Input.acceleration.x;
				if (x > 0.0f) {
					x = Mathf.Abs(x);
					Physics.gravity = new Vector3(Physics.gravity.x - 100, Physics.gravity.y, Physics.gravity.z);
				} else {
					x = Mathf.Abs(x);
					Physics.gravity = new Vector3(Physics.gravity.x + 100, Physics.gravity.y, Physics.gravity.z);
				}
		}
	}
	
	/// <summary>
	/// Ignored in endless mode, where the ninja is only removed by leaving the screen.
	/// </summary>
	public void DestroyNinja() {
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS) {
			return;
		}
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Grows the ninja by 25% in 0.1 s, then SwellDone shrinks it back. For example, a scale of 1.0
	/// goes to 1.25 and back to 1.0.
	/// </summary>
	private void Swell() {
		//a tap while swelling keeps the scale the swell started from, so rapid taps don't grow the ninja
		if (!swelling) {
			currentScale = this.gameObject.transform.localScale.x;
			swelling = true;
		}
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", currentScale + currentScale * 0.25f, "y", currentScale + currentScale * 0.25f, "z", currentScale + currentScale * 0.25f, "time", 0.1, "onComplete", "SwellDone"));
	}
	
	/// <summary>
	/// iTween calls SwellDone and SwellOver by name through "onComplete", so renaming them stops
	/// the chain.
	/// </summary>
	private void SwellDone() {
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", currentScale, "y", currentScale, "z", currentScale, "time", 0.1, "onComplete", "SwellOver"));
	}
	
	private void SwellOver() {
		swelling = false;
	}
	
	// touch handler
	public void Tapped(Vector3 touchPosition) {
		//coordinates conversion
		float touchX = touchPosition.x * GScreen.width / Screen.width;
		float touchY = touchPosition.y * GScreen.height / Screen.height;
		touchPosition = new Vector3(touchX, touchY, 0);
			
		Swell();
		
		// This first tap in level mode runs once: it clears the tilt drift, puts the material back
		// and tells the manager.
		if (noMaterial) {
			Physics.gravity = new Vector3(0, Physics.gravity.y, Physics.gravity.z);
			
			//adding material when needed
			SphereCollider ninjaCollider = this.GetComponent<Collider>() as SphereCollider;
			ninjaCollider.material = ninjaMaterial;
			
			noMaterial = false;
			manager.NinjaFirstTapped();
		}
		
		//work out random start angle
		Vector3 ninjaPosition = this.transform.position;
		// A tap exactly on the centre line counts as left.
		bool directionLeft = (touchPosition.x <= ninjaPosition.x ? true : false);
		float distanceFromCenter = Mathf.Abs(touchPosition.x - ninjaPosition.x);
		
		//normalize distanceFromCenter to the maximum, that would be ninja width / 2
		if (_drunk && distanceFromCenter < 10f) {
			distanceFromCenter = UnityEngine.Random.Range(spriteSize.x / 4, spriteSize.x / 2);
		}
		
		// The angle grows linearly with distance; a tap a quarter-width away gives half the
		// maximum angle. A tap beyond half the width goes past the maximum, as nothing clamps it.
		float startAngle = (_drunk ? GameContstants.MAX_DRUNK_ANGLE : GameContstants.MAX_ANGLE) * distanceFromCenter / (spriteSize.x / 2);
		// A positive angle about the z axis turns up toward -x. A left tap therefore gives a
		// negative angle and a push to the right.
		startAngle = (directionLeft ? startAngle * -1 : startAngle);
		
		//now reverse for drunk, since we get it from the back of the game
		if (_drunk) {
			// Flipping the sign makes a drunk ninja move toward the tap instead.
			startAngle *= -1;
		}
		
		Vector3 upVector = Vector3.up;
		Quaternion directionQuat = Quaternion.AngleAxis(startAngle, Vector3.forward);
		Vector3 directionVector = directionQuat * upVector;
		// While gravity is off, the push is halved.
		Vector3 force = directionVector * (_gravityOff ? GameContstants.FORCE_VALUE_ / 2 : GameContstants.FORCE_VALUE_);
		QueueForce(force);
		
		//create puff animation
		float puffRandomAngle = UnityEngine.Random.Range(-180, 180);
		Quaternion puffQuaternion = Quaternion.AngleAxis(puffRandomAngle, Vector3.forward);
		Vector3 puffPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 5);
		Instantiate(puffAnimationPrefab, puffPosition, puffQuaternion);
		//add animation of the puff stars
		EmitPuffStars(false);
		
		// Level mode counts each tap as a jump.
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL) {
			GameManager.Level.JumpNumber++;
		}
	}
	
	private void EmitPuffStars(bool impaled) {
		Vector3 ninjaPosition = this.transform.position;
		LinkedList<GameObject> puffStars = new LinkedList<GameObject>();
		// The count follows Alive. The death path sets Alive false before calling this, so a death
		// uses the killed count.
		for(int i=0;i<(Alive ? GameContstants.NINJA_PUFF_STAR_COUNT : GameContstants.NINJA_PUFF_STAR_KILLED_COUNT);i++) {
			GameObject puffStarObject = Instantiate(puffStarPrefab, ninjaPosition, Quaternion.identity) as GameObject;
			//make them invisible, and tween one simple next class will make it visible
			puffStarObject.renderer.enabled = false;
			if (impaled) {
				puffStarObject.GetComponent<tk2dSprite>().color = Color.red;
			}
			puffStars.AddLast(puffStarObject);
		}
		foreach(GameObject puffStarObject in puffStars) {
			var starX = this.transform.position.x + UnityEngine.Random.Range(-200, 200);
			var starY = this.transform.position.y + UnityEngine.Random.Range(-200, 200);
			puffStarObject.renderer.enabled = true;
			//will leave here for a moment to fade away
			Destroy(puffStarObject, 0.25f);
			iTween.MoveTo(puffStarObject, iTween.Hash("x", starX, "y", starY, "time", 0.7f, "easetype", iTween.EaseType.easeOutQuint));
		}
		puffStars.Clear();
	}
	
	void OnCollisionEnter(Collision collision) {
		
		if (collision.gameObject.tag == GameContstants.SPIKES_TAG_NAME || collision.gameObject.tag == GameContstants.SHURIKEN_TAG_NAME) {
			// The Dev.NINJA_IMMORTAL flag lets spikes and shuriken do nothing at all.
			if (Dev.NINJA_IMMORTAL) {
				return;
			}
			
			//if armor, dont kill
			if (armorEnabled) {
				//make a decoy crash
				if (armorCount == 4) {
					armor.transform.FindChild("armlet_left").gameObject.active = false;
				} else if (armorCount == 3) {
					armor.transform.FindChild("armlet_right").gameObject.active = false;
				} else if (armorCount == 2) {
					armor.transform.FindChild("mask").gameObject.active = false;
				} else if (armorCount == 1) {
					armor.transform.FindChild("helmet").gameObject.active = false;
				}
				armorCount--;
				
				if (armorCount > 0) {
					//emit stars sound
					EmitPuffStars(true);
					//tear sound
					MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.ARMOR), 1.0f);
				} 
				
				// The fourth hit gets no stars or tear sound, since the count is already 0. It
				// hides the armor and clears ARMOR_SPAWNED, so the spawner may offer armor again.
				if (armorCount == 0) {
					armor.SetActiveRecursively(false);
					armorEnabled = false;
					//this case not to have second armour
					ItemSpawnManager.ARMOR_SPAWNED = false;
				}
			} else {
				// Gravity is put back before death, so the saved gravity does not stay at zero.
				if (GravityOff) {
					SetGravityOn();
				}
				
				//impale sound
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LIFE), 1.0f);
				
				//remove collisions
				Destroy(GetComponent<Collider>());
				
				//move away from the wall
				Vector3 newNinjaPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f);
				// With its collider gone, the ninja takes no further hits. It is also moved to z
				// 0.
				gameObject.transform.position = newNinjaPosition;
				
				manager.NinjaImpaled();
			
				// Alive is set before EmitPuffStars so the killed star count is used.
				Alive = false;
				SetForegroundSprite(2);
				//emit stars
				EmitPuffStars(true);
				//ninja killed sound
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.DEATH), 1.0f);	
			}
			
		} else if (collision.gameObject.tag == GameContstants.NO_SPIKES_WALL_TAG_NAME) {
			//only play sound when no material
			if (!noMaterial) {
				//ninja hit a wall sound
				MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1.0f);	
				// Hitting a wall counts as a level jump, but only after the first tap.
				if (GameManager.GameType == GameManager.Type.TYPE_LEVEL) {
					GameManager.Level.JumpNumber++;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Raises the shared static force, so every later tap from any caller pushes harder.
	/// </summary>
	public float UpdateForce() {
		GameContstants.FORCE_VALUE_ += GameContstants.FORCE_INCREMENT_VALUE;
		return GameContstants.FORCE_VALUE_;
	}
	
	public void NinjaDrunk() {
		_drunk = true;
		SetForegroundSprite(1);
	}
	
	public void NinjaSober() {
		_drunk = false;
		SetForegroundSprite(0);
	}
	
	/// <summary>
	/// Meant to be paired with SetGravityOn, which restores the gravity saved here.
	/// </summary>
	public void SetGravityOff() {
		//switch off the gravity for the NJ object
		currentGravity = Physics.gravity;
		Physics.gravity = Vector3.zero;
		_gravityOff = true;
	}
	
	public void SetGravityOn() {
		Physics.gravity = currentGravity;
		_gravityOff = false;
	}
	
	public void SetHeavyWeight() {
		//weight is mass * gravity, so twice the weight is twice the mass, even with no gravity
		rigidbody.mass = rigidbody.mass * 2;
		Heavy = true;
	}
	
	public void SetNormalWeight() {
		rigidbody.mass = GameContstants.NINJA_MASS;
		Heavy = false;
	}
	
	public void SetMagnet() {
		DoMagnet();
	}
	
	/// <summary>
	/// Runs once per call: each spawned item that has a CoinController is told the ninja's position
	/// now. Other items are skipped.
	/// </summary>
	private void DoMagnet() {
		//check that the coins are near
		LinkedList<GameObject> items = spawnManager.getAttactiveItems();
		foreach(GameObject item in items) {
			CoinController coin = item.GetComponent<CoinController>();
			if (coin != null) {
				coin.Attract(this.transform.position);
			}
		}
	}
	
	public void EatBurger() {
		// Grows the ninja to 1.5 times the base scale over 1 s, then EatBurgerTime decides whether
		// it shrinks back.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", ninjaScale * 1.5f, "y", ninjaScale * 1.5f, "z", ninjaScale * 1.5f, "time", 1, "easetype", iTween.EaseType.easeOutQuint, "onComplete", "EatBurgerTime"));
	}
	
	private void EatBurgerTime() {
		//according to testers 2 animations looked the same, going to use time strategy
		if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS || (GameManager.GameType == GameManager.Type.TYPE_LEVEL && !GameManager.Level.BurgerOn)) {
			StartCoroutine(GetNormal(GameContstants.NINJA_GET_NORMAL_TIME));
		}
	}
	
	IEnumerator GetNormal(float getNormalTime) {
		yield return new WaitForSeconds(getNormalTime);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", ninjaScale, "y", ninjaScale, "z", ninjaScale, "time", 1, "easetype", iTween.EaseType.easeInQuint));
	}
	
	/// <summary>
	/// The left flag picks positive x gravity, and the two y values bound the band checked in
	/// Update.
	/// </summary>
	public void EnableAirTunnel(bool left, float upperY, float lowerY) {
		airLeft = left;
		upperTunnelY = upperY;
		lowerTunnelY = lowerY;
		
		airTunnelEnabled = true;
	}
	
	/// <summary>
	/// The x gravity itself is cleared by Update on the next frame.
	/// </summary>
	public void DisableAirTunnel() {
		airTunnelEnabled = false;
		airApplied = false;
	}
	
	public void EnableArmor() {
		// Calls made while armor is active are ignored, so they do not top the count back up to 4.
		if (!armorEnabled) {
			//one armor = 4 shields
			armorCount = 4;
			armor.SetActiveRecursively(true);
			armorEnabled = true;
		}
		
	}
	
	public void QueueForce(Vector3 force) {
		forces.AddLast(force);
	}
	
	//squeeze force into actuall physics thread
	void FixedUpdate () {
		// Only the first queued force is applied each step; Clear drops the rest. For example, two
		// taps between physics steps give a single push.
		if (forces.Count > 0) {
			foreach(Vector3 force in forces) {
				this.gameObject.rigidbody.AddForce(force, ForceMode.Force);
				break;
			}
			forces.Clear();
		}
	}
}
