/*
 * A purse bubble with its lifetime from SpawnParams. On pickup it logs, starts the spawn manager's
 * coin bloom and plays the purse sound, always returning true.
 */
using UnityEngine;

public class PurseController : ItemInBubbleController
{
    private void Awake()
    {
        base.Awake();
        TimeToLive = SpawnParams.PURSE_LIVE_TIME;
    }

    public override bool DoItemAction()
    {
        Debug.Log("[PURSE] DoItemAction");
        itemSpawnManager.ActivateCoinBloom();
        MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.PURSE), 1f);
        return true;
    }
}
