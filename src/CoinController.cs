/*
 * A coin-type collectible whose point value comes from its GameObject name prefix. On pickup,
 * DoItemAction spawns a flying points popup, queues the points on the HUD, reports points, the
 * coin kind and one item to the HUD's manager, and records a combo hit with the current time.
 * Attract pulls the coin toward a given position unless it has already been collected.
 */
using System;
using UnityEngine;

public class CoinController : AbstractBonusController, IAttract
{
    public GameObject flyingPointsPrefab;
    private HudManager hudManager;
    private ComboManager comboManager;

    private int _coinPoints;
    public int CoinPoints
    {
        get
        {
            return _coinPoints;
        }
        set
        {
            _coinPoints = value;
        }
    }


    void Awake()
    {
        base.Awake();
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        comboManager = GameObject.Find("game_manager").GetComponent<ComboManager>();
        normalScale = PortingHelper.GetItemInBubbleScale();
        if (normalScale != 1f)
        {
            transform.localScale = new Vector3(normalScale, normalScale, normalScale);
        }

        // In collect-all mode the lifetime is stretched to 200 times the default, so coins linger
        // far longer before expiring.
        if (ItemSpawnManager.IsCollectAllItems())
        {
            TimeToLive = GameContstants.DEFAULT_ITEM_LIVE_TIME*200;
        }

        // Only a zero value is replaced. The name prefix picks the value: for example,
        // "coin_silver(Clone)" gives 2. A name matching no prefix leaves it at 0.
        if (CoinPoints == 0)
        {
            if (gameObject.name.StartsWith("coin_bronze"))
            {
                CoinPoints = 1;
            }
            else if (gameObject.name.StartsWith("coin_silver"))
            {
                CoinPoints = 2;
            }
            else if (gameObject.name.StartsWith("coin_gold"))
            {
                CoinPoints = 5;
            }
            else if (gameObject.name.StartsWith("diamond"))
            {
                CoinPoints = 10;
            }
        }
    }

    public override bool DoItemAction()
    {
        GameObject instance = (GameObject)Instantiate(flyingPointsPrefab, transform.position, Quaternion.identity);
        // The popup is deactivated while Points is set and then reactivated, so its enable-time
        // logic runs again with the value already in place.
        instance.active = false;
        instance.GetComponent<FlyingPointsController>().Points = CoinPoints;
        instance.active = true;

        hudManager.PointsToAppend += CoinPoints;

        hudManager.GetManager().ValuesCollected(CoinPoints, LevelDef.Collect.POINTS);
        
        // The same prefixes as in Awake choose the per-kind counter. Each pickup adds 1 there and
        // 1 to ALL_ITEMS, while POINTS receives the full coin value.
        string name = gameObject.name;
        if (name.StartsWith("coin_bronze"))
        {
            hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COINS_BRONZE);
        }
        else if (name.StartsWith("coin_silver"))
        {
            hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COINS_SILVER);
        }
        else if (name.StartsWith("coin_gold"))
        {
            hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COINS_GOLD);
        }
        else if (name.StartsWith("diamond"))
        {
            hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COINS_DIAMOND);
        }

        hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.ALL_ITEMS);
        comboManager.AddComboItem(Time.time);
        return true;
    }

    public void Attract(Vector3 ninjaPosition)
    {
        // Once the coin has been collected it is no longer tweened, so it is not pulled after
        // pickup.
        if (collided)
        {
            return;
        }
        // The 0.3 s ease-out move ignores the time scale, so attraction keeps its real-time speed
        // when game time is slowed.
        iTween.MoveTo(gameObject, iTween.Hash("x", ninjaPosition.x, "y", ninjaPosition.y, "z", ninjaPosition.z,
            "time", 0.3, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutQuint));
    }
}
