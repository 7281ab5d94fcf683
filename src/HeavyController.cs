/*
 * A heavy-weight bubble. On pickup it makes the ninja heavy unless the ninja already is. Once the
 * item is on the HUD, a coroutine waits the set time, blinks the icon, unregisters it, restores
 * normal weight and destroys the item.
 */
using System.Collections;
using UnityEngine;

public class HeavyController : ItemInBubbleWithActionController
{
    private void Awake()
    {
        base.Awake();
        itemType = ItemType.HEAVY;
    }

    public override bool DoItemAction()
    {
        // The ninja manager is looked up again if it is not yet set.
        if (ninjaManager == null)
        {
            RefindNinjaObject();
        }
        if (!ninjaManager.Heavy)
        {
            ninjaManager.SetHeavyWeight();
            return true;
        }
        Debug.Log("Heavy already !!");
        return false;
    }

    protected override void DoItemActionOnHud()
    {
        // In level games whose level has HeavyOn set, no timer starts, so this item never restores
        // normal weight itself.
        if (GameManager.GameType == GameManager.Type.TYPE_LEVEL && GameManager.Level.HeavyOn)
        {
            return;
        }
        StartCoroutine(HeavyWeightTime());
    }

    private IEnumerator HeavyWeightTime()
    {
        yield return new WaitForSeconds(GameContstants.HEAVY_WEIGHT_TIME);
        // Six toggles 0.3 s apart give 1.8 s of blinking before the effect ends.
        for (int i = 0; i < 6; i++)
        {
            itemSprite.renderer.enabled = !itemSprite.renderer.enabled;
            yield return new WaitForSeconds(0.3f);
        }
        hudManager.UnregisterItemOnHud(ItemType.HEAVY);
        ninjaManager.SetNormalWeight();
        DestroyItem();
    }
}
