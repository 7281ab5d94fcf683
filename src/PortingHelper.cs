/*
 * Converts layout values designed for an 800 by 1280 reference screen into positions for the
 * actual screen size in GScreen, with hand-tuned cases for specific resolutions. Most helpers go
 * through X_Proportional and Y_Proportional, and some use an older 480 by 800 reference. isHD
 * splits screens into two layout sets and also selects level ids. Each scale getter returns 1.
 */
using System;
using UnityEngine;

public class PortingHelper {
    private static float REF_WIDTH = 800f;
    private static float REF_HEIGHT = 1280f;
    
    public static float W540xH960_SCALE_FACTOR = 1.25f;
    public static float HD2NORMAL_SCALE_FACTOR = 0.67f;
    public static float HD2NORMAL_LOGO_SCALE_FACTOR = 0.8f;
    
    
    public static float GetNinjaScale(){
    	return 1f;
    }
    
    public static float GetArmorScale(){
        return 1f;
    }
    
    public static float GetArmorInBubbleScale(){
        return 1f;
    }
    
    public static float GetItemInBubbleScale(){
        return 1f;
    }
    
    public static float GetBurgerScale(){
        return 1f;
    }
    
    public static float GetPlatformScale(){
        return 1f;
    }
    
    public static float GetShurikenScale(){
        return 1f;
    }
    
    public static float GetLanternScale(){
        
        return 1f;
    }
    
    public static Vector3 GetRandomPosition(float z){
        // X spans the middle eight tenths of the width. Y runs from a third of the height up to a
        // tenth below the top.
        float x = UnityEngine.Random.Range(GScreen.width/10, GScreen.width*9/10);
        float y = UnityEngine.Random.Range(GScreen.height/3, GScreen.height - GScreen.height/10);
        return new Vector3(x,y,z);
    }
    
    public static Vector3 GetRandomPositionForLantern(float z){
        float x = UnityEngine.Random.Range(GScreen.width/10, GScreen.width*9/10);
        // Uses the same x span, but y is confined to a band one tenth of the screen tall that
        // starts at a third of the height.
        float y = UnityEngine.Random.Range(GScreen.height/3, (GScreen.height/3)+(GScreen.height/10));
        return new Vector3(x,y,z);
    }
    
    public static float GetFontScale(){
        return 1f;
    }
    
    public static float GetGravityLevelFontScale(){
        return 1f;
    }
    
    public static float GetComboFontScale(){
        return 1f;
    }
    
    /// <summary>
    /// Item types other than these four get Vector3.zero. On a 720 by 1280 screen, HEAVY maps to x
    /// = 720*325/800 = 292.5 and y = 1240.
    /// </summary>
    public static Vector3 GetHudPosition(ItemInBubbleWithActionController.ItemType type){
        Vector3 position = Vector3.zero;
        if(type == ItemInBubbleWithActionController.ItemType.HEAVY){
            position = new Vector3(X_Proportional(325),Y_Proportional(1240), 0);
        }else if(type == ItemInBubbleWithActionController.ItemType.BEER){
            position = new Vector3(X_Proportional(325 + 80),Y_Proportional(1240), 0);
        }else if(type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF){
            position = new Vector3(X_Proportional(325 + 159),Y_Proportional(1240), 0);
        }else if(type == ItemInBubbleWithActionController.ItemType.LANTERN){
            position = new Vector3(X_Proportional(325 + 234),Y_Proportional(1240), 0);
        }
        return position;
    }
    
    public static Vector2 GetDragonEyesRange(){
        Vector2 range = new Vector2(20,16);
        // Only the exact sizes tested below change the range. Other sizes keep 20 by 16, which the
        // first branch also sets.
        if(GScreen.height >= 800f && GScreen.height <= 854f){
            range = new Vector2(20,16);
        }else if(GScreen.height == 1280f && GScreen.width == 800){
            range = new Vector2(10,10);
        }else if(GScreen.height == 1280f && GScreen.width == 720){
            range = new Vector2(10,10);
        }else if(GScreen.height == 1024f){
            range = new Vector2(20,23);
        }
        return range;
    }
        
    public static Vector3 GetMenuButtonUpperRightPos(){
        return new Vector3(X_Proportional(675+75),Y_Proportional(1230), 0);
    }
    
    public static Vector3 GetAboutLanternPos(){
        // Both x and y come from the screen width.
        return new Vector3(GScreen.width/2,GScreen.width/2, 0);
    }
    
    public static Vector3 GetPlayLanternPos(){
        return new Vector3(GScreen.width/4,Y_Proportional(780), 0);
    }
    
