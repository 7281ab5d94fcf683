/*
 * A heart bubble that adds a life. On the ninja's trigger it marks itself collected, drops its
 * collider, adds the life, detaches and pops its bubble, then flies to the "life" object and
 * destroys itself at the end of the flight.
 */
using UnityEngine;

public class HeartController : ItemInBubbleController 
{
    private HudManager hudManager;

    protected void Awake()
    {
        base.Awake();
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
    }

    public override bool DoItemAction()
    {
        hudManager.AddLife();
        MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LIFE), 1f);
        return true;
    }

    public void OnTriggerEnter(Collider other)
    {
        // The collided flag turns any repeat trigger calls into no-ops.
        if (other.gameObject.tag.Equals(GameContstants.NINJA_TAG_NAME) && !collided)
        {
            collided = true;
            DestroyCollider();
            DoItemAction();
            // Running tweens are stopped first so they don't compete with the flight below.
            iTween.Stop(gameObject);
            // Unparenting keeps the bubble in place for its pop animation while the heart flies
            // off.
            bubble.transform.parent = null;
            bubble.GetComponent<BubbleController>().PlayBubbleAnimation();
            Vector3 v = GameObject.Find("life").transform.position;
            // The flight takes 1 s at z = 0, and DestroyItem is called when it completes.
            iTween.MoveTo(gameObject, iTween.Hash("x", v.x, "y", v.y, "z", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "DestroyItem"));
        }
    }
}
