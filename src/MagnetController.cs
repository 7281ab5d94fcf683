/// <summary>
/// A magnet bubble with its own lifetime from SpawnParams. On pickup it looks up the ninja manager
/// again if it is unset, turns on the ninja's magnet and plays the magnet sound, always returning
/// true.
/// </summary>
public class MagnetController : ItemInBubbleController
{
    private void Awake()
    {
        base.Awake();
        TimeToLive = SpawnParams.MAGNET_LIVE_TIME;
    }

    public override bool DoItemAction()
    {
        if (ninjaManager == null)
        {
            RefindNinjaObject();
        }
        ninjaManager.SetMagnet();
        MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.MAGNET), 1f);
        return true;
    }
}
