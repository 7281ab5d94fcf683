/*
 * Shows the level's collection goal as an icon next to a "collected / target" label.
 * ResetItemsToCollect reactivates the child sprites, then hides all but the icon that matches the
 * level's CollectType, or a whole prefixed group for ALL_ITEMS. When no collect type matches and
 * the level's survive type is FANS, it shows the fan icon and counts fan activations instead.
 * Update rewrites the label every 0.2 s, so counts changed elsewhere on GameManager.Level appear
 * without any call into this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsToCollectController : MonoBehaviour
{
    private tk2dTextMesh itemsToCollectText;

    private bool IsCollectFans;

    private float elapsedTime = 0.0f;

    /// <summary>
    /// The text mesh is found first because ResetItemsToCollect writes to it. The reset runs only
    /// in level mode, since it reads GameManager.Level.
    /// </summary>
    private void Awake()
    {
        itemsToCollectText = GetComponentInChildren<tk2dTextMesh>();

        if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
        {
            ResetItemsToCollect();
        }
    }

    public void ResetItemsToCollect()
    {
        tk2dSprite[] itemSprites = GetComponentsInChildren<tk2dSprite>();
        SetActive(itemSprites);
        // Cleared on every reset, so the fan-activation target is used only when the FANS branch
        // sets it again below.
        IsCollectFans = false;
        // The branches are checked in order, so a level with any listed CollectType never reaches
        // the FANS case, and COMBOS reuses the gold bar icon. If nothing matches, all sprites stay
        // visible.
        if (GameManager.Level.CollectType == LevelDef.Collect.COINS_BRONZE)
            LeaveItem("bronze_coin", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.COINS_SILVER)
            LeaveItem("silver_coin", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.COINS_GOLD)
            LeaveItem("gold_coin", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.COINS_DIAMOND)
            LeaveItem("diamond", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.GOLD_BARS)
            LeaveItem("goldbar", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.LANTERNS)
            LeaveItem("lantern", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.ALL_ITEMS)
            LeaveItemPrefixGroup("all_items", itemSprites);
        else if (GameManager.Level.CollectType == LevelDef.Collect.COMBOS)
            LeaveItem("goldbar", itemSprites);
        else if (GameManager.Level.SurviveType == LevelDef.Survive.FANS)
        {
            LeaveItem("fan", itemSprites);
            IsCollectFans = true;
        }
        FormatItemsToCollectText();
    }

    private void SetActive(tk2dSprite[] sprites)
    {
        List<tk2dSprite> blendedSpritesToProcess = new List<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            sprite.gameObject.active = true;
        }
    }

    /// <summary>
    /// Hides every sprite whose object name is not exactly itemName, using a case-sensitive
    /// comparison.
    /// </summary>
    private void LeaveItem(string itemName, tk2dSprite[] sprites)
    {
        List<tk2dSprite> blendedSpritesToProcess = new List<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            if (!sprite.gameObject.name.Equals(itemName))
            {
                sprite.gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// Keeps every sprite whose object name begins with the prefix, so with "all_items" a name such
    /// as "all_items_coin" stays visible.
    /// </summary>
    private void LeaveItemPrefixGroup(string prefix, tk2dSprite[] sprites)
    {
        List<tk2dSprite> blendedSpritesToProcess = new List<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            if (!sprite.gameObject.name.StartsWith(prefix))
            {
                sprite.gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// For example, 3 items collected out of 10 shows "3 / 10"; a fan level uses FanActivationsNum
    /// as the right-hand number.
    /// </summary>
    private void FormatItemsToCollectText()
    {
        if (IsCollectFans)
        {
            itemsToCollectText.text = GameManager.Level.ValuesCollected + " / " + GameManager.Level.FanActivationsNum;
        }
        else
        {
            itemsToCollectText.text = GameManager.Level.ValuesCollected + " / " + GameManager.Level.ValuesToCollect;
        }

        itemsToCollectText.Commit();
    }

    private void Start()
    {
        FormatItemsToCollectText();
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;
        // The timer resets to zero each time it passes 0.2 s, so the label refreshes about five
        // times a second.
        if (elapsedTime > 0.2f)
        {
            elapsedTime = 0.0f;
            FormatItemsToCollectText();
        }
    }
}
