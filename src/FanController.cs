/*
 * Picking up the fan bubble turns on the spawn manager's air tunnel and plays the fan sound; it
 * always returns true.
 */
using UnityEngine;

public class FanController : ItemInBubbleController
{
    public override bool DoItemAction()
    {
        itemSpawnManager.ActivateAirTunnel();
        MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.FAN), 1f);
        return true;
    }
}
