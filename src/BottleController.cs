using UnityEngine;
using System.Collections;

public class BottleController : ItemInBubbleWithActionController {

	protected void Awake()
	{		
		base.Awake();
		
		this.itemType = ItemType.BEER;
	}
	
	public override bool DoItemAction ()
	{		
		if (ninjaManager == null)
		{
			RefindNinjaObject();
		}

		if (!ninjaManager.Drunk)
		{
			//if it has a gravity off, the gravity from the ninja, and destroy the item from Hud
			ItemInBubbleWithActionController itemOnHud = hudManager.UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType.GRAVITY_OFF);
			if (itemOnHud != null)
			{
				ninjaManager.SetGravityOn();		
				Destroy(itemOnHud.gameObject);
			}
			
			//since it is a bottle and I drink it, it will be drunk for some time
			ninjaManager.NinjaDrunk();
			
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.BEER), 1.0f);

			return true;
		}
		
		return false;		
	}
	
	protected override void DoItemActionOnHud ()
	{
		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL && GameManager.Level.BeerOn)
		{
		}
		else
		{
			StartCoroutine(DrunkTime());
		}
	}

	IEnumerator DrunkTime() 
	{		
		yield return new WaitForSeconds(GameContstants.DRUNK_TIME_NO_BINK_TIME);					
		
		for (int i = 0; i < 6; i++)
		{
			itemSprite.renderer.enabled = !itemSprite.renderer.enabled;						
			
			yield return new WaitForSeconds(0.3f);		
		}
		
		hudManager.UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType.BEER);
		ninjaManager.NinjaSober();
		
		DestroyItem();
	}
}
