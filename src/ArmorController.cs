/*
 * Bubble item that gives the ninja armor and plays the armor sound when picked up. Awake sets
 * overrideScale before calling the base Awake so the default bubble scale is skipped. It then
 * scales only the item sprite by its own factor.
 */
using UnityEngine;

public class ArmorController : ItemInBubbleController {

	public override bool DoItemAction ()
	{
		Debug.Log("[ARMOR] DoItemAction");
		// The ninja may not have existed when the base Awake ran, so it is looked up again here.
		if (ninjaManager == null)
		{
			RefindNinjaObject();
		}
		ninjaManager.EnableArmor();
		
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.ARMOR), 1.0f);
		
		return true;				
	}

    protected void Awake() {
		overrideScale = true;		
		
		base.Awake();
		
		float armorScale = PortingHelper.GetArmorInBubbleScale();
		if (armorScale != 1f)
		{
			this.itemSprite.scale = new Vector3(armorScale, armorScale, armorScale);
		}
	}
}