    public static Vector3 GetOptionLanternPos(){
        if(isHD()){
            return new Vector3(X_Proportional(580),Y_Proportional(700), 0);
        }else{
            // Non-HD layouts use the 480 by 800 reference; on a 480 by 800 screen this gives (365,
            // 460).
            return new Vector3(X_Proportional(365, 480),Y_Proportional(460, 800), 0);
        }
    }
    
    public static Vector3 GetNoSpikesWallPos(){
        return new Vector3(GScreen.width/2,Y_Proportional(90, 800), 10);
    }           
	          
    /// <summary>
    /// Scales a height from the 1280 reference to the current screen; for example, 650 on a
    /// 1024-high screen becomes 520.
    /// </summary>
    public static float Y_Proportional(float _height){
        return GScreen.height * _height / REF_HEIGHT;
    }
    
    public static float X_Proportional(float _width){
        return GScreen.width * _width / REF_WIDTH;
    }
    
    public static float Y_Proportional(float _height, float refHeight){
        return GScreen.height * _height / refHeight;
    }
    
    public static float X_Proportional(float _width, float refWidth){
        return GScreen.width * _width / refWidth;
    }
    
    public static Vector3 GetLeftArrowPos(){
        // Tall screens use the 800 by 1280 reference, and a 1024-wide screen moves the arrow
        // further out. Every other size falls back to the 480 by 800 reference.
        if(GScreen.height > 1200f){
            return new Vector3(X_Proportional(-320),Y_Proportional(650), 0);
        }else if(GScreen.width == 1024f){
            return new Vector3(X_Proportional(-360),Y_Proportional(650), 0);
        }
        return new Vector3(X_Proportional(-210, 480),Y_Proportional(400, 800), 0);
    }
    
    public static Vector3 GetRightArrowPos(){
        if(GScreen.height > 1200f){
            return new Vector3(X_Proportional(320),Y_Proportional(650), 0);
        }else if(GScreen.width == 1024f){
            return new Vector3(X_Proportional(360),Y_Proportional(650), 0);
        }
        return new Vector3(X_Proportional(210, 480),Y_Proportional(400, 800), 0);
    }
    
    /// <summary>
    /// Listed heights get fixed pixel values, and a height of 1024 up to 1200 gets 490. Any
    /// unmatched height scales 570 by height/1280: 720 gives 320.625, and exactly 1200 matches no
    /// fixed case and gives 534.375.
    /// </summary>
    public static float GetTutorialY(){
        float y = 570;
        if(GScreen.height > 1200){
            y = 570;
        }else if(GScreen.height < 1200 && GScreen.height >= 1024){
            y = 490;
        }else if(GScreen.height == 800){
            y = 330;
        }else if(GScreen.height == 854){
            y = 400;
        }else if(GScreen.height == 960){
            y = 400;
        }else{
            y = GScreen.height*570f/1280f;
        }
        return y;
    }
    
    public static Vector3 GetTutorialLanternPos(){
        Vector3 pos;
        // Above 1200 the y is a fixed 1150 pixels, not scaled. A height of exactly 1200 fails the
        // first two tests and reaches the last branch: 1200*680/800 = 1020.
        if(GScreen.height > 1200){
            pos = new Vector3(GScreen.width/2,  1150, 0);
        }else if(GScreen.height < 1200 && GScreen.height >= 1024){
            pos = new Vector3(GScreen.width/2,  Y_Proportional(1150), 0);
        }else if(GScreen.height <= 854){
            pos = new Vector3(GScreen.width/2,  Y_Proportional(720, 800), 0);
        }else{
            pos = new Vector3(GScreen.width/2,  Y_Proportional(680, 800), 0);
        }
        return pos;
    }
    
    public static string GetLevelId(string levelName){
        // On HD screens, "_hd" is appended to the level id.
        if(isHD()){
            levelName = levelName + "_hd";
        }
        return levelName;
    }
    
    public static bool isHD(){
        bool isHD = false;
        // A height above 960 or a width above 540 counts as HD, so 540 by 960 and smaller screens
        // such as 480 by 800 are non-HD.
        isHD = (GScreen.height > 960 || GScreen.width > 540);
        return isHD;
    }
    
    public static void RescaleObjectForNormal(Transform bgTransform){
        // Only an exact 540 by 960 screen is rescaled, by 1.25 on all axes; other non-HD sizes and
        // all HD sizes keep their scale.
        if(!isHD()){
            if(GScreen.height == 960f && GScreen.width == 540){
                bgTransform.localScale = new Vector3(W540xH960_SCALE_FACTOR,W540xH960_SCALE_FACTOR,W540xH960_SCALE_FACTOR);
            }
        }
    }
    
    public static bool Is600x1024(){
        return GScreen.width == 600 && GScreen.height == 1024;
    }
}
