/*
 * Animates one splash logo. It pops in at screen center, grows to 1.5 and settles back to 1, then
 * either slides off the right edge (id 0) or waits one second (id 1). It then tells SplashManager
 * it has finished and destroys itself. iTween calls each next step by method name, so renaming
 * those methods breaks the chain.
 */
using UnityEngine;
using System.Collections;

public class LogoController : MonoBehaviour {
	
	private tk2dSprite sprite;
    private float width;
    private int _logoId;
    private float normalScale;

    private SplashManager splashManager;

    public int LogoId {
        get {
            return _logoId;
        }
        set {
            _logoId = value;
        }
    }

    void Start () {
        splashManager = GameObject.Find("main_camera").GetComponent<SplashManager>();

        normalScale = 1f;
        sprite = GetComponent<tk2dSprite>();
        width = sprite.GetBounds().size.x;
        
        // Starts at zero scale so the logo stays invisible during the 0.5 s delay.
        transform.localScale = new Vector3(0f, 0f, 0f);
        transform.position = new Vector3(GScreen.width / 2, GScreen.height / 2, 0f);

        float sleepTime = 0.5f;

        iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale + normalScale / 2, "y", normalScale + normalScale / 2, "z", normalScale + normalScale / 2, "time", 0.3, "delay", sleepTime, "easetype", iTween.EaseType.easeInQuart, "onComplete", "AppearScale"));
    }
    
    void AppearScale()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale, "y", normalScale, "z", normalScale, "time", 0.5, "easetype", iTween.EaseType.easeOutQuart, "onComplete", "LogoOnCenter"));
    }
    
    void LogoOnCenter()
    {
        // Any id other than 0 or 1 stops here, leaving the logo on screen without ever reporting
        // back.
        if (LogoId == 0) {
            iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width + width, "y", GScreen.height / 2, "z", 0, "delay", 1, "time", 1, "onComplete", "LogoShown"));
        } else if (LogoId == 1) {
            StartCoroutine(WaitLogo());
        }
    }

    IEnumerator WaitLogo() {
        yield return new WaitForSeconds(1f);
        splashManager.LogoShown(LogoId);
        Destroy(gameObject);
    }

    void LogoShown()
    {
        splashManager.LogoShown(LogoId);
        Destroy(gameObject);
    }
}
