/*
 * Static helpers used across the game. They point every child tk2dButton at one target, look up
 * fixed item counts per collectable pattern, find a descendant by name, write a minutes:seconds
 * string into a tk2d text mesh, and decide whether a collect goal should be shown. The class keeps
 * no state of its own. ShowItemsToCollect reads GameManager's static game type and level, so it
 * must run only after those are set.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameUtils
{
	public enum EpisodeType
	{
		VILLAGE,
		FOREST,
		VOLCANO
	}

    /// <summary>
    /// GetComponentsInChildren with no arguments also returns a button on the root itself and skips
    /// inactive children, so buttons that are disabled at call time keep their old target.
    /// </summary>
    public static void AssignTargetToButtons(GameObject gameObjectWithButtons, GameObject gameObjectToAssign)
    {
        tk2dButton[] buttons = gameObjectWithButtons.GetComponentsInChildren<tk2dButton>();
        foreach (tk2dButton button in buttons)
        {
            button.targetObject = gameObjectToAssign;
        }
    }

    /// <summary>
    /// Fixed item totals for each pattern. Any value not listed, including future enum members,
    /// returns -1, so callers must treat a negative result as unknown rather than as a count.
    /// </summary>
    public static int GetAllItemsCount(LevelDef.AllItems allItemsType)
    {
        if (allItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_1)
            return 48;
        else if (allItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_2)
            return 44;
        else if (allItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_3)
            return 54;
        else if (allItemsType == LevelDef.AllItems.ONLY_COINS_PATTERN_4)
            return 44;
        else if (allItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_1)
            return 52;
        else if (allItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_2)
            return 36;
        else if (allItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_3)
            return 40;
        else if (allItemsType == LevelDef.AllItems.COINS_BRICK_PATTERN_4)
            return 53;
        else if (allItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_1)
            return 25;
        else if (allItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_2)
            return 68;
        else if (allItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_3)
            return 47;
        else if (allItemsType == LevelDef.AllItems.COINS_GOLDBAR_PATTERN_4)
            return 64;
        else if (allItemsType == LevelDef.AllItems.EXTRA_PATTERN_1)
            return 62;
        else if (allItemsType == LevelDef.AllItems.EXTRA_PATTERN_2)
            return 50;
        else if (allItemsType == LevelDef.AllItems.EXTRA_PATTERN_3)
            return 52;
        else if (allItemsType == LevelDef.AllItems.EXTRA_PATTERN_4)
            return 62;
        else if (allItemsType == LevelDef.AllItems.EXTRA_PATTERN_5)
            return 38;
        else
            return -1;
    }

    /// <summary>
    /// The loop never breaks, so when several descendants match, the last one in traversal order
    /// wins. The root itself is included in the search. Returns null if nothing matches.
    /// </summary>
    public static GameObject FindChild(GameObject root, string childName, bool startWith = false)
    {
        GameObject toReturn = null;
        Transform[] childs = root.GetComponentsInChildren<Transform>();
        foreach (Transform child in childs)
        {
            if (startWith)
            {
                if (child.gameObject.name.StartsWith(childName))
                {
                    toReturn = child.gameObject;
                }
            }
            else
            {
                if (child.gameObject.name.Equals(childName))
                {
                    toReturn = child.gameObject;
                }
            }
        }
        return toReturn;
    }

    /// <summary>
    /// The input is not rounded, so fractional seconds print with decimals, for example 5.5 gives
    /// "00:05.5". For 125: minutes 2.083 is floored to 2 ("02"), then 125 - 120 = 5 gives "05", so
    /// the text is "02:05". Minutes of 100 or more print with three digits.
    /// </summary>
    public static void FormatTimeText(tk2dTextMesh textMesh, float seconds)
    {
        string secondsText = string.Empty;
        string minutesText = string.Empty;

        float minutes = seconds / 60f;

        if (minutes < 1)
        {

            if (seconds < 10)
            {
                secondsText = "0" + seconds;
            }
            else
            {
                secondsText = string.Empty + seconds;
            }
            minutesText = "00";
        }
        else
        {
            minutes = Mathf.Floor(minutes);
            if (minutes < 10)
            {
                minutesText = "0" + minutes;
            }
            else
            {
                minutesText = string.Empty + minutes;
            }

            float realSeconds = seconds - (minutes * 60);
            if (realSeconds < 10)
            {
                secondsText = "0" + realSeconds;
            }
            else
            {
                secondsText = string.Empty + realSeconds;
            }
        }

        textMesh.text = minutesText + ":" + secondsText;
        // The new text is only applied to the mesh once Commit is called.
        textMesh.Commit();
    }

    /// <summary>
    /// Endless mode never shows it. A FANS survive goal always shows it, whatever the collect type.
    /// Otherwise it shows for every collect type except NONE and POINTS.
    /// </summary>
    public static bool ShowItemsToCollect()
    {
        bool show = false;

        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
            return show;

        if (GameManager.Level.SurviveType == LevelDef.Survive.FANS)
        {
            show = true;
        }
        else
        {
            if (GameManager.Level.CollectType == LevelDef.Collect.NONE
                || GameManager.Level.CollectType == LevelDef.Collect.POINTS)
            {
                show = false;
            }
            else
            {
                show = true;
            }
        }

        return show;
    }
}
