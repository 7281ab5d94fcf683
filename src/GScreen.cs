/*
 * Holds the screen size as read once when the class is first used, so later resolution changes are
 * not reflected.
 */
using UnityEngine;

public class GScreen{
    public static float width = Screen.width;
    public static float height = Screen.height;
}
