/*
 * Holds localized strings loaded from an XML asset, keyed first by locale code and then by text
 * id, and applies them to tk2d text meshes. ResolveLocale picks LOCALE. LoadTexts must run after
 * it, because it derives NON_DEFAULT and the CN, JP and KR flags from LOCALE and builds the table
 * that GetText reads. The many SetText, ReplaceLabelToText and ReplaceText overloads only locate a
 * tk2dTextMesh by object, transform, name or child name and forward to the four-argument SetText.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class LocaleManager {

    /// <summary>
    /// Null until LoadTexts runs, so GetText throws NullReferenceException before that.
    /// </summary>
    private static Dictionary<String, Dictionary<String, String>> texts;
    /// <summary>
    /// Starts true and stays true until LoadTexts recomputes it; ComboManager reads it to choose
    /// between localized and built-in combo texts.
    /// </summary>
    public static bool NON_DEFAULT = true;
    public static String LOCALE = "cn";
    public static bool CN, JP, KR;

    public static void ResolveLocale() {
        SystemLanguage systemLanguage = Application.systemLanguage;
        Debug.Log("RESOLVED LANGUAGE: " + systemLanguage);
        if (systemLanguage == SystemLanguage.Chinese) {
            LOCALE = "cn";
        } else if (systemLanguage == SystemLanguage.Japanese) {
            LOCALE = "jp";
        } else if (systemLanguage == SystemLanguage.Korean) {
            LOCALE = "kr";
        } else {
            LOCALE = "en";
        }
        //! Force all resources to locale to en
        LOCALE = "en";
    }

    public static void LoadTexts(TextAsset localizationXml){
        // With LOCALE set to "en", NON_DEFAULT becomes false and all three CJK flags are false.
        NON_DEFAULT = !LOCALE.Equals("en");
        CN = LOCALE.Equals("cn");
        JP = LOCALE.Equals("jp");
        KR = LOCALE.Equals("kr");
                
        Dictionary<String, String> texts_en = new Dictionary<String, String>();
        Dictionary<String, String> texts_cn = new Dictionary<String, String>();
        Dictionary<String, String> texts_jp = new Dictionary<String, String>();
        Dictionary<String, String> texts_kr = new Dictionary<String, String>();
        
        // Rebuilt on each call, so calling LoadTexts again discards previously loaded texts.
        texts = new Dictionary<String, Dictionary<String, String>>();
        texts.Add("en", texts_en);
        texts.Add("jp", texts_jp);
        texts.Add("cn", texts_cn);
        texts.Add("kr", texts_kr);
        
        XmlDocument document = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the XML are not fetched.
        document.XmlResolver = null;
        document.LoadXml(localizationXml.text);
        // Each text element carries an id attribute. Its child elements each carry their own id
        // attribute, one of en, jp, cn or kr, and hold the string as inner text.
        XmlNodeList textNodes = document.GetElementsByTagName("text");
        foreach (XmlNode textValue in textNodes) {
            String id = textValue.Attributes["id"].Value;
            XmlNodeList valueNodes = textValue.ChildNodes;
            foreach (XmlNode node in valueNodes) {
                String locale = node.Attributes["id"].Value;
                // A locale id outside the four codes throws KeyNotFoundException, and the same
                // text id appearing twice for one locale makes Add throw ArgumentException.
                texts[locale].Add(id, node.InnerText);
            }
        }
    }

    public static String GetText(String id){
        // Throws KeyNotFoundException when the id has no entry for the current locale; there is no
        // fallback to another locale.
        return texts[LOCALE][id];
    }

    public static void SetText(tk2dTextMesh textMesh, String id, bool commit){
        SetText(textMesh, id, commit, 0.0f);
    }
    
    /// <summary>
    /// The id is looked up through GetText and is not shown literally. The jp, cn and kr locales
    /// switch the mesh to the CJK font, and any other locale uses the other font. A fontScale of
    /// exactly 0 leaves the mesh scale unchanged; any other value sets all three axes to it. Commit
    /// is called only when commit is true.
    /// </summary>
    public static void SetText(tk2dTextMesh textMesh, String id, bool commit, float fontScale){
        String text = GetText(id);
        if(LOCALE.Equals("jp") || LOCALE.Equals("cn") || LOCALE.Equals("kr")){
            textMesh.font = FontManager.CJK_FONT_DATA;
        }else{
            textMesh.font = FontManager.OSAKA_FONT_DATA;
        }
        textMesh.text = text;
        if(fontScale != 0.0f){
            textMesh.scale = new UnityEngine.Vector3(fontScale, fontScale, fontScale);
        }
        if(commit){
            textMesh.Commit();
        }
    }
    
    public static void SetText(GameObject gameOject, String id, bool commit, float fontScale){
        SetText(gameOject.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }
    
    public static void SetText(GameObject gameOject, String id, bool commit){
        SetText(gameOject.GetComponent<tk2dTextMesh>(), id, commit, 0.0f);
    }

	public static void SetTextWithTransform (Transform transform, String gameObjectName, String id, bool commit, float fontScale){
		// Does nothing unless this transform's own object has exactly the given name, so callers
		// may pass any transform and only the match is changed.
		if(transform.gameObject.name.Equals(gameObjectName)){
			SetText(transform.gameObject.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
		}
	}

	public static void SetTextWithTransform (Transform transform, String gameObjectName, String id, bool commit){
		if(transform.gameObject.name.Equals(gameObjectName)){
			SetText(transform.gameObject.GetComponent<tk2dTextMesh>(), id, commit, 0.0f);
		}
	}
    
    public static void SetText(String gameObjectName, String id, bool commit, float fontScale){
        // GameObject.Find returns null for a missing or inactive object, which makes the
        // GetComponent call here throw.
        SetText(GameObject.Find(gameObjectName).GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }
    
    public static void SetText(String gameObjectName, String id, bool commit){
        SetText(GameObject.Find(gameObjectName).GetComponent<tk2dTextMesh>(), id, commit, 0.0f);
    }
    
    public static void SetTextForChild(String rootName, String gameObjectName, String id, bool commit, float fontScale){

        GameObject root = GameObject.Find(rootName);
        GameObject target = GameUtils.FindChild(root, gameObjectName, false);
        SetText(target.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }
    
    public static void SetTextForChild(String rootName, String gameObjectName, String id, bool commit){
        GameObject root = GameObject.Find(rootName);
        GameObject target = GameUtils.FindChild(root, gameObjectName, false);
        SetText(target.GetComponent<tk2dTextMesh>(), id, commit, 0.0f);
    }

    public static void SetTextForChild(GameObject root, String gameObjectName, String id, bool commit, float fontScale){
        GameObject target = GameUtils.FindChild(root, gameObjectName, false);
        SetText(target.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }

    public static void SetTextForChild(GameObject root, String gameObjectName, String id, bool commit){
        GameObject target = GameUtils.FindChild(root, gameObjectName, false);
        SetText(target.GetComponent<tk2dTextMesh>(), id, commit, 0.0f);
    }
    
	/// <summary>
	/// The text parameter is a text id that SetText looks up. The label object is hidden, and the
	/// text mesh is filled, only when the transform's name matches each of them. Commit is always
	/// requested.
	/// </summary>
	public static void ReplaceLabelToText(Transform transform, String labelName, String textMeshName, String text, float fontScale){
        if (transform.gameObject.name.Equals(labelName)) {
            transform.gameObject.active = false;
        }
        if (transform.gameObject.name.Equals(textMeshName)) {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, fontScale);
        }
    }
    
    public static void ReplaceLabelToText(Transform transform, String labelName, String textMeshName, String text){
        if (transform.gameObject.name.Equals(labelName)) {
            transform.gameObject.active = false;
        }
        if (transform.gameObject.name.Equals(textMeshName)) {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, 0.0f);
        }
    }

    public static void ReplaceLabelToTextForChild(GameObject root, String label, String textMeshName, String text, float fontScale){
        // Unlike the transform versions, both children are looked up and changed unconditionally.
        GameObject labelObj = GameUtils.FindChild(root, label, false);
        labelObj.active = false;
			
        tk2dTextMesh textMesh = GameUtils.FindChild(root, textMeshName, false).GetComponent<tk2dTextMesh>();
        SetText(textMesh, text, true, fontScale);
    }
    
    public static void ReplaceLabelToTextForChild(GameObject root, String label, String textMeshName, String text){
        GameObject labelObj = GameUtils.FindChild(root, label, false);
        labelObj.active = false;
			
        tk2dTextMesh textMesh = GameUtils.FindChild(root, textMeshName, false).GetComponent<tk2dTextMesh>();
        SetText(textMesh, text, true, 0.0f);
    }
    
	public static void ReplaceText(Transform transform, String textMeshName, String text, float fontScale){
        if (transform.gameObject.name.Equals(textMeshName)) {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, fontScale);
        }
    }
    
    public static void ReplaceText(Transform transform, String textMeshName, String text){
        if (transform.gameObject.name.Equals(textMeshName)) {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, 0.0f);
        }
    }
}
