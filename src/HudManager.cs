/*
 * Drives the in-game heads-up display: the score, the gravity level, lives in endless mode, and
 * the level-mode timer, collection goal and jump counter. Awake finds the scene widgets by name
 * and destroys the ones the current game type does not use, so later code branches on
 * GameManager.GameType before touching a widget. Awarded points queue in PointsToAppend, and
 * Update counts them into the visible score. Update also mirrors the score into the static
 * STATIC_POINTS and into ItemSpawnManager.ONE_LIFE_POINTS. In endless mode, crossing a score
 * threshold unlocks the next episode and runs three chained iTween callbacks that fly a banner in,
 * fly it out and then hide it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HudManager : MonoBehaviour, INinjaListener, ITouchListener
{
    private GameManager manager;

    private ItemSpawnManager itemSpawnManager;

    private tk2dTextMesh lifeValueText;

    private tk2dTextMesh pointsValueText;

    private tk2dTextMesh gravityLevelText;

    private tk2dSprite lifSprite;

    private GameObject counter;

    private CounterController counterController;

    private GameObject itemsToCollect;

    private ItemsToCollectController itemsToCollectController;

    private GameObject jumpsCounter;

    private JumpCounterController jumpCounterController;

    /// <summary>
    /// Holds points that are waiting to be counted into Points by Update. Adding to this field
    /// instead of to Points makes the score roll up visibly.
    /// </summary>
    private int _pointsToAppend = 0;

    private int _points = 0;

    private int _lifes = 0;

    private int _gravityLevel = 0;

    private bool _gameOver = false;

    private GameObject newEpisodeUnlocked;

    public int PointsToAppend
    {
        get
        {
            return this._pointsToAppend;
        }
        set
        {
            this._pointsToAppend = value;
        }
    }

    public int Points
    {
        get
        {
            return this._points;
        }
        set
        {
            this._points = value;
        }
    }

    public int Lifes
    {
        get
        {
            return this._lifes;
        }
        set
        {
            this._lifes = value;
        }
    }

    public int GravityLevel
    {
        get
        {
            return this._gravityLevel;
        }
        set
        {
            this._gravityLevel = value;
        }
    }

    public bool GameOver
    {
        get
        {
            return this._gameOver;
        }
        set
        {
            this._gameOver = value;
        }
    }

    /// <summary>
    /// Holds the bubble items currently shown on the HUD, in registration order. Lookups return the
    /// first item of a matching type, and NinjaImpaled empties the list.
    /// </summary>
    private LinkedList<ItemInBubbleWithActionController> registertedItems;

    private float elapsedTime = 0.0f;

    /// <summary>
    /// A static copy of Points that Update keeps in step and ResetHud clears, so other code can
    /// read the score without this instance. The endless unlock thresholds are compared against
    /// this value.
    /// </summary>
    public static float STATIC_POINTS = 0;

    private void Awake()
    {
        // This local variable shadows the manager field until the field is assigned from it
        // further down.
        GameObject manager = GameObject.Find("game_manager");

        this.newEpisodeUnlocked = GameObject.Find("new_episode_unlocked");
        // Localization has to run after newEpisodeUnlocked is found, because it writes into that
        // object's child text.
        LocalizeObject();
        // Parks the banner one screen width past the right edge, for example at x = 1600 on an
        // 800-wide screen, so ShowNewEpisodeUnlocked can slide it in from there.
        Vector3 outPosition = new Vector3(GScreen.width * 2f, GScreen.height / 2f, 0f);
        this.newEpisodeUnlocked.transform.position = outPosition;
        this.newEpisodeUnlocked.SetActiveRecursively(false);
        this.manager = manager.GetComponent<GameManager>();
        this.itemSpawnManager = manager.GetComponent<ItemSpawnManager>();
        this.registertedItems = new LinkedList<ItemInBubbleWithActionController>();
        // Endless mode keeps the lives display and removes the level widgets. Level mode removes
        // the life widgets, wires up the timer, and starts the collect and jump counters hidden
        // until ResetHud decides whether to show them. Fields for the removed widgets stay null,
        // so any code that uses them must check GameType first.
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            this.lifeValueText = GameObject.Find("life_value").GetComponent<tk2dTextMesh>();
            GameObject.Destroy(GameObject.Find("items_to_collect"));
            GameObject.Destroy(GameObject.Find("ninja_jumps_counter"));
        }
        else if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
        {
            GameObject.Destroy(GameObject.Find("life_value"));
            GameObject.Destroy(GameObject.Find("life"));
            this.counterController = GameObject.Find("counter").GetComponent<CounterController>();
            this.counterController.TimeLimit = GameManager.Level.TimeLimit;
            this.itemsToCollect = GameObject.Find("items_to_collect");
            this.itemsToCollectController = this.itemsToCollect.GetComponent<ItemsToCollectController>();
            this.itemsToCollect.SetActiveRecursively(false);
            this.jumpsCounter = GameObject.Find("ninja_jumps_counter");
            this.jumpCounterController = this.jumpsCounter.GetComponent<JumpCounterController>();
            this.jumpsCounter.SetActiveRecursively(false);
        }

        this.pointsValueText = GameObject.Find("points").GetComponent<tk2dTextMesh>();
        this.gravityLevelText = GameObject.Find("gravity_level").GetComponent<tk2dTextMesh>();
    }

    public GameManager GetManager()
    {
        return manager;
    }

    /// <summary>
    /// By the time Start runs, every object's Awake has run, so all the widget fields that ResetHud
    /// uses are already assigned.
    /// </summary>
    private void Start()
    {
        ResetHud();
    }

    /// <summary>
    /// Clears the score, the queued points and the shared static score, sets gravity back to 1 and
    /// rewrites every label. Lifes is only redisplayed here, never reset. In level mode it reloads
    /// the current level's time limit, shows the jump counter only when the level counts jumps, and
    /// shows the collect goal according to GameUtils.ShowItemsToCollect.
    /// </summary>
    public void ResetHud()
    {
        PointsToAppend = 0;
        Points = 0;
        STATIC_POINTS = 0f;
        GravityLevel = 1;
        GameOver = false;
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            // Commit pushes the new string into the tk2d mesh; without it the label keeps showing
            // its old text.
            lifeValueText.text = Lifes + string.Empty;
            lifeValueText.Commit();
        }

        pointsValueText.text = Points + string.Empty;
        pointsValueText.Commit();
        // Gravity is shown with a "D-" prefix, so level 1 reads "D-1".
        gravityLevelText.text = "D-" + GravityLevel;
        gravityLevelText.Commit();
        if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
        {
            counterController.TimeLimit = GameManager.Level.TimeLimit;
            counterController.ResetCounter();
            jumpsCounter.SetActiveRecursively(GameManager.Level.CountJumps);
            if (GameUtils.ShowItemsToCollect())
            {
                itemsToCollect.SetActiveRecursively(true);
                itemsToCollectController.ResetItemsToCollect();
            }
            else
            {
                itemsToCollect.SetActiveRecursively(false);
            }
        }
    }

    public void AddLife()
    {
        // Lifes is counted in both game modes but only displayed in endless mode.
        Lifes++;
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            lifeValueText.text = Lifes + string.Empty;
            lifeValueText.Commit();
        }
    }

    private void Update()
    {
        // While play continues, each frame moves one point from PointsToAppend into Points, so a
        // 50-point award takes 50 frames to show. After game over, the whole remainder is added in
        // a single frame, so 30 queued points all land at once and the final score is complete.
        // ONE_LIFE_POINTS grows by the same amount in both cases.
        if (!GameOver)
        {
            if (PointsToAppend > 0)
            {
                int step = 1;
                PointsToAppend = PointsToAppend - step;
                Points += step;
                pointsValueText.text = Points + string.Empty;
                pointsValueText.Commit();
                HudManager.STATIC_POINTS = Points;
                ItemSpawnManager.ONE_LIFE_POINTS += step;
            }
        }
        else if (PointsToAppend > 0)
        {
            int remaining = PointsToAppend;
            PointsToAppend = 0;
            Points += remaining;
            pointsValueText.text = Points + string.Empty;
            pointsValueText.Commit();
            HudManager.STATIC_POINTS = Points;
            ItemSpawnManager.ONE_LIFE_POINTS += remaining;
        }

        
            // This block runs every frame, whether or not the game is over. Each check requires
            // that the episode is still locked, the player is in the episode before it, and the
            // score has reached its threshold. When a check passes, the code unlocks the episode,
            // plays the banner, and saves Points and GravityLevel under that earlier episode's
            // best-score keys.
            if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
            {
                bool forrestUnlocked = PersistentManager.ENDLESS_FORREST_UNLOCKED;
                bool volcanoUnlocked = PersistentManager.ENDLESS_VOLCANO_UNLOCKED;

                if (!forrestUnlocked && GameManager.isVillage() && STATIC_POINTS >= GameContstants.FORREST_UNLOCKED_POINTS)
                {
                    PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);
                    ShowNewEpisodeUnlocked();

                    PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM, Points, true);
                    PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM, GravityLevel, true);

                }

                if (!volcanoUnlocked && GameManager.isForrest() && STATIC_POINTS >= GameContstants.VOLCANO_UNLOCKED_POINTS)
                {
                    PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM);
                    ShowNewEpisodeUnlocked();

                    PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM, Points, true);
                    PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM, GravityLevel, true);
                }
            }
       
    }

    /// <summary>
    /// Disables the pause button for the length of the banner animation; NewEpisodeUnlockedAway
    /// turns it back on. The banner moves to the screen centre over 0.5 s, and iTween then calls
    /// NewEpisodeUnlockedOnCenter on this object by its string name, so renaming that method breaks
    /// the chain.
    /// </summary>
    private void ShowNewEpisodeUnlocked()
    {
        manager.EnablePauseButton(false);
        this.newEpisodeUnlocked.SetActiveRecursively(true);
        Vector3 flyInPosition = new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0f);
        iTween.MoveTo(newEpisodeUnlocked, iTween.Hash("x", flyInPosition.x, "y", flyInPosition.y, "z", flyInPosition.z, "time", 0.5f, "oncompletetarget", this.gameObject,
            "oncomplete", "NewEpisodeUnlockedOnCenter"));
    }

    /// <summary>
    /// Holds the banner at the centre for a 0.5 s delay, then slides it linearly over 0.5 s to one
    /// screen width left of the origin. iTween then calls NewEpisodeUnlockedAway by name.
    /// </summary>
    public void NewEpisodeUnlockedOnCenter()
    {
        Vector3 movePosition = new Vector3(-GScreen.width, GScreen.height / 2f, 0f);
        iTween.MoveTo(newEpisodeUnlocked, iTween.Hash("x", movePosition.x, "y", movePosition.y, "z", movePosition.z, "delay", 0.5f, "time", 0.5f, "oncompletetarget", this.gameObject,
            "oncomplete", "NewEpisodeUnlockedAway", "easetype", iTween.EaseType.linear));
    }

    public void NewEpisodeUnlockedAway()
    {
        Debug.Log("!!! NewEpisodeUnlockedAway !!!");
        manager.EnablePauseButton(true);
        this.newEpisodeUnlocked.SetActiveRecursively(false);
    }

    public void NinjaHit()
    {
    }

    /// <summary>
    /// In endless mode this refreshes the lives text; in any other mode it stops the timer. In both
    /// modes the registered items are cleared.
    /// </summary>
    public void NinjaImpaled()
    {
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            lifeValueText.text = Lifes + string.Empty;
            lifeValueText.Commit();
        }
        else
        {
            counterController.StopCounter();
        }

        registertedItems.Clear();
    }

    public void NinjaDestroyed()
    {
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            lifeValueText.text = Lifes + string.Empty;
            lifeValueText.Commit();
        }
    }

    /// <summary>
    /// Starts the level timer again; this pairs with the StopCounter call in NinjaImpaled.
    /// </summary>
    public void NinjaSpawned()
    {
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            lifeValueText.text = Lifes + string.Empty;
            lifeValueText.Commit();
        }
        else
        {
            counterController.StartCounter();
        }
    }

    public void RegisterItemOnHud(ItemInBubbleWithActionController item)
    {
        registertedItems.AddLast(item);
    }

    /// <summary>
    /// Scans the list in order and returns true if any registered item has the given type.
    /// </summary>
    public bool isRegistered(ItemInBubbleWithActionController.ItemType _itemType)
    {
        foreach (ItemInBubbleWithActionController item in registertedItems)
        {
            if (_itemType == item.itemType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes and returns only the first registered item of the given type, and returns null when
    /// there is none. Any later items of the same type stay registered.
    /// </summary>
    public ItemInBubbleWithActionController UnregisterItemOnHud(ItemInBubbleWithActionController.ItemType _itemType)
    {
        ItemInBubbleWithActionController itemToRemove = null;
        foreach (ItemInBubbleWithActionController item in registertedItems)
        {
            if (_itemType == item.itemType)
            {
                itemToRemove = item;
                break;
            }
        }

        if (itemToRemove != null)
        {
            registertedItems.Remove(itemToRemove);
        }

        return itemToRemove;
    }

    /// <summary>
    /// Expects every LANTERN item to be a LanternBonusController; if it is not, the cast throws.
    /// </summary>
    public LanternBonusController GetLanternBonusController()
    {
        foreach (ItemInBubbleWithActionController item in registertedItems)
        {
            if (item.itemType == ItemInBubbleWithActionController.ItemType.LANTERN)
            {
                return (LanternBonusController)item;
            }
        }

        return null;
    }

    public void SetGravityLevel(int gravityLevel)
    {
        GravityLevel = gravityLevel;
        gravityLevelText.text = "D-" + GravityLevel;
        gravityLevelText.Commit();
    }

    public void Touched(TouchController.TouchObject touch)
    {
    }

    /// <summary>
    /// Reads counterController, which Awake assigns only in level mode.
    /// </summary>
    public float GetSeconds()
    {
        return counterController.Seconds;
    }

    private void LocalizeObject()
    {
        if (LocaleManager.NON_DEFAULT)
        {
            bool isHD = PortingHelper.isHD();
            // The banner text is scaled to 0.7 on HD screens and to 0.5 otherwise.
            LocaleManager.SetTextForChild(this.newEpisodeUnlocked, "new_episode_unlocked_text", "new_episode_unlocked_text", true, isHD ? 0.7f : 0.5f);
        }
    }
}
