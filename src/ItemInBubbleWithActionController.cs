/*
 * Bubble item that stays in play after pickup. If DoItemAction succeeds, the item registers on the
 * HUD, flies to its HUD slot and starts its HUD behaviour through DoItemActionOnHud. Otherwise it
 * is destroyed. itemType selects both the HUD position and whether the item spins.
 */
using UnityEngine;

public abstract class ItemInBubbleWithActionController : ItemInBubbleController
{	
	protected HudManager hudManager;
	private float itemHeight;
	private float itemWidth;
	
	public enum ItemType {LANTERN, BEER, GRAVITY_OFF, HEAVY};
	protected bool doAction;		
	public ItemType itemType;
	
	protected void Awake()
	{
		base.Awake();
		
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		itemWidth = itemSprite.GetBounds().size.x * normalScale;
		itemHeight = itemSprite.GetBounds().size.y * normalScale;
		
		doAction = true;
	}
	
	protected void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided)
		{
			collided = true;
			
			DestroyCollider();
			
			// The bubble is unparented and popped first so it survives while the item itself keeps
			// living on the HUD.
			bubble.transform.parent = null;
			bubble.GetComponent<BubbleController>().PlayBubbleAnimation();
			
			// Stops the appear and bob tweens, then resets the scale to 1, so the flight to the
			// HUD starts from a still, known size.
			iTween.Stop(base.gameObject);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
																
			// Because collided is now true, CountTimeToLive never vanishes the item, so a
			// collected item can stay on the HUD past its lifetime.
			doAction = DoItemAction();			
			
			if (doAction)
			{									
				//register item to Hud
				hudManager.RegisterItemOnHud(this);		
				
				MoveToHud();
				
				DoItemActionOnHud();
				
				itemSprite.gameObject.transform.rotation = Quaternion.identity;
			}
			else
			{
				DestroyItem();
			}
		}
	}
	
	protected void MoveToHud()
	{
		Vector3 moveTo = PortingHelper.GetHudPosition(this.itemType);
		iTween.Stop(base.gameObject);
		// Restores normalScale if it is not 1; otherwise the item keeps the scale of 1 set on
		// pickup.
		ResetScale();		
		// Flies to the HUD slot in 1.5s and then sends ItemOnHudLanded by message.
		iTween.MoveTo(this.gameObject, iTween.Hash("x",moveTo.x, "y",moveTo.y, "z",moveTo.z,"time", 1.5, "onComplete", "ItemOnHudLanded"));
	}
	
	protected abstract void DoItemActionOnHud();
	
	public void Update()
	{
		CountTimeToLive();
		// Lantern items are never spun; the others spin like plain bubble items.
		if (this.itemType != ItemType.LANTERN && !collided)
		{
			//Rotates the bubble and the item inside to transmit floating effect 
			this.itemSprite.gameObject.transform.Rotate(Vector3.back * Time.deltaTime * 40, Space.World);
			this.bubble.transform.Rotate(Vector3.forward * Time.deltaTime * 40, Space.World);
			this.bubble.transform.localPosition = new Vector3(0,0,1);
		}
	}
}
