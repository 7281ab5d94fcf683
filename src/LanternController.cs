/*
 * A lantern worth 15 points. It shows its LanternValue for 0.7 s after Start, then removes that
 * text. On collision with the ninja it marks itself collected, drops its collider, spawns a flying
 * points popup, reports points and one lantern to the HUD, plays a sound, and shrinks before
 * DestroyItem.
 */
using System.Collections;
using UnityEngine;

public class LanternController : AbstractBonusController
{
    public GameObject flyingPointsPrefab;
    private HudManager hudManager;
    private tk2dSprite sprite;
  
    private int _lanternValue;
    public int LanternValue
    {
        get
        {
            return _lanternValue;
        }
        set
        {
            _lanternValue = value;
        }
    }

    private tk2dTextMesh lanternNumText;
    private int lanternPoints;

    void Awake()
    {
        base.Awake();
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();

        normalScale = PortingHelper.GetLanternScale();
        // The fixed 1.2 replaces the helper's value, so the lantern is scaled to 1.2 on each axis.
        normalScale = 1.2f;
        if (normalScale != 1f)
        {
            transform.localScale = new Vector3(normalScale, normalScale, normalScale);
        }
        lanternPoints = 15;
    }

    void Start()
    {
        sprite = GetComponent<tk2dSprite>();
        lanternNumText = GetComponentInChildren<tk2dTextMesh>();
        // LanternValue must be set after Instantiate but before Start for the label to show it.
        lanternNumText.text = "" + LanternValue;
        lanternNumText.Commit();
        base.Start();
        StartCoroutine(TextDisapear());
    }

    private IEnumerator TextDisapear()
    {
        yield return new WaitForSeconds(0.7f);
        // Only the label's GameObject is destroyed; the lantern itself stays.
        Destroy(lanternNumText.gameObject);
    }

    public override bool DoItemAction()
    {
        GameObject instance = (GameObject)Instantiate(flyingPointsPrefab, transform.position, Quaternion.identity);
        // The popup is deactivated while Points is set, so its enable-time logic runs again with
        // the value in place.
        instance.active = false;
        instance.GetComponent<FlyingPointsController>().Points = lanternPoints;
        instance.active = true;

        hudManager.PointsToAppend += lanternPoints;
        hudManager.GetManager().ValuesCollected(lanternPoints, LevelDef.Collect.POINTS);
        hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.LANTERNS);
        return true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(GameContstants.NINJA_TAG_NAME) && !collided)
        {
            collided = true;
            DestroyCollider();
            DoItemAction();
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1f);
            // The sprite's object shrinks to 0.8 × normalScale (for example 0.96) over 0.1 s, and
            // DestroyItem is called when the tween completes.
            iTween.ScaleTo(sprite.gameObject, iTween.Hash("x", normalScale * 0.8f, "y", normalScale * 0.8f, "z", normalScale * 0.8f, "time", 0.1, "onComplete", "DestroyItem"));
        }
    }
}
