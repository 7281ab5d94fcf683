/*
 * Spawns coins, bonuses, obstacles and platforms while the ninja is alive, and clears them when it
 * dies. Update runs every frame and feeds Time.deltaTime into per-item timers. When a timer passes
 * its threshold in SpawnParams, it is zeroed, the threshold is re-randomized and a prefab is
 * instantiated. Most kinds are gated by HudManager.STATIC_POINTS, the episode or the level goal.
 * Every spawned object is registered in items so NinjaImpaled can destroy them together.
 * NinjaSpawned turns timed spawning on and NinjaImpaled turns it off, except in collect-all-items
 * levels, which fill the screen through SpawnAllItemsAtOnce instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawnManager : MonoBehaviour, INinjaListener, ITouchListener
{
    /// <summary>
    /// Master switch checked by Update and the public spawn entry points. NinjaSpawned sets it and
    /// NinjaImpaled clears it, but neither touches it in collect-all-items levels, so it keeps
    /// whatever value it already had there.
    /// </summary>
    bool _spawnItems;

    //coin
    private static Vector3 maxSpriteSize = Vector3.zero;

    //coin prefabs
    public GameObject coinBronzePrefab;
    public GameObject coinSilverPrefab;
    public GameObject coinGoldPrefab;
    public GameObject diamondPrefab;
    public GameObject goldBarPrefab;
    public GameObject magnetPrefab;
	//Lantern bonus
    public GameObject lanternBonusPrefab;
    //Lantern
    public GameObject lanternPrefab;

    public GameObject heartPrefab;

    public GameObject pursePrefab;
    public GameObject coinBloomerPrefab;

    public GameObject armorPrefab;

    public GameObject gravityOffPrefab;
    public GameObject burgerPrefab;
    public GameObject beerPrefab;
    public GameObject heavyPrefab;
    public GameObject fanPrefab;
    public GameObject airTunnelPrefab;
    /// <summary>
    /// Holds the tunnel created by the latest ActivateAirTunnel call. DoAirTunnel reads it when its
    /// wait ends, so it tears down whichever tunnel was created last.
    /// </summary>
    GameObject airTunnel;
    public GameObject shurikenPrefab;

    /// <summary>
    /// SpawnPlatform and both SpawnPlatformIndependently overloads pick one of these three with
    /// equal odds.
    /// </summary>
    public GameObject brickPlatform1Prefab;
    public GameObject brickPlatform2Prefab;
    public GameObject brickPlatform3Prefab;

    /// <summary>
    /// Every object passed to AddItem, in spawn order. Destroyed objects stay in the list until
    /// RemoveItem drops them, which is why getAttactiveItems checks for null.
    /// </summary>
    LinkedList<GameObject> items = new LinkedList<GameObject>();

    //coin
    bool _coinBloom;
    bool onRight = true;
    /// <summary>
    /// Steps 1 to 4 in SpawnCoinBloom to choose the master/child point pair, then wraps back to 1.
    /// </summary>
    int coinBloomIndex = 1;
    public bool CoinBloom
    {
        get { return _coinBloom; }
        set { _coinBloom = value; }

    }

    //lantern
    bool _lanternEnabled;
    public bool LanternEnabled
    {
        get { return _lanternEnabled; }
        set { _lanternEnabled = value; }
    }

    /// <summary>
    /// Looked up in Start by object name. Touched uses it to reach the lantern bonus controller.
    /// </summary>
    HudManager hudManager;
    GameManager gameManager;
    public GameManager GetManager()
    {
        return this.gameManager;
    }

    /// <summary>
    /// Static input to GetRandValueForCashLinear. NinjaSpawned and NinjaImpaled both reset it to 0,
    /// which restores the default coin intervals.
    /// </summary>
    public static float ONE_LIFE_POINTS = 0;
    /// <summary>
    /// Value of ONE_LIFE_POINTS at which coin intervals reach their minimum and stop shrinking.
    /// </summary>
    public static float ONE_LIFE_POINTS_MAX = 2000;

    //------------

    private static float GetRandValueForCashLinear(float defaultValue, float minValue)
    {
        // Interpolates linearly from defaultValue at 0 points down to minValue at
        // ONE_LIFE_POINTS_MAX, with no random term. Example: default 4, min 2, points 1000 gives b
        // = -0.001 and y = -1 + 4 = 3; at 2000 or more points y is 2.
        float a = defaultValue;
        float b = (minValue - defaultValue) / ONE_LIFE_POINTS_MAX;
        // Points are clamped to the maximum so the line cannot extrapolate past minValue.
        float x = (ONE_LIFE_POINTS >= ONE_LIFE_POINTS_MAX) ? ONE_LIFE_POINTS_MAX : ONE_LIFE_POINTS;

        float y = b * x + a;

        // Keeps the result at or above minValue as a floor.
        if (y < minValue)
        {
            y = minValue;
        }

        return y;
    }

    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so the size is ready before any square layout needs it. GetMaxSpriteSize
        // briefly instantiates a coin off-screen to measure it.
        maxSpriteSize = GetMaxSpriteSize(coinBronzePrefab);
    }

    void Start()
    {
        // Both objects are found by exact name. If either is absent, the GetComponent call throws.
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        gameManager = GameObject.Find("game_manager").GetComponent<GameManager>();
    }

    private static float GetRandValueForCash(float defaultValue)
    {
        // Adds a skewed random offset from -half to +third of the default. Example: 6 gives a
        // value between 3 and 8.
        return defaultValue + UnityEngine.Random.Range(-defaultValue / 2f, defaultValue / 3f);
    }

    /// <summary>
    /// Each timer counts seconds since its kind last spawned. ResetItemTimes zeroes them all when
    /// the ninja dies.
    /// </summary>
    float bronzeTime = 0;
    float silverTime = 0;
    float goldTime = 0;
    float diamondTime = 0;
    float barTime = 0;
    /// <summary>
    /// Runs four independent coin clocks: bronze worth 1, silver 2, gold 5 and diamond 10. Each
    /// fires when its timer exceeds the current threshold. The next threshold comes from
    /// GetRandValueForCashLinear, so intervals shrink toward their minimum as ONE_LIFE_POINTS
    /// grows.
    /// </summary>
    private void SpawnCashItems(float deltaTime)
    {
        bronzeTime += deltaTime;
        silverTime += deltaTime;
        goldTime += deltaTime;
        diamondTime += deltaTime;
        barTime += deltaTime;

        if (bronzeTime > SpawnParams.SPAWN_BRONZE && _spawnItems)
        {
            bronzeTime = 0;
            // The new threshold is written back into the static SpawnParams field, so it persists
            // until it is recomputed, including across lives.
            SpawnParams.SPAWN_BRONZE = GetRandValueForCashLinear(SpawnParams.SPAWN_BRONZE_DFLT, SpawnParams.SPAWN_BRONZE_MIN);
            SpawnCoinItem(coinBronzePrefab, 1);
        }

        if (silverTime > SpawnParams.SPAWN_SILVER && _spawnItems)
        {
            silverTime = 0;
            SpawnParams.SPAWN_SILVER = GetRandValueForCashLinear(SpawnParams.SPAWN_SILVER_DFLT, SpawnParams.SPAWN_SILVER_MIN);
            SpawnCoinItem(coinSilverPrefab, 2);
        }

        if (goldTime > SpawnParams.SPAWN_GOLD && _spawnItems)
        {
            goldTime = 0;
            SpawnParams.SPAWN_GOLD = GetRandValueForCashLinear(SpawnParams.SPAWN_GOLD_DFLT, SpawnParams.SPAWN_GOLD_MIN);
            SpawnCoinItem(coinGoldPrefab, 5);
        }

        if (diamondTime > SpawnParams.SPAWN_DIAMOND && _spawnItems)
        {
            diamondTime = 0;
            SpawnParams.SPAWN_DIAMOND = GetRandValueForCashLinear(SpawnParams.SPAWN_DIAMOND_DFLT, SpawnParams.SPAWN_DIAMOND_MIN);
            SpawnCoinItem(diamondPrefab, 10);
        }
    }

    float coinBloomTime = 0;
    /// <summary>
    /// The timer keeps accumulating while CoinBloom is off. The first bloom after ActivateCoinBloom
    /// can therefore appear on the very next frame if the timer is already past its threshold.
    /// </summary>
    private void SpawnCoinBloom(float deltaTime)
    {
        coinBloomTime += deltaTime;
        if (CoinBloom && coinBloomTime > SpawnParams.SPAWN_COIN_BLOOM)
        {
            coinBloomTime = 0;
            SpawnParams.SPAWN_COIN_BLOOM = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_COIN_BLOOM_DFLT);

            // The cycle spawns blooms with master/child points (2,1), (5,2), (10,5) and (10,10),
            // one per tick, then repeats.
            if (coinBloomIndex == 1)
            {
                SpawnCoinBloomItem(coinBloomerPrefab, 2, 1);
                coinBloomIndex++;
            }
            else if (coinBloomIndex == 2)
            {
                SpawnCoinBloomItem(coinBloomerPrefab, 5, 2);
                coinBloomIndex++;
            }
            else if (coinBloomIndex == 3)
            {
                SpawnCoinBloomItem(coinBloomerPrefab, 10, 5);
                coinBloomIndex++;
            }
            else if (coinBloomIndex == 4)
            {
                SpawnCoinBloomItem(coinBloomerPrefab, 10, 10);
                coinBloomIndex = 1;
            }
        }
    }

    /// <summary>
    /// Lets other code trigger a bloom outside the timer, still subject to _spawnItems.
    /// </summary>
    public void SpawnCoinBloomIndependently(int masterId, int childId)
    {
        if (_spawnItems)
        {
            SpawnCoinBloomItem(coinBloomerPrefab, masterId, childId);
        }
    }

    /// <summary>
    /// Varies the default by up to 25 percent either way. Example: 20 gives a value between 15 and
    /// 25.
    /// </summary>
    private static float GetRandValue(float defaultValue)
    {
        return defaultValue + UnityEngine.Random.Range(-defaultValue / 4f, defaultValue / 4f);
    }

    //-----------

    float magnetTime = 0;
    /// <summary>
    /// Returns true only when a magnet was spawned; Update ignores the result. Below the point gate
    /// the timer does not advance at all. At exactly SPAWN_MAGNET_POINTS the timer advances but the
    /// strict greater-than check blocks spawning.
    /// </summary>
    private bool SpawnMagnet(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_MAGNET_POINTS)
        {
            return false;
        }

        magnetTime += deltaTime;
        if (magnetTime > SpawnParams.SPAWN_MAGNET &&
            HudManager.STATIC_POINTS > SpawnParams.SPAWN_MAGNET_POINTS)
        {
            magnetTime = 0;
            SpawnParams.SPAWN_MAGNET = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_MAGNET_DFLT);
            SpawnItem(magnetPrefab);
            return true;
        }
        return false;
    }

    float purseTime = 0;
    /// <summary>
    /// Returns true when a purse spawned this frame. Update uses that to skip SpawnMagnet, so the
    /// magnet timer also misses that frame's time.
    /// </summary>
    private bool SpawnPurse(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_PURSE_POINTS)
        {
            return false;
        }

        purseTime += deltaTime;
        if (purseTime > SpawnParams.SPAWN_PURSE)
        {
            purseTime = 0;
            SpawnParams.SPAWN_PURSE = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_PURSE_DFLT);
            SpawnItem(pursePrefab);
            return true;
        }
        return false;
    }

    //-----------

    public static bool GOLD_BAR_SPAWNED = false;

    /// <summary>
    /// Spawns at most one gold bar per life at depth 132. GOLD_BAR_SPAWNED is cleared again by
    /// NinjaSpawned and NinjaImpaled.
    /// </summary>
    public void SpawnGoldBar()
    {
        if (!GOLD_BAR_SPAWNED && _spawnItems)
        {
            SpawnItem(goldBarPrefab, 132f);
            GOLD_BAR_SPAWNED = true;
        }
    }

    /// <summary>
    /// Skips both the once-per-life check and _spawnItems. It still sets GOLD_BAR_SPAWNED, which
    /// halts timed platforms.
    /// </summary>
    public void SpawnGoldBarNoConstraints()
    {
        SpawnItem(goldBarPrefab, 132f);
        GOLD_BAR_SPAWNED = true;
    }

    float goldBarTime = 0;
    bool fastGoldBarSpawn;
    /// <summary>
    /// Timed gold bars, called from Update only in collect-gold-bars levels. While fastGoldBarSpawn
    /// is set, the timer is zeroed once it passes 5 seconds and the flag is cleared. Every spawn
    /// sets GOLD_BAR_SPAWNED, which stops SpawnPlatform for the rest of the life.
    /// </summary>
    private void SpawnGoldBar(float deltaTime)
    {
        goldBarTime += deltaTime;
        if (fastGoldBarSpawn && goldBarTime > 5f)
        {
            fastGoldBarSpawn = false;
            goldBarTime = 0;
        }

        if (goldBarTime > SpawnParams.SPAWN_GOLDBARS && _spawnItems)
        {
            SpawnParams.SPAWN_GOLDBARS = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_GOLDBARS_DFLT);
            GOLD_BAR_SPAWNED = true;
            goldBarTime = 0;
            SpawnItem(goldBarPrefab, 132f);
        }
    }

    float heartTime = 0;
    /// <summary>
    /// Update calls this only in endless games. Hearts repeat on a randomized interval once the
    /// score gate is met.
    /// </summary>
    private void SpawnHeart(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_HEART_POINTS)
        {
            return;
        }

        heartTime += deltaTime;
        if (heartTime > SpawnParams.SPAWN_HEART)
        {
            heartTime = 0;
            SpawnParams.SPAWN_HEART = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_HEART_DFLT);
            SpawnItem(heartPrefab);
        }
    }

    //----------

    public static bool LANTERN_SPAWNED = false;

    /// <summary>
    /// LANTERN_SPAWNED above limits the regular lantern bonus to once per life; NinjaImpaled clears
    /// it.
    /// </summary>
    float lanternTime = 0;
    bool fastLanternSpawn;

    /// <summary>
    /// Varies the default by up to 50 percent. Example: 60 gives a value between 30 and 90.
    /// </summary>
    private static float GetRandValueForLantern(float defaultValue)
    {
        return defaultValue + UnityEngine.Random.Range(-defaultValue / 2f, defaultValue / 2f);
    }

    private void SpawnLantern(float deltaTime)
    {
        if (LANTERN_SPAWNED)
        {
            return;
        }

        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_LANTERN_POINTS)
        {
            return;
        }

        lanternTime += deltaTime;

        // NinjaSpawned sets fastLanternSpawn in collect-lantern levels, so an early bonus appears
        // after 5 seconds. The timer then restarts for the regular interval. The early spawn does
        // not set LANTERN_SPAWNED, so the regular one still follows.
        if (fastLanternSpawn && lanternTime > 5f)
        {
            fastLanternSpawn = false;
            lanternTime = 0;
            SpawnLanternItem(lanternBonusPrefab, 5);
        }

        if (lanternTime > SpawnParams.SPAWN_LANTERN)
        {
            LANTERN_SPAWNED = true;
            lanternTime = 0;
            SpawnParams.SPAWN_LANTERN = GetRandValueForLantern(SpawnParams.SPAWN_LANTERN_DFLT);

            int lanternValue = 5;
            // The bonus value depends on the episode: village 5, forest 8, volcano 12, anything
            // else 5. In collect-lantern levels SpawnLanternItem overrides it.
            if (GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
            {
                lanternValue = 5;
            }
            else if (GameManager.Episode == GameUtils.EpisodeType.FOREST)
            {
                lanternValue = 8;
            }
            else if (GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
            {
                lanternValue = 12;
            }

            SpawnLanternItem(lanternBonusPrefab, lanternValue);
        }
    }

    //---------
    float heavyTime = 0;
    /// <summary>
    /// Heavy items repeat on a randomized interval once the score gate is met.
    /// </summary>
    private void SpawnHeavy(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_HEAVY_POINTS)
        {
            return;
        }

        heavyTime += deltaTime;

        if (heavyTime > SpawnParams.SPAWN_HEAVY)
        {
            heavyTime = 0;
            SpawnParams.SPAWN_HEAVY = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_HEAVY_DFLT);
            SpawnItem(heavyPrefab);
        }
    }
    float armorTime = 0;
    public static bool ARMOR_SPAWNED = false;
    /// <summary>
    /// Armor spawns only in volcano episodes and at most once per life. NinjaImpaled clears
    /// ARMOR_SPAWNED.
    /// </summary>
    private void SpawnArmor(float deltaTime)
    {
        if (!GameManager.isVolcano())
        {
            return;
        }

        if (ARMOR_SPAWNED)
        {
            return;
        }

        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_ARMOR_POINTS)
        {
            return;
        }

        armorTime += deltaTime;

        if (armorTime > SpawnParams.SPAWN_ARMOR)
        {
            armorTime = 0;
            SpawnParams.SPAWN_ARMOR = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_ARMOR_DFLT);
            SpawnItem(armorPrefab);
            ARMOR_SPAWNED = true;
        }
    }

    float depBonusTime = 0;
    int depBonusCount = 0;
    /// <summary>
    /// In the village only burgers spawn, at twice the randomized interval. Elsewhere each tick
    /// alternates burger then gravity-off, with depBonusCount going 0, 1, then back to 0 after
    /// reaching 2.
    /// </summary>
    private void SpawnDependentBonuses(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_DEP_BONUS_POINTS)
        {
            return;
        }

        depBonusTime += deltaTime;
        if (depBonusTime > SpawnParams.SPAWN_DEP_BONUS)
        {
            depBonusTime = 0;
            if (GameManager.isVillage())
            {
                SpawnParams.SPAWN_DEP_BONUS = 2f * ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_DEP_BONUS_DFLT);
                SpawnItem(burgerPrefab);
            }
            else
            {
                SpawnParams.SPAWN_DEP_BONUS = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_DEP_BONUS_DFLT);

                if (depBonusCount == 0)
                {
                    SpawnItem(burgerPrefab);
                    depBonusCount++;
                }
                else if (depBonusCount == 1)
                {
                    SpawnItem(gravityOffPrefab);
                    depBonusCount++;
                }

                if (depBonusCount == 2)
                {
                    depBonusCount = 0;
                }
            }
        }
    }

    float depObstTime = 0;
    int depObstCount = 0;
    /// <summary>
    /// Obstacle mix per episode, advanced one step per timer tick. depObstCount is shared by all
    /// branches, so a branch can start mid-cycle.
    /// </summary>
    private void SpawnDependentObstacles(float deltaTime)
    {
        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_DEP_OBST_POINTS)
        {
            return;
        }

        depObstTime += deltaTime;
        if (depObstTime > SpawnParams.SPAWN_DEP_OBST)
        {
            depObstTime = 0;
            if (GameManager.isVillage())
            {
                // Village: beer only, at 2.5 times the randomized interval.
                SpawnParams.SPAWN_DEP_OBST = 2.5f * ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
                SpawnItem(beerPrefab);
            }
            else if (GameManager.isForrest())
            {
                // Forest: 1.3 times the interval. Survive-fans levels get beer only, since fans
                // come from SpawnSurviveFans. Otherwise the cycle is fan then beer.
                SpawnParams.SPAWN_DEP_OBST = 1.3f * ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
                if (IsSurviveFans())
                {
                    SpawnItem(beerPrefab);
                }
                else
                {
                    if (depObstCount == 0)
                    {
                        SpawnItem(fanPrefab);
                        depObstCount++;
                    }
                    else if (depObstCount == 1)
                    {
                        SpawnItem(beerPrefab);
                        depObstCount++;
                    }

                    if (depObstCount == 2)
                    {
                        depObstCount = 0;
                    }
                }
            }
            else if (GameManager.isVolcano())
            {
                SpawnParams.SPAWN_DEP_OBST = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_DEP_OBST_DFLT);
                // Volcano survive-shurikens levels: the count goes 0 to 1 and straight back to 0,
                // so every tick spawns a beer.
                if (IsSurviveShurikens())
                {
                    if (depObstCount == 0)
                    {
                        SpawnItem(beerPrefab);
                        depObstCount++;
                    }

                    if (depObstCount == 1)
                    {
                        depObstCount = 0;
                    }
                }
                else if (IsSurviveFans())
                {
                    // Volcano survive-fans levels: a three-tick cycle of nothing, beer, nothing,
                    // resetting when the count reaches 3.
                    if (depObstCount == 0)
                    {
                        depObstCount++;
                    }
                    else if (depObstCount == 1)
                    {
                        SpawnItem(beerPrefab);
                        depObstCount++;
                    }
                    else if (depObstCount == 2)
                    {
                        depObstCount++;
                    }
                    if (depObstCount == 3)
                    {
                        depObstCount = 0;
                    }
                }
                else
                {
                    // Other volcano levels: a four-tick cycle of shuriken, beer, shuriken, fan.
                    if (depObstCount == 0)
                    {
                        SpawnItem(shurikenPrefab);
                        depObstCount++;
                    }
                    else if (depObstCount == 1)
                    {
                        SpawnItem(beerPrefab);
                        depObstCount++;
                    }
                    else if (depObstCount == 2)
                    {
                        SpawnItem(shurikenPrefab);
                        depObstCount++;
                    }
                    else if (depObstCount == 3)
                    {
                        SpawnItem(fanPrefab);
                        depObstCount++;
                    }

                    if (depObstCount == 4)
                    {
                        depObstCount = 0;
                    }
                }
            }
        }
    }

    float surviveShurikensTime = 0;
    bool fastTimeSurviveShurikens = false;
    /// <summary>
    /// Reads Time.deltaTime directly instead of its parameter; the two match when called from
    /// Update. There is no once-per-life flag, so shurikens keep coming on the randomized interval.
    /// </summary>
    private void SpawnSurviveShurikens(float deltaTime)
    {
        surviveShurikensTime += Time.deltaTime;
        if (fastTimeSurviveShurikens && surviveShurikensTime > 5f)
        {
            fastTimeSurviveShurikens = false;
            surviveShurikensTime = 0;
        }

        if (surviveShurikensTime > SpawnParams.SPAWN_SURVIVE_SHURIKENS)
        {
            surviveShurikensTime = 0;
            SpawnParams.SPAWN_SURVIVE_SHURIKENS = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_SURVIVE_SHURIKENS_DFLT);
            SpawnItem(shurikenPrefab);
        }
    }

    public static bool SURVIVE_FAN_SPAWNED = false;
    float surviveFansTime = 0;
    bool firstTimeSurviveFans = false;
    /// <summary>
    /// Allows one fan at a time. SURVIVE_FAN_SPAWNED is cleared by NinjaSpawned and, in
    /// survive-fans levels, at the end of DoAirTunnel, so the next fan waits for the current tunnel
    /// to finish.
    /// </summary>
    private void SpawnSurviveFans(float deltaTime)
    {
        if (SURVIVE_FAN_SPAWNED)
        {
            return;
        }

        surviveFansTime += Time.deltaTime;
        if (firstTimeSurviveFans && surviveFansTime > 5f)
        {
            firstTimeSurviveFans = false;
            surviveFansTime = 0;
        }

        if (surviveFansTime > SpawnParams.SPAWN_SURVIVE_FANS)
        {
            surviveFansTime = 0;
            SpawnParams.SPAWN_SURVIVE_FANS = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_SURVIVE_FANS_DFLT);
            SpawnItem(fanPrefab);
            SURVIVE_FAN_SPAWNED = true;
        }
    }

    float platformTime = 0;
    /// <summary>
    /// Platforms stop for the rest of the life once any gold bar has spawned. They never appear in
    /// the village.
    /// </summary>
    private void SpawnPlatform(float deltaTime)
    {
        if (GOLD_BAR_SPAWNED)
        {
            return;
        }

        if (GameManager.isVillage())
        {
            return; //platformt not suitable for village 
        }

        if (HudManager.STATIC_POINTS < SpawnParams.SPAWN_PLAT_POINTS)
        {
            return;
        }

        platformTime += deltaTime;

        if (platformTime > SpawnParams.SPAWN_PLAT)
        {
            platformTime = 0;
            SpawnParams.SPAWN_PLAT = ItemSpawnManager.GetRandValue(SpawnParams.SPAWN_PLAT_DFLT);

            // Range with int arguments excludes the upper bound, giving 0 to 29. Each third of
            // that range selects one brick prefab, so the last branch always holds when reached.
            int brickPlatformNumber = UnityEngine.Random.Range(0, 30);
            if (brickPlatformNumber < 10)
            {
                SpawnItem(brickPlatform1Prefab, 132f);
            }
            else if (brickPlatformNumber >= 10 && brickPlatformNumber < 20)
            {
                SpawnItem(brickPlatform2Prefab, 132f);
            }
            else if (brickPlatformNumber >= 20)
            {
                SpawnItem(brickPlatform3Prefab, 132f);
            }

        }
    }

    /// <summary>
    /// Spawns one random platform immediately. It checks neither _spawnItems nor the gold bar flag.
    /// </summary>
    public void SpawnPlatformIndependently()
    {
        int platformNum = UnityEngine.Random.Range(0, 30);
        if (platformNum < 10)
        {
            SpawnItem(brickPlatform1Prefab, 132f);
        }
        else if (platformNum >= 10 && platformNum < 20)
        {
            SpawnItem(brickPlatform2Prefab, 132f);
        }
        else if (platformNum >= 20)
        {
            SpawnItem(brickPlatform3Prefab, 132f);
        }
    }

    /// <summary>
    /// Same selection after a delay. As an iterator it only runs when passed to StartCoroutine; a
    /// plain call does nothing.
    /// </summary>
    public IEnumerator SpawnPlatformIndependently(float delay)
    {
        yield return new WaitForSeconds(delay);
        int platformNum = UnityEngine.Random.Range(0, 30);
        if (platformNum < 10)
        {
            SpawnItem(brickPlatform1Prefab, 132f);
        }
        else if (platformNum >= 10 && platformNum < 20)
        {
            SpawnItem(brickPlatform2Prefab, 132f);
        }
        else if (platformNum >= 20)
        {
            SpawnItem(brickPlatform3Prefab, 132f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;

        // Returning here freezes every timer while spawning is off, not just the spawns.
        if (!_spawnItems)
        {
            return;
        }
        SpawnCashItems(deltaTime);

        SpawnCoinBloom(deltaTime);

        //----------------
        bool addedMagnet = SpawnPurse(deltaTime);
        // Purse takes precedence: on a frame when a purse appears, the magnet check is skipped.
        if (!addedMagnet)
        {
            SpawnMagnet(deltaTime);
        }

        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            SpawnHeart(deltaTime);
        }

        //----------------

        SpawnLantern(deltaTime);

        SpawnHeavy(deltaTime);

        SpawnArmor(deltaTime);

        SpawnDependentBonuses(deltaTime);

        SpawnDependentObstacles(deltaTime);

        SpawnPlatform(deltaTime);

        // Exactly one level-goal spawner runs per frame, checked in this order. Outside level
        // games none of them run.
        if (IsSurviveFans())
        {
            SpawnSurviveFans(deltaTime);
        }
        else if (IsSurviveShurikens())
        {
            SpawnSurviveShurikens(deltaTime);
        }
        else if (IsCollectGoldbars())
        {
            SpawnGoldBar(deltaTime);
        }
    }

    private void SpawnCoinBloomItem(GameObject coinBloomPrefab, int masterPoints, int childPoint)
    {
        // Coins and blooms use depth 135, set apart from SPAWN_ITEM_Z.
        Vector3 randomPos = PortingHelper.GetRandomPosition(135f);
        GameObject obj = Instantiate(coinBloomPrefab, randomPos, Quaternion.identity) as GameObject;
        obj.GetComponent<CoinBloomController>().SetBloom(masterPoints, childPoint);
        AddItem(obj);
    }

    private void SpawnCoinItem(GameObject coinPrefab, int coinPoints)
    {
        Vector3 randomPos = PortingHelper.GetRandomPosition(135f);
        GameObject obj = Instantiate(coinPrefab, randomPos, Quaternion.identity) as GameObject;
        obj.GetComponent<CoinController>().CoinPoints = coinPoints;
        AddItem(obj);
    }

    private void SpawnCoinItemAtPosition2D(GameObject coinPrefab, int coinPoints, Vector2 pos2D)
    {
        // The random position is taken only for its depth. x and y are replaced by the grid
        // position passed in.
        Vector3 randomPos = PortingHelper.GetRandomPosition(135f);
        randomPos.x = pos2D.x;
        randomPos.y = pos2D.y;
        GameObject obj = Instantiate(coinPrefab, randomPos, Quaternion.identity) as GameObject;
        obj.GetComponent<CoinController>().CoinPoints = coinPoints;
        AddItem(obj);
    }

    private void SpawnLanternItem(GameObject lanternPrefab, int lanternNum)
    {
        // Lantern bonuses get their own positioning helper at depth 133.
        Vector3 randomPos = PortingHelper.GetRandomPositionForLantern(133f);
        GameObject obj = Instantiate(lanternPrefab, randomPos, Quaternion.identity) as GameObject;
        // Collect-lantern levels ignore the value passed in: level 46 uses 3, every other level
        // uses 5.
        if (IsCollectLanterns())
        {
            if (GameManager.Level.LevelNum == 46)
            {
                lanternNum = 3;
            }
            else
            {
                lanternNum = 5;
            }
        }
        obj.GetComponent<LanternBonusController>().LanternNum = lanternNum;
        AddItem(obj);
    }

    private void SpawnItem(GameObject prefab)
    {
        // Default spawn path for bonuses and obstacles at the shared SPAWN_ITEM_Z depth.
        SpawnItem(prefab, GameContstants.SPAWN_ITEM_Z);
    }

    private void SpawnItem(GameObject prefab, float z)
    {
        Vector3 randomPos = PortingHelper.GetRandomPosition(z);
        GameObject obj = Instantiate(prefab, randomPos, Quaternion.identity) as GameObject;
        AddItem(obj);
    }

    public void SpawnBurgers(int num)
    {
        // These bulk helpers ignore _spawnItems. A num of zero or less spawns nothing.
        for (int i = 0; i < num; i++)
        {
            SpawnItem(burgerPrefab);
        }
    }

    public void SpawnHeavies(int num)
    {
        for (int i = 0; i < num; i++)
        {
            SpawnItem(heavyPrefab);
        }
    }

    public void SpawnBeers(int num)
    {
        for (int i = 0; i < num; i++)
        {
            SpawnItem(beerPrefab);
        }
    }

    /// <summary>
    /// Public so objects created elsewhere can register for the death-time cleanup in
    /// DestroyAllItems.
    /// </summary>
    public void AddItem(GameObject item)
    {
        items.AddLast(item);
    }

    public void RemoveItem(GameObject item)
    {
        // Removes the first matching entry only. It is a no-op if the object is not in the list.
        items.Remove(item);
    }

    #region INinjaListener Members

    public void NinjaHit()
    {
    }

    /// <summary>
    /// Resets per-life state on respawn. In collect-lantern levels the lantern interval becomes 15
    /// seconds and the early 5-second bonus is armed; otherwise the interval is 60 seconds.
    /// LANTERN_SPAWNED and ARMOR_SPAWNED are not reset here but in NinjaImpaled.
    /// </summary>
    public void NinjaSpawned()
    {
        if (!IsSpawnAllItemsAtOnce())
        {
            _spawnItems = true;
        }
        ONE_LIFE_POINTS = 0;
        GOLD_BAR_SPAWNED = false;
        SURVIVE_FAN_SPAWNED = false;

        if (IsCollectLanterns())
        {
            SpawnParams.SPAWN_LANTERN = 15f;
            SpawnParams.SPAWN_LANTERN_DFLT = 15f;
            if (GameManager.Level.LevelNum == 48)
            {
                SpawnParams.SPAWN_LANTERN = 15f;
                SpawnParams.SPAWN_LANTERN_DFLT = 15f;
            }
            fastLanternSpawn = true;
        }
        else
        {
            SpawnParams.SPAWN_LANTERN = 60f;
            SpawnParams.SPAWN_LANTERN_DFLT = 60f;
        }
    }

    public void NinjaImpaled()
    {

        if (!IsSpawnAllItemsAtOnce())
        {
            _spawnItems = false;
        }
        // Both bonus modes end on death, so a running coin bloom or lantern mode does not carry
        // into the next life.
        CoinBloom = false;
        LanternEnabled = false;

        GOLD_BAR_SPAWNED = false;
        LANTERN_SPAWNED = false;
        ARMOR_SPAWNED = false;

        ONE_LIFE_POINTS = 0;

        fastTimeSurviveShurikens = false;
        firstTimeSurviveFans = false;

        // Timers are zeroed, but the randomized thresholds in SpawnParams keep their current
        // values into the next life.
        ResetItemTimes();
        DestroyAllItems();
    }

    /// <summary>
    /// Destroys every tracked object but leaves the list itself intact. GetItemsCount therefore
    /// still counts these entries until RemoveItem drops them.
    /// </summary>
    public void DestroyAllItems()
    {
        foreach (GameObject go in items)
        {
            Destroy(go);
        }
    }

    private void ResetItemTimes()
    {
        bronzeTime = 0;
        silverTime = 0;
        goldTime = 0;
        diamondTime = 0;
        barTime = 0;
        coinBloomTime = 0;

        magnetTime = 0;
        purseTime = 0;

        goldBarTime = 0;

        heartTime = 0;
        lanternTime = 0;
        heavyTime = 0;
        armorTime = 0;

        depBonusTime = 0;

        depObstTime = 0;

        surviveShurikensTime = 0;
        surviveFansTime = 0;

        platformTime = 0;
    }

    public void NinjaDestroyed()
    {
    }

    #endregion

    /// <summary>
    /// Builds a fresh list of tracked objects tagged "attractive". The null check skips destroyed
    /// entries. Callers may modify the result without affecting items.
    /// </summary>
    public LinkedList<GameObject> getAttactiveItems()
    {
        LinkedList<GameObject> list = new LinkedList<GameObject>();
        foreach (GameObject current in items)
        {
            if (current != null && current.tag == "attractive")
            {
                list.AddLast(current);
            }
        }
        return list;
    }

    /// <summary>
    /// Turns coin bloom on for COIN_BLOOM_LIVE_TIME seconds. If called again before the first run
    /// ends, the earlier coroutine still clears CoinBloom at its own deadline.
    /// </summary>
    public void ActivateCoinBloom()
    {
        StartCoroutine(DoCoinBloom(SpawnParams.COIN_BLOOM_LIVE_TIME));
    }

    IEnumerator DoCoinBloom(float coinBloomTime)
    {
        CoinBloom = true;
        yield return new WaitForSeconds(coinBloomTime);
        CoinBloom = false;
    }

    public void ActivateAirTunnel()
    {
        // Range(0, 10) yields 0 to 9, so the comparison is true for 5 of 10 values, a 50 percent
        // chance for the left side.
        bool left = UnityEngine.Random.Range(0, 10) >= 5;
        Debug.Log("LEFT -> " + left);

        // The tunnel starts off-screen: half a screen left of the left edge, or half a screen
        // right of the right edge. Its height is random within the middle third of the screen.
        float xx = left ? (-GScreen.width / 2f) : (GScreen.width * 3f / 2f);
        float yy = UnityEngine.Random.Range(GScreen.height / 3f, GScreen.height * 2f / 3f);

        Vector3 randomPos = new Vector3(xx, yy, 80f);
        airTunnel = Instantiate(airTunnelPrefab, randomPos, Quaternion.identity) as GameObject;
        // The object is deactivated while Left is set and then re-enabled, so the controller is
        // reactivated with the side already chosen.
        airTunnel.active = false;
        AirTunnelController airTunnelController = airTunnel.GetComponent<AirTunnelController>();
        airTunnelController.Left = left;
        airTunnel.active = true;
        StartCoroutine(DoAirTunnel(GameContstants.AIR_TUNNEL_TIME, left, airTunnelController.UpperY, airTunnelController.LowerY));
        AddItem(airTunnel);
    }

    /// <summary>
    /// Finds the ninja by tag once and enables the tunnel effect on it. After airTunnelTime seconds
    /// it disables the effect and starts the tunnel's teardown. In survive-fans levels it then
    /// frees SURVIVE_FAN_SPAWNED so another fan can spawn.
    /// </summary>
    IEnumerator DoAirTunnel(float airTunnelTime, bool left, float upperY, float lowerY)
    {
        GameObject ninja = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME);
        if (ninja != null)
        {
            ninja.GetComponent<NinjaManager>().EnableAirTunnel(left, upperY, lowerY);
        }
        yield return new WaitForSeconds(airTunnelTime);
        if (ninja != null)
        {
            ninja.GetComponent<NinjaManager>().DisableAirTunnel();
        }
        if (airTunnel != null)
        {
            airTunnel.GetComponent<AirTunnelController>().InitDestroyTunnel();
        }
        if (GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.SurviveType == LevelDef.Survive.FANS)
        {
            SURVIVE_FAN_SPAWNED = false;
        }
    }

    #region ITouchListener Members

    /// <summary>
    /// Acts only on touch-began while lantern mode is on. Screen pixels are scaled to GScreen
    /// coordinates: a touch at x 540 on a 1080-pixel-wide screen with GScreen.width 480 maps to
    /// 240. A positive value from DecrementLanternNum places a lantern carrying that value; zero or
    /// less, or a missing controller, turns lantern mode off.
    /// </summary>
    public void Touched(TouchController.TouchObject touch)
    {
        if (touch.phase == TouchPhase.Began &&
            LanternEnabled)
        {
            float new_x = touch.position.x * GScreen.width / Screen.width;
            float new_y = touch.position.y * GScreen.height / Screen.height;
            touch.position = new Vector3(new_x, new_y, 0);
            LanternBonusController lbc = hudManager.GetLanternBonusController();

            if (lbc != null)
            {
                int lanternValue = lbc.DecrementLanternNum();
                if (lanternValue > 0)
                {
                    CreateLantern(touch.position, lanternValue);
                }
                else
                {
                    LanternEnabled = false;
                }
            }
            else
            {
                LanternEnabled = false;
            }
        }
    }

    /// <summary>
    /// The lantern goes at the converted touch position on the shared item depth and is tracked for
    /// cleanup.
    /// </summary>
    private void CreateLantern(Vector3 position, int lanternValue)
    {
        Vector3 v3 = new Vector3(position.x, position.y, GameContstants.SPAWN_ITEM_Z);
        GameObject obj = Instantiate(lanternPrefab, v3, Quaternion.identity) as GameObject;
        obj.GetComponent<LanternController>().LanternValue = lanternValue;
        AddItem(obj);
    }

    #endregion

    /// <summary>
    /// Returns the same test as IsCollectAllItems. It decides whether NinjaSpawned and NinjaImpaled
    /// may change _spawnItems.
    /// </summary>
    public static bool IsSpawnAllItemsAtOnce()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS;
    }

    public static bool IsSurviveShurikens()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.SurviveType == LevelDef.Survive.SHURIKENS;
    }

    public static bool IsSurviveFans()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.SurviveType == LevelDef.Survive.FANS;
    }

    public static bool IsCollectLanterns()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.LANTERNS;
    }

    public static bool IsCollectGoldbars()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.GOLD_BARS;
    }

    public static bool IsCollectAllItems()
    {
        return GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS;
    }

    /// <summary>
    /// True for collect-all-items levels using the random layout, with mixed coins or a single coin
    /// kind.
    /// </summary>
    public static bool IsAllItemsRandom()
    {
        return (GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS) &&
            ((GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_BRONZE) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_SILVER) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_GOLD) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_DIAMOND));
    }

    /// <summary>
    /// True for collect-all-items levels using the square grid layout, with mixed coins or a single
    /// coin kind.
    /// </summary>
    public static bool IsAllItemsSquare()
    {
        return (GameManager.GameType == GameManager.Type.TYPE_LEVEL &&
            GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS) &&
            ((GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_BRONZE) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_SILVER) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_GOLD) ||
                (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_DIAMOND));
    }

    #region All Items on scree pattern
    public GameObject onlyCoinPattern1;
    public GameObject onlyCoinPattern2;
    public GameObject onlyCoinPattern3;
    public GameObject onlyCoinPattern4;

    public GameObject coinBrickPattern1;
    public GameObject coinBrickPattern2;
    public GameObject coinBrickPattern3;
    public GameObject coinBrickPattern4;

    public GameObject coinGoldbarPattern1;
    public GameObject coinGoldbarPattern2;
    public GameObject coinGoldbarPattern3;
    public GameObject coinGoldbarPattern4;

    public GameObject extraPattern1;
    public GameObject extraPattern2;
    public GameObject extraPattern3;
    public GameObject extraPattern4;
    public GameObject extraPattern5;

    /// <summary>
    /// Base per-coin delay for the all-at-once layouts. DEFAULT_SPAWN_DELAY is recomputed from it
    /// by each generator so the total spawn time stays short.
    /// </summary>
    static float BASE_SPAWN_DELAY = 0.25f;
    static float DEFAULT_SPAWN_DELAY = BASE_SPAWN_DELAY;

    /// <summary>
    /// Instantiates a pattern prefab at its authored position. On HD screens narrower than 800 it
    /// shifts the pattern left by 400 minus half the width; width 600 moves it 100 left. On
    /// 600x1024 it also shifts down by 640 minus half the height. The instance is not added to
    /// items, so DestroyAllItems does not remove it.
    /// </summary>
    public static void InstantiateOnCenter(GameObject prefab)
    {
        GameObject temp = Instantiate(prefab) as GameObject;
        if (PortingHelper.isHD() && GScreen.width < 800)
        {
            float x = temp.transform.position.x;
            float y = temp.transform.position.y;
            float diff = 400f - GScreen.width / 2f;
            if (PortingHelper.Is600x1024())
            {
                float diffY = 640f - GScreen.height / 2f;
                temp.transform.position = new Vector3((temp.transform.position.x - diff), (temp.transform.position.y - diffY), temp.transform.position.z);
            }
            else
            {
                temp.transform.position = new Vector3((temp.transform.position.x - diff), temp.transform.position.y, temp.transform.position.z);
            }
        }
    }

    public void SpawnAllItemsAtOnce(float values)
    {
        if (IsAllItemsRandom())
        {
            // values / 8 * 2 equals values / 4. Example: 40 gives 10 per coin kind in the mixed
            // random mode. Single-kind modes multiply by 4 again, giving 40 of one kind.
            float generateCount = values / 8 * 2;
            StartCoroutine(GenerateItemsRandom(generateCount));
        }
        else if (IsAllItemsSquare())
        {
            // The square layout replaces the level's ValuesToCollect with its grid cell count,
            // which matches the number of coins GenerateItemsSquare spawns.
            GameManager.Level.ValuesToCollect = CalculateValuesToCollectForAllItemsSquare(maxSpriteSize);
            StartCoroutine(GenerateItemsSquare());
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_1)
        {
            InstantiateOnCenter(onlyCoinPattern1);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_2)
        {
            InstantiateOnCenter(onlyCoinPattern2);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_3)
        {
            InstantiateOnCenter(onlyCoinPattern3);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_4)
        {
            InstantiateOnCenter(onlyCoinPattern4);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_1)
        {
            InstantiateOnCenter(coinBrickPattern1);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_2)
        {
            InstantiateOnCenter(coinBrickPattern2);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_3)
        {
            InstantiateOnCenter(coinBrickPattern3);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_4)
        {
            InstantiateOnCenter(coinBrickPattern4);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_1)
        {
            InstantiateOnCenter(coinGoldbarPattern1);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_2)
        {
            InstantiateOnCenter(coinGoldbarPattern2);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_3)
        {
            InstantiateOnCenter(coinGoldbarPattern3);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_4)
        {
            InstantiateOnCenter(coinGoldbarPattern4);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.EXTRA_PATTERN_1)
        {
            InstantiateOnCenter(extraPattern1);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.EXTRA_PATTERN_2)
        {
            InstantiateOnCenter(extraPattern2);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.EXTRA_PATTERN_3)
        {
            InstantiateOnCenter(extraPattern3);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.EXTRA_PATTERN_4)
        {
            InstantiateOnCenter(extraPattern4);
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.EXTRA_PATTERN_5)
        {
            InstantiateOnCenter(extraPattern5);
        }
    }

    IEnumerator GenerateItemsRandom(float count)
    {
        // Splits the base delay so larger counts spawn faster: count 10 gives 0.25 / 5 = 0.05
        // seconds per coin. The loops compare an int to a float count, so 10.5 runs 11 times.
        DEFAULT_SPAWN_DELAY = BASE_SPAWN_DELAY / (count / 2);
        if (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM)
        {
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinBronzePrefab, 1);
            }

            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinSilverPrefab, 2);
            }

            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinGoldPrefab, 5);
            }

            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(diamondPrefab, 10);
            }
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_BRONZE)
        {
            // The single-kind modes quadruple the count but keep the delay computed from the
            // original count.
            count = count * 4;
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinBronzePrefab, 1);
            }
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_SILVER)
        {
            count = count * 4;
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinSilverPrefab, 2);
            }
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_GOLD)
        {
            count = count * 4;
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(coinGoldPrefab, 5);
            }
        }
        else if (GameManager.Level.AllItemsType == LevelDef.AllItems.RANDOM_COINS_DIAMOND)
        {
            count = count * 4;
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
                SpawnCoinItem(diamondPrefab, 10);
            }
        }
        // Set after the last coin spawns, once the whole collect-all-items layout is in place.
        gameManager.isCollectAllItemsLevelCheck = true;
    }

    IEnumerator GenerateItemsSquare()
    {
        // The grid fills the full width and two thirds of the height (h/2 + h/6). Example: width
        // 480 and cell 60 give 8 columns; height 800 gives floor(533.3 / 60) = 8 rows, so 64
        // coins.
        float widthClusters = Mathf.Floor(GScreen.width / maxSpriteSize.x);
        float heightClusters = Mathf.Floor(((GScreen.height / 2f) + (GScreen.height / 6f)) / maxSpriteSize.y);
        // This simplifies to 5h/12 minus half a cell, the center height of the first row.
        float heightOffset = maxSpriteSize.y / 2f + ((GScreen.height * 5f) / 12f) - maxSpriteSize.y;

        // Spreads the spawns over roughly the base delay: 64 cells give 0.25 / 32, about 0.0078
        // seconds per coin. The cell count is truncated to int before halving.
        DEFAULT_SPAWN_DELAY = BASE_SPAWN_DELAY / ((int)(widthClusters * heightClusters) / 2);
        int typeIndex = 0;
        for (int w = 0; w < widthClusters; w++)
        {
            float x = (w * maxSpriteSize.x + (maxSpriteSize.x / 2));

            for (int h = 0; h < heightClusters; h++)
            {
                float y = (h * maxSpriteSize.y + heightOffset);

                // In mixed mode typeIndex advances once per column and wraps 4 to 0, so columns
                // cycle bronze, silver, gold, diamond. Single-kind modes pin it to one kind.
                if (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE)
                {
                    if (typeIndex == 4)
                    {
                        typeIndex = 0;
                    }
                }
                else if (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_BRONZE)
                {
                    typeIndex = 0;
                }
                else if (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_SILVER)
                {
                    typeIndex = 1;
                }
                else if (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_GOLD)
                {
                    typeIndex = 2;
                }
                else if (GameManager.Level.AllItemsType == LevelDef.AllItems.SQUARE_COINS_DIAMOND)
                {
                    typeIndex = 3;
                }

                if (typeIndex == 0)
                {
                    SpawnCoinItemAtPosition2D(coinBronzePrefab, 1, new Vector2(x, y));
                }
                else if (typeIndex == 1)
                {
                    SpawnCoinItemAtPosition2D(coinSilverPrefab, 2, new Vector2(x, y));
                }
                else if (typeIndex == 2)
                {
                    SpawnCoinItemAtPosition2D(coinGoldPrefab, 5, new Vector2(x, y));
                }
                else if (typeIndex == 3)
                {
                    SpawnCoinItemAtPosition2D(diamondPrefab, 10, new Vector2(x, y));
                }

                // Waits after each coin, so the grid fills column by column, bottom to top.
                yield return new WaitForSeconds(DEFAULT_SPAWN_DELAY);
            }
            typeIndex++;
        }
    }

    /// <summary>
    /// Measures the coin by instantiating it five screen widths to the right, reading its
    /// tk2dSprite bounds, and scaling every axis by 1.5 to leave spacing between cells. The
    /// temporary object is then destroyed.
    /// </summary>
    public static Vector3 GetMaxSpriteSize(GameObject maxSpritePrefab)
    {
        Vector3 greatestSpriteSizeOffscreen = new Vector3(GScreen.width * 5f, 0f, 0f);
        GameObject go = Instantiate(maxSpritePrefab, greatestSpriteSizeOffscreen, Quaternion.identity) as GameObject;
        Vector3 size = go.GetComponent<tk2dSprite>().GetBounds().size;
        size = new Vector3((size.x * 3f / 2f), (size.y * 3f / 2f), (size.z * 3f / 2f));
        Destroy(go);
        return size;
    }

    /// <summary>
    /// Uses the same column and row formula as GenerateItemsSquare, so the returned count equals
    /// the number of coins that coroutine spawns.
    /// </summary>
    public static int CalculateValuesToCollectForAllItemsSquare(Vector3 maxSpriteSize)
    {
        float widthClusters = Mathf.Floor(GScreen.width / maxSpriteSize.x);
        float heightClusters = Mathf.Floor(((GScreen.height / 2f) + (GScreen.height / 6f)) / maxSpriteSize.y);
        return (int)(widthClusters * heightClusters);
    }
    #endregion

    /// <summary>
    /// Includes entries already destroyed by DestroyAllItems unless RemoveItem was called for them.
    /// </summary>
    public int GetItemsCount()
    {
        return items.Count;
    }
}
