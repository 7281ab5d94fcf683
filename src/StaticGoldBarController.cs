/*
 * Runs a gold bar that breaks in three ninja hits. Each hit swaps to the next smaller sprite and
 * plays a stage sound. The third hit removes the collider, shows a combo popup, and reports one
 * gold bar and one item collected. Every hit also plays a swell and shrink; after the last hit,
 * the shrink ends in DestroyBar, which adds the points to the HUD, unregisters the bar and clears
 * the spawned flag.
 */
using UnityEngine;

public class StaticGoldBarController : MonoBehaviour
{
    private tk2dSprite goldBar1;
    private tk2dSprite goldBar2;
    private tk2dSprite goldBar3;
    public GameObject comboTextPrefab;
    public GameObject flyingPointsPrefab;
    private HudManager hudManager;
	private int goldBarPoints;
	
    protected IngameMusicStore ingameMusic;
    protected ItemSpawnManager itemSpawnManager;

    /// <summary>
    /// Remaining hits: 3 is the full bar shown by gold_bar_3, and the bar is removed when the count
    /// reaches 0.
    /// </summary>
    private int goldCount = 3;
	
	// Use this for initialization
	private void Awake()
	{
        goldBarPoints = 300;

        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
        itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
        tk2dSprite[] sprites = this.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            if (sprite.gameObject.name == "gold_bar_1")
            {
                this.goldBar1 = sprite; 
            } else if (sprite.gameObject.name == "gold_bar_2")
            {
                this.goldBar2 = sprite; 
            } else if (sprite.gameObject.name == "gold_bar_3")
            {
                this.goldBar3 = sprite;
            }
        }

        // Only the full bar sprite starts visible, and the collider is sized to its bounds as half
        // extents; a 2 by 1 by 1 bar gives extents of 1, 0.5 and 0.5.
        this.goldBar1.gameObject.active = false;
        this.goldBar2.gameObject.active = false;

        Vector3 barBounds = this.goldBar3.GetBounds().size;
        BoxCollider boxCollider = this.GetComponent<BoxCollider>();
        boxCollider.extents = new Vector3(barBounds.x / 2f, barBounds.y / 2f, barBounds.z / 2f); 
	}
	
	void OnCollisionEnter(Collision collision)
	{
        if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME)
        {
            this.goldCount--;

            Debug.Log("Bar Collision -> " + goldCount);
            if (this.goldCount == 2)
            {
                this.goldBar3.gameObject.active = false;
                MusicManager.GetInstance().PlayIngameSound(this.ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_1), 1f);
                this.goldBar2.gameObject.active = true;
            } 
            else if (this.goldCount == 1)
            {
                this.goldBar2.gameObject.active = false;
                this.goldBar1.gameObject.active = true;
                MusicManager.GetInstance().PlayIngameSound(this.ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_2), 1f);
            }
            else if (this.goldCount == 0)
            {
                // Removing the collider stops further ninja collisions from reaching this handler.
                Destroy(this.GetComponent<Collider>());
                MusicManager.GetInstance().PlayIngameSound(this.ingameMusic.GetClip(IngameMusicStore.IngameSoundType.GOLDBAR_3), 1f);
                GameObject go = Instantiate(comboTextPrefab, new Vector3(GScreen.width/2f, GScreen.height/2f,0), Quaternion.identity) as GameObject;
                // The popup shows its own literal 300, while the score actually added is
                // goldBarPoints in DestroyBar, so changing one does not change the other.
                go.GetComponent<ComboTextController>().Points = 300;
				if (LocaleManager.NON_DEFAULT)
				{
                	go.GetComponent<ComboTextController>().ComboText = "^5" + LocaleManager.GetText("awesome_");
				} else
				{
                	go.GetComponent<ComboTextController>().ComboText = "^5HO, HO, HO!";
				}
				hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.GOLD_BARS);
                hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.ALL_ITEMS);
            }

            this.Swell();
        }
	}

    private void Swell()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1, "y", 1.1, "z", 1.1, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Descrease"));
    }

    private void Descrease()
    {
        // goldCount is read when the shrink starts, so only the swell after the final hit leads to
        // DestroyBar.
        if (this.goldCount > 0)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "Unswell"));
        } else
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8, "y", 0.8, "z", 0.8, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint, "onComplete", "DestroyBar"));
        }
    }

    private void Unswell()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.0, "y", 1.0, "z", 1.0, "time", 0.1, "easetype", iTween.EaseType.easeInOutQuint));
    }

    private void DestroyBar()
    {
        // Points reach the score only here, after the last shrink finishes, not at the moment of
        // the final hit.
        hudManager.PointsToAppend += goldBarPoints;
        this.itemSpawnManager.RemoveItem(this.gameObject);
        // GOLD_BAR_SPAWNED is static, so resetting it here affects state shared by every instance
        // and by the spawn manager.
        ItemSpawnManager.GOLD_BAR_SPAWNED = false;
        Destroy(this.gameObject);
    }


}
