/*
 * Bubble item that makes the ninja eat a burger and plays the burger sound. Like the armor item,
 * it sets overrideScale before the base Awake and then applies its own sprite scale when it
 * differs from 1.
 */
using UnityEngine;

public class BurgerController : ItemInBubbleController {

	protected void Awake()
	{
		this.overrideScale = true;
		
		base.Awake();

		float burgerScale = PortingHelper.GetBurgerScale();
		if (burgerScale != 1f)
		{
			this.itemSprite.scale = new Vector3(burgerScale, burgerScale, burgerScale);
		}
	}

	public override bool DoItemAction ()
	{
		Debug.Log("[BURGER] DoItemAction");
        // Refinds the ninja if it was not found during Awake, so ninjaManager is set before use.
        if (ninjaManager == null) {
			RefindNinjaObject();
		}
        ninjaManager.EatBurger();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.HAMBURGER), 1.0f);
		
		return true;				
	}
}
