/*
 * Awake copies the tk2dFontData components of the two assigned objects into static fields, so code
 * without a reference can read them.
 */
using UnityEngine;

public class FontManager : MonoBehaviour {
    public static tk2dFontData OSAKA_FONT_DATA;
    public static tk2dFontData CJK_FONT_DATA;

    public GameObject osaka;
    public GameObject cjk;

    private void Awake()
    {
        OSAKA_FONT_DATA = osaka.GetComponent<tk2dFontData>();
        CJK_FONT_DATA = cjk.GetComponent<tk2dFontData>();
    }
}
