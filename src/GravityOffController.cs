/*
 * A gravity-off bubble. On pickup it cancels a registered beer effect and turns off the ninja's
 * gravity, unless gravity is already off. Once the item is on the HUD, a coroutine waits the set
 * time, blinks the icon, unregisters it, restores gravity and destroys the item.
 */
using System.Collections;
using UnityEngine;

public class GravityOffController : ItemInBubbleWithActionController
{
    private void Awake()
    {
        base.Awake();
        itemType = ItemType.GRAVITY_OFF;
    }

    public override bool DoItemAction()
    {
        // The ninja manager is looked up again if it is not yet set.
        if (ninjaManager == null)
        {
            RefindNinjaObject();
        }
        if (!ninjaManager.GravityOff)
        {
            // A registered beer item is taken off the HUD. If one existed, the ninja is sobered
            // and the beer's GameObject is destroyed.
            ItemInBubbleWithActionController beer = (ItemInBubbleWithActionController) hudManager.UnregisterItemOnHud(ItemType.BEER);
            if (beer != null)
            {
                ninjaManager.NinjaSober();
                DestroyItem(beer.gameObject);
            }
            ninjaManager.SetGravityOff();
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GRAVITY_OFF), 1f);
            return true;
        }
        Debug.Log("Gravity already OFF !!");
        return false;
    }

    protected override void DoItemActionOnHud()
    {
        StartCoroutine(GravityOffTime());
    }

    private IEnumerator GravityOffTime()
    {
        yield return new WaitForSeconds(GameContstants.GRAVITY_OFF_TIME);
        // Six toggles 0.3 s apart give 1.8 s of blinking; with an even count, the renderer ends in
        // the state it started in.
        for (int i = 0; i < 6; i++)
        {
            itemSprite.renderer.enabled = !itemSprite.renderer.enabled;
            yield return new WaitForSeconds(0.3f);
        }
        hudManager.UnregisterItemOnHud(ItemType.GRAVITY_OFF);
        ninjaManager.SetGravityOn();
        DestroyItem();
    }
}
