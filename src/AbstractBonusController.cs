/*
 * Runs the lifetime of a bonus item that can be picked up. It grows in, bobs, and either runs its
 * pickup action when the ninja touches it or shrinks away once its time to live runs out. Awake
 * picks the lifetime, Start plays the appear tween, and Update counts time. The shared collided
 * flag makes sure only one of the two endings, pickup or timeout, ever happens. Subclasses supply
 * the pickup effect through DoItemAction.
 */
using UnityEngine;
using System;

public abstract class AbstractBonusController : AbstractItemController
{
	protected bool collided;
	private float timeCounter;
	private float _timeToLive;

	protected void Awake()
	{
		// When a level requires collecting every item, the lifetime is multiplied by 200 so items
		// in practice never time out before the player reaches them.
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL && GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS)
		{
			//no time to live
			TimeToLive = GameContstants.DEFAULT_ITEM_LIVE_TIME * 200f;
		}
		else
		{
			TimeToLive = GameContstants.DEFAULT_ITEM_LIVE_TIME;
		}
	}

 	protected void Start()
	{
		// Reset here so a fresh item can be collected; AbstractItemController.Start must run
		// before any DestroyItem call because it looks up the spawn manager.
		collided = false;
		base.Start ();
		AnimateAppear ();
	}
	
	public float TimeToLive 
	{
		get { return this._timeToLive; }
		set { this._timeToLive = value; }
	}
	
	protected void Update () 
	{
		CountTimeToLive ();
	}

	protected void CountTimeToLive ()
	{
		timeCounter += Time.deltaTime;
				
		// The collided check stops the vanish from starting again on later frames, and stops it
		// from firing after a pickup.
		if(timeCounter > TimeToLive && !collided)
		{	
			collided = true;
			// The collider is removed first so the ninja cannot trigger a pickup while the item is
			// shrinking away.
			DestroyCollider ();
			AnimateVanish ();
		}
	}

	public override void AnimateAppear ()
	{
		//such an ugly solution, because with the iTween I didn't found a good solution for relative movement
		//and a easetype of animation
		float endMovingY = this.transform.position.y + UnityEngine.Random.Range(10,30);
		
		// Overshoots to 1.5 times normalScale in 0.3s (for example 1 to 1.5), then iTween sends
		// AppearScale on completion to settle back to normalScale.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",normalScale + normalScale/2, "y",normalScale + normalScale/2, "z",normalScale + normalScale/2,"time", 0.3, "easetype", iTween.EaseType.easeInQuart, "onComplete","AppearScale"));
		// Random.Range with ints excludes the maximum, so the bob height is 10 to 29 units;
		// pingPong repeats the 3s rise and fall until the object is destroyed.
		iTween.MoveTo (this.gameObject, iTween.Hash("y", endMovingY, "time", 3, "delay", 0.5, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	private void AppearScale()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",normalScale, "y",normalScale, "z",normalScale,"time", 0.5, "easetype", iTween.EaseType.easeOutQuart));
	}

	public override void AnimateVanish ()
	{
		// Two-step vanish: grow by 0.2 in 0.2s, then VanishScale shrinks to zero in 0.1s and calls
		// DestroyItem by message.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",normalScale + 0.2, "y",normalScale + 0.2, "z",normalScale + 0.2,"time", 0.2, "easetype", iTween.EaseType.easeInQuart, "onComplete","VanishScale"));
	}
	
	private void VanishScale()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",0, "y",0,"z",0,"time", 0.1, "easetype", iTween.EaseType.easeOutQuart, "onComplete","DestroyItem"));
	}

	public abstract bool DoItemAction();
	
	protected void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided)
		{
			// Set before anything else so a second trigger contact in the same or a later frame is
			// ignored; the bool returned by DoItemAction is not used here.
			collided = true;
			
            DestroyCollider();

            DoItemAction();           
            
			DestroyItem();	
		}
	}
}
