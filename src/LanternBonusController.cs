/*
 * A lantern-count bubble; only one lantern item can be registered on the HUD. On collision with
 * the ninja it pops its bubble. If no lantern is registered, it registers itself, moves to the HUD
 * and enables lanterns in the spawn manager; otherwise it destroys itself. DecrementLanternNum
 * counts down the displayed number and removes the item at zero.
 */
using UnityEngine;

public class LanternBonusController : ItemInBubbleWithActionController
{
    public GameObject lanternTutorialPrefab;
    private GameObject lanternTutorial;
  
    private int _lanternNum;
    public int LanternNum
    {
        get
        {
            return _lanternNum;
        }
        set 
        {
            _lanternNum = value;
        }
    }

    private tk2dTextMesh lanternNumText;

    private void Awake()
    {
        itemType = ItemType.LANTERN;
        base.Awake();
    }

    public override bool DoItemAction()
    {
        // Returns true only while no lantern item is registered on the HUD.
        if (!hudManager.isRegistered(ItemType.LANTERN))
        {
            return true;
        }
        return false;
    }

    void Start()
    {
        lanternNumText = GetComponentInChildren<tk2dTextMesh>();
        // LanternNum must be set before Start for the label to show it.
        lanternNumText.text = "" + LanternNum;
        lanternNumText.Commit();
        base.Start();
    }

    protected override void DoItemActionOnHud()
    {
        itemSpawnManager.LanternEnabled = true;
    }

    /// <summary>
    /// Returns the value from before the decrement. For example, with LanternNum at 3, the label
    /// shows 2 and the method returns 3. Going from 1 to 0 clears the static spawned flag,
    /// unregisters the item, destroys it and returns 1.
    /// </summary>
    public int DecrementLanternNum()
    {
        LanternNum--;
        lanternNumText.text = "" + LanternNum;
        lanternNumText.Commit();
        if (LanternNum == 0)
        {
            ItemSpawnManager.LANTERN_SPAWNED = false;
            hudManager.UnregisterItemOnHud(ItemType.LANTERN);
            DestroyItem();
        }
        return LanternNum + 1;
    }

    protected void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(GameContstants.NINJA_TAG_NAME) && !collided)
        {
            collided = true;
            DestroyCollider();
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1f);
            bubble.transform.parent = null;
            bubble.GetComponent<BubbleController>().PlayBubbleAnimation();
            // The result is also stored in the doAction field.
            doAction = DoItemAction();
            if (doAction)
            {
                hudManager.RegisterItemOnHud(this);
                MoveToHud();
                DoItemActionOnHud();
            }
            else
            {
                DestroyItem();
            }
        }
    }

    public void ItemOnHudLanded()
    {
    }
}
