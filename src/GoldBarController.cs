/*
 * A moving gold bar that takes three ninja hits. Each hit switches to the next smaller sprite
 * stack, plays a sound and runs a pulse chain: swell, shrink, then either back to normal size or,
 * after the last hit, DestroyBar. The final hit also removes the collider, shows a combo text and
 * counts the bar for the HUD's manager. The 300 points are added to the HUD only when DestroyBar
 * runs at the end of the tween chain.
 */
using UnityEngine;

public class GoldBarController : MovingObjectController 
{
    /// <summary>
    /// Hits remaining. The visible sprite tracks it: gold_bar_3 at 3, gold_bar_2 at 2 and
    /// gold_bar_1 at 1.
    /// </summary>
    private int goldCount = 3;

    private tk2dSprite goldBar1;
    private tk2dSprite goldBar2;
    private tk2dSprite goldBar3;
  
    public GameObject comboTextPrefab;
    public GameObject flyingPointsPrefab;

    private HudManager hudManager;

    private int goldBarPoints;

    protected IngameMusicStore ingameMusic;

    void Awake () 
    {
        goldBarPoints = 300;

        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
        // Child sprites are matched by exact GameObject name, and all three named children must
        // exist for the lines below.
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
        foreach(tk2dSprite sprite in sprites)
        {
            if(sprite.gameObject.name == "gold_bar_1")
            {
                goldBar1 = sprite;
            }
            else if(sprite.gameObject.name == "gold_bar_2")
            {
                goldBar2 = sprite;
            }
            else if(sprite.gameObject.name == "gold_bar_3")
            {
                goldBar3 = sprite;
            }
        }

        // Only gold_bar_3 starts visible.
        goldBar1.gameObject.active = false;
        goldBar2.gameObject.active = false;

        // Extents are half-sizes, so the box is as wide and deep as one bar but two thirds of its
        // height. For example, a 60×30 bar gives extents of 30 and 10, which is a 60×20 box.
        Vector3 barSize = goldBar1.GetBounds().size;
        _objectWidth = barSize.x;
        BoxCollider col = GetComponent<BoxCollider>();
        col.extents = new Vector3(barSize.x / 2, barSize.y / 3, barSize.z / 2);

        ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED;
        // The height is random between a third and five sixths of the screen, for example 160 to
        // 400 on a 480-high screen.
        ObjectY = UnityEngine.Random.Range(GScreen.height / 3f, GScreen.height - GScreen.height / 6f);

        // Range(0, 10) returns 0–9, so Left is true for 6–9, which is 4 of the 10 outcomes.
        Left = UnityEngine.Random.Range(0, 10) > 5 ? true : false;
    }

    void Start() 
    {
        base.Start();
    }

    void Update() 
    {
        base.Update();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(GameContstants.NINJA_TAG_NAME))
        {
            // Every ninja contact lowers the count; only 2, 1 and 0 have branches, while Swell
            // runs on every hit.
            goldCount = goldCount - 1;
            Debug.Log("Bar Collision -> " + goldCount);
            if(goldCount == 2)
            {
                goldBar3.gameObject.active = false;
                MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_1), 1);
                goldBar2.gameObject.active = true;
            }
            else if(goldCount == 1)
            {
                goldBar2.gameObject.active = false;
                goldBar1.gameObject.active = true;
                MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_2), 1);
            }
            else if(goldCount == 0)
            {
                // Without the collider, no further collisions reach this handler once the bar is
                // finished.
                Destroy(GetComponent<Collider>());
                MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_3), 1);
                GameObject instance = (GameObject)Instantiate(comboTextPrefab, new Vector3(GScreen.width / 2f, GScreen.height / 2f, 0), Quaternion.identity);
                // The combo text shows 300, the same amount as goldBarPoints.
                instance.GetComponent<ComboTextController>().Points = 300;
                // Localized text is used under a non-default locale and fixed text otherwise; both
                // keep the same "^5" prefix.
                if (LocaleManager.NON_DEFAULT)
                {
                    instance.GetComponent<ComboTextController>().ComboText = "^5" + LocaleManager.GetText("awesome_");
                }
                else
                {
                    instance.GetComponent<ComboTextController>().ComboText = "^5HO, HO, HO!";
                }
                hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.GOLD_BARS);
                hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.ALL_ITEMS);
            }

            Swell();
        }
    }

    private void Swell()
    {
        // Each "onComplete" names a method on this object that iTween calls when the tween ends,
        // chaining Swell → Descrease → Unswell or DestroyBar. Renaming any of these methods breaks
        // the chain without an error.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1, "y", 1.1, "z", 1.1, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Descrease"));
    }

    private void Descrease()
    {
        // goldCount is read when the shrink starts, after the hit has already lowered it.
        if(goldCount > 0)
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Unswell"));
        else
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "DestroyBar"));
    }

    private void Unswell()
    {
      iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint));
    }

    private void DestroyBar()
    {
        // The points are applied only here, after the animation. The bar is then removed from the
        // spawn manager's list, and the static spawned flag is cleared.
        hudManager.PointsToAppend += goldBarPoints;
        itemSpawnManager.RemoveItem(this.gameObject);
        ItemSpawnManager.GOLD_BAR_SPAWNED = false;
        Destroy(this.gameObject);
    }
}
