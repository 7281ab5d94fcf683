/*
 * Collects timestamped hits from AddComboItem, plays a rising clank for each one, and once a
 * second in Update scores the hits gathered since the last check. The hit list is shared between
 * AddComboItem and Update, guarded by syncLock, and cleared at every check, so each combo is
 * judged within roughly a one-second window. When enough hits fall close together, SpawnComboText
 * looks up a text and point value that SetupComboTexts prepared in Awake. It then credits the HUD,
 * spawns a combo text prefab, and may trigger extra item spawns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboManager : MonoBehaviour {

    /// <summary>
    /// Only the hit time is stored; Update compares consecutive times to count close hits.
    /// </summary>
    public struct ComboItem {
        public float time;
    }
    
    private struct ComboTextItem {
        public string comboText;
        public int points;
    }
    
    
    /// <summary>
    /// Hits recorded since the last one-second check, in call order; Update's gap test treats this
    /// order as time order.
    /// </summary>
    private LinkedList<ComboItem> comboItems;
    /// <summary>
    /// Keyed by combo count: 3, 4, 5, 6, 7 and 10. SpawnComboText only looks up values clamped to
    /// these keys.
    /// </summary>
    private Dictionary<int,ComboTextItem> comboNames;
    
    public GameObject comboTextPrefab;
    
    private HudManager hudManager;
    private IngameMusicStore ingameMusic;
    private ItemSpawnManager itemSpawnManager;
    /// <summary>
    /// Seconds accumulated since the last combo check.
    /// </summary>
    private float elapsedTime = 0f;
    private readonly object syncLock = new object();
    
    public void AddComboItem(float time) {
        lock (syncLock) { 
            ComboItem item = new ComboItem();
            item.time = time;
            comboItems.AddLast(item);
            
            // The count includes the new hit, so the first hit since the last check plays CLANK_0
            // and the fifth or later plays CLANK_4.
            int count = comboItems.Count;
            IngameMusicStore.IngameSoundType sound = IngameMusicStore.IngameSoundType.CLANK_0;
            if(count == 1){
                sound = IngameMusicStore.IngameSoundType.CLANK_0;
            }else if(count == 2){
                sound = IngameMusicStore.IngameSoundType.CLANK_1;
            }else if(count == 3){
                sound = IngameMusicStore.IngameSoundType.CLANK_2;
            }else if(count == 4){
                sound = IngameMusicStore.IngameSoundType.CLANK_3;
            }else if(count >= 5){
                sound = IngameMusicStore.IngameSoundType.CLANK_4;
            }
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(sound), 1.0f);
            
        }
    }
    
    void Awake () {
        comboItems = new LinkedList<ComboItem>();
        comboNames = new Dictionary<int,ComboTextItem>();
        // Both named objects must exist and be active when Awake runs, or the GetComponent call
        // throws NullReferenceException.
        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();

        GameObject gameManager = GameObject.Find("game_manager");
        ingameMusic = gameManager.GetComponent<IngameMusicStore>();
        itemSpawnManager = gameManager.GetComponent<ItemSpawnManager>();

        // Reads LocaleManager.NON_DEFAULT and, when it is true, LocaleManager.GetText, so
        // localized texts need to be loaded before this component wakes.
        SetupComboTexts();
    }

    /// <summary>
    /// Each entry is worth ten times its combo count in points, except the key 10 entry, which is
    /// worth 150. The built-in strings are used only when NON_DEFAULT is false.
    /// </summary>
    private void SetupComboTexts() {
        ComboTextItem comboTextItem3 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem3.comboText = "^7" + LocaleManager.GetText("good_");
        } else {
            comboTextItem3.comboText = "^7GOD BLESS YOU!";
        }
        comboTextItem3.points = 30;
        comboNames.Add(3, comboTextItem3);

        ComboTextItem comboTextItem4 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem4.comboText = "^6" + LocaleManager.GetText("excellent_");
        } else {
            comboTextItem4.comboText = "^6WARM XMAS!";
        }
        comboTextItem4.points = 40;
        comboNames.Add(4, comboTextItem4);

        ComboTextItem comboTextItem5 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem5.comboText = "^5" + LocaleManager.GetText("amazing_");
        } else {
            comboTextItem5.comboText = "^5MERRY XMAS!";
        }
        comboTextItem5.points = 50;
        comboNames.Add(5, comboTextItem5);

        ComboTextItem comboTextItem6 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem6.comboText = "^4" + LocaleManager.GetText("fantastic_");
        } else {
            comboTextItem6.comboText = "^4MAGICAL XMAS!";
        }
        comboTextItem6.points = 60;
        comboNames.Add(6, comboTextItem6);

        ComboTextItem comboTextItem7 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem7.comboText = "^0" + LocaleManager.GetText("awesome_");
        } else {
            comboTextItem7.comboText = "^0JOYFUL XMAS!";
        }
        comboTextItem7.points = 70;
        comboNames.Add(7, comboTextItem7);

        ComboTextItem comboTextItem10 = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT) {
            comboTextItem10.comboText = "^3" + LocaleManager.GetText("ninja_master_");
        } else {
            comboTextItem10.comboText = "^3HO, HO, HO!";
        }
        comboTextItem10.points = 150;
        comboNames.Add(10, comboTextItem10);
    }
    
    void Update () {
        elapsedTime += Time.deltaTime;
        if(elapsedTime > 1f){
            // Reset to zero rather than reduced by one, so time past the one-second mark in this
            // frame is dropped.
            elapsedTime = 0f;

            int currentComboCount = 1;
            // Set far in the past so the first hit never counts as close to a predecessor.
            float lastTime = -100f;
            lock (syncLock) { 
                // Fewer than three hits cannot reach the spawn threshold of three, so they are
                // discarded unscored.
                if (comboItems.Count < 3) {
                    comboItems.Clear();
                    return;
                }
                foreach (ComboItem item in comboItems) {
                    float time = item.time;
                    // Every consecutive pair closer than 0.2 s adds one, even when wider gaps lie
                    // between the pairs. Example: hits at 5.0, 5.1, 5.25 and 5.6 give gaps of 0.1,
                    // 0.15 and 0.35, so the count goes 1, 2, 3 and SpawnComboText(3) awards 30
                    // points.
                    if (time - lastTime < 0.2) {
                        currentComboCount++;
                    }
                    lastTime = time;
                }
                comboItems.Clear();
            }
                
                        
            // This runs outside the lock, so the hit list is not held while objects are created.
            if (currentComboCount > 2) {
                SpawnComboText(currentComboCount);
            }
        }
    }
    
    private void SpawnComboText(int comboValue){
        // Counts of 8 and up are clamped to 10, the only key above 7 in comboNames, and they also
        // spawn a gold bar.
        if (comboValue > 7) {
            comboValue = 10; 
            itemSpawnManager.SpawnGoldBar();
        }
        if (comboValue == 6) {
            StartCoroutine(GenerateCoinBloom(2, 1));
        }
        if (comboValue == 7) {
            StartCoroutine(GenerateCoinBloom(10, 2));
        }
        
        // Update only passes values of 3 or more, so after clamping the key is always one that
        // SetupComboTexts added.
        ComboTextItem comboTextItem = comboNames[comboValue];
        
        GameObject comboTextInstance = GameObject.Instantiate(comboTextPrefab) as GameObject;
        hudManager.PointsToAppend += comboTextItem.points;
        hudManager.GetManager().ValuesCollected(comboTextItem.points, LevelDef.Collect.POINTS);
        hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COMBOS);
        
        comboTextInstance.GetComponent<ComboTextController> ().Points = comboTextItem.points;
        comboTextInstance.GetComponent<ComboTextController> ().ComboText = comboTextItem.comboText;
    }
    
    IEnumerator GenerateCoinBloom (int masterId, int chiildId) {
        // Waits one second before spawning, while the combo text is created at once.
        yield return new WaitForSeconds(1.0f);
        itemSpawnManager.SpawnCoinBloomIndependently(masterId, chiildId);
    }
}
