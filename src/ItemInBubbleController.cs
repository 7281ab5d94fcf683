/*
 * Base for items floating inside a bubble. Awake scales the item, moves it forward in z, and
 * creates a bubble child slightly behind it. It also looks up the ninja. Update spins the item
 * while it floats and counts its time to live. On contact with the ninja, the item is hidden, its
 * action runs, and the bubble is detached to play its pop before the item is destroyed.
 */
using UnityEngine;

public abstract class ItemInBubbleController : AbstractBonusController 
{	
	public GameObject bubblePrefab;	
	protected GameObject bubble;
	protected NinjaManager ninjaManager;
	protected tk2dAnimatedSprite bubbleAnim;
	protected tk2dBaseSprite itemSprite;
	
	protected bool overrideScale;
	protected Vector3 initialPos;
	private bool rotationAdjusted;	

	public void Awake()
	{
		// Sets TimeToLive; subclasses that set overrideScale must do so before this call to skip
		// the default scaling below.
		base.Awake();
		
		if (!overrideScale)
		{
			normalScale = PortingHelper.GetItemInBubbleScale();
			if (normalScale != 1f)
			{
				transform.localScale = new Vector3(normalScale, normalScale, normalScale);
			}
		}

		// The item moves to z minus 1 and the bubble goes to z plus 2 from there, so the bubble
		// ends one unit behind the original depth.
		this.initialPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 1);
		this.transform.position = this.initialPos;

		Vector3 bubblePos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 2);
		bubble = Instantiate(this.bubblePrefab, bubblePos, Quaternion.identity) as GameObject;
		bubbleAnim = bubble.GetComponent<tk2dAnimatedSprite>();		

		// Parenting makes the bubble follow the item's tweens and bobbing.
		bubble.transform.parent = gameObject.transform;
		
		itemSprite = GetComponent<tk2dBaseSprite>();
		GameObject ninjaObject = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
		if (ninjaObject != null)
		{
			ninjaManager = ninjaObject.GetComponent<NinjaManager>();
		}
	}

	protected void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == GameContstants.NINJA_TAG_NAME && !collided)
		{
			collided = true;	
			
			DestroyCollider();

			// The sprite is hidden at once so the item disappears while the bubble pops.
			itemSprite.renderer.enabled = false;		
			
			DoItemAction();	
			
			// Detaching is needed because destroying the item would also destroy its child bubble
			// before the pop animation finished.
			bubble.transform.parent = null;
			bubble.GetComponent<BubbleController>().PlayBubbleAnimation();
			
			DestroyItem();
		}
	}
	
	public void RefindNinjaObject()
	{
		GameObject ninjaObject = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
		if (ninjaObject != null)
		{
			ninjaManager = ninjaObject.GetComponent<NinjaManager>();
		}
	}

	public void Update()
	{
		CountTimeToLive();
		if (!collided)
		{
			//Rotates the bubble and the item inside to transmit floating effect
			itemSprite.gameObject.transform.Rotate(Vector3.back * Time.deltaTime * 40, Space.World);
			bubble.transform.Rotate(Vector3.forward * Time.deltaTime * 40, Space.World);
			// Resets the bubble to just behind the item each frame.
			bubble.transform.localPosition = new Vector3(0,0,1);
		}
	}
}
