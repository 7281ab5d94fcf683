/*
 * A shuriken that enters from the top, left or right. Awake picks the side, places the shuriken
 * off screen and puts a rocking exclamation mark at that screen edge. Start tweens it to a stop
 * point inside the screen; StandStill then waits the live time and tweens it back to its start,
 * and DestroyShuriken removes it. Update spins it every frame and removes the mark once the
 * shuriken has come near the screen edge.
 */
using System.Collections;
using UnityEngine;

public class Shuriken2Controller : MonoBehaviour
{
    public enum EStartPlace
    {
        TOP = 0, LEFT, RIGHT
    }

    public GameObject exclamationMarkPrefab;
    private GameObject exclamationMark;
    
    private tk2dSprite sprite;

    private EStartPlace _startPlace;
    public EStartPlace StartPlace
    {
        get
        {
            return _startPlace;
        }
        set
        {
            _startPlace = value;
        }
    }

    private float spriteHeight;
    private float spriteWidth;

    private Vector3 initialPos;
    private ItemSpawnManager itemSpawnManager;

    private bool isLeaving;

    private float shurikenScale;

    void Awake()
    {
        itemSpawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
        sprite = GetComponent<tk2dSprite>();
        shurikenScale = PortingHelper.GetShurikenScale();
        // Bounds are multiplied by the scale to get the shuriken's on-screen size.
        gameObject.transform.localScale = new Vector3(shurikenScale, shurikenScale, shurikenScale);
        spriteHeight = sprite.GetBounds().size.y * shurikenScale;
        spriteWidth = sprite.GetBounds().size.x * shurikenScale;

        // The integer overload returns 0–29. Values 0–10 (11 of them) give TOP, 11–20 give LEFT
        // and 21–29 (9 of them) give RIGHT.
        float r = Random.Range(0, 30);
        if (r <= 10)
        {
            StartPlace = EStartPlace.TOP;
        }
        else if (r > 10 && r <= 20)
        {
            StartPlace = EStartPlace.LEFT;
        }
        else if (r > 20)
        {
            StartPlace = EStartPlace.RIGHT;
        }

        Vector3 startPos = Vector3.zero;
        Vector3 exclmarkPos = Vector3.zero;
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
                // The shuriken starts three widths past the left edge, at a random height in the
                // middle third of the screen; the mark sits a seventh of a width inside the edge
                // at the same height.
                startPos = new Vector3(-(spriteWidth * 3), Random.Range(GScreen.height / 3f, GScreen.height * 2f / 3f), transform.position.z);
                exclmarkPos = new Vector3(spriteWidth / 7, startPos.y, transform.position.z);
                break;
            case EStartPlace.RIGHT:
                startPos = new Vector3(GScreen.width + (spriteWidth * 3), Random.Range(GScreen.height / 3f, GScreen.height * 2f / 3f), transform.position.z);
                exclmarkPos = new Vector3(GScreen.width - spriteWidth / 7, startPos.y, transform.position.z);
                break;
            case EStartPlace.TOP:
                // For TOP, x is random between a quarter and two thirds of the screen width; the
                // mark sits 1/25 of the screen height below the top.
                startPos = new Vector3(Random.Range(GScreen.width / 4f, GScreen.width * 2f / 3f), GScreen.height + (spriteHeight * 3), transform.position.z);
                exclmarkPos = new Vector3(startPos.x, GScreen.height - GScreen.height / 25f, transform.position.z);
                break;
        }

        transform.position = startPos;
        initialPos = startPos;
        exclamationMark = (GameObject)Instantiate(exclamationMarkPrefab, exclmarkPos, Quaternion.identity);
        // The mark is registered with the spawn manager here, while DestroyShuriken later removes
        // the shuriken itself from it.
        itemSpawnManager.AddItem(exclamationMark);
        PumpExclamationMark();
    }

    private void PumpExclamationMark()
    {
        // The mark swings to 25° and back every 0.3 s until it is destroyed.
        iTween.RotateTo(exclamationMark, iTween.Hash("z", 25, "time", 0.3, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    void Start()
    {
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
                // Each stop point is a sixth of the screen in from the entry side, on the entry
                // axis only.
                iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width / 6f, "time", GameContstants.SHIRIKEN_ENTER_TIME, "easetype", iTween.EaseType.linear, "onComplete", "StopShuriken"));
                break;
            case EStartPlace.RIGHT:
                iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width * 5f / 6f, "time", GameContstants.SHIRIKEN_ENTER_TIME, "easetype", iTween.EaseType.linear, "onComplete", "StopShuriken"));
                break;
            case EStartPlace.TOP:
                iTween.MoveTo(gameObject, iTween.Hash("y", GScreen.height * 5f / 6f, "time", GameContstants.SHIRIKEN_ENTER_TIME, "easetype", iTween.EaseType.linear, "onComplete", "StopShuriken"));
                break;
        }
    }

    /// <summary>
    /// This is called by name through the "onComplete" of the entry tweens in Start.
    /// </summary>
    private void StopShuriken()
    {
        StartCoroutine(StandStill());
    }

    private IEnumerator StandStill()
    {
        yield return new WaitForSeconds(SpawnParams.SHURIKEN_LIVE_TIME);
        // Setting isLeaving reverses the spin direction in Update.
        isLeaving = true;
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
            case EStartPlace.RIGHT:
                // Only the entry axis returns to the start value, so the shuriken leaves the way
                // it came.
                iTween.MoveTo(gameObject, iTween.Hash("x", initialPos.x, "time", GameContstants.SHIRIKEN_LEAVE_TIME, "easetype", iTween.EaseType.linear, "onComplete", "DestroyShuriken"));
                break;
            case EStartPlace.TOP:
                iTween.MoveTo(gameObject, iTween.Hash("y", initialPos.y, "time", GameContstants.SHIRIKEN_LEAVE_TIME, "easetype", iTween.EaseType.linear, "onComplete", "DestroyShuriken"));
                break;
        }
    }

    private void DestroyShuriken()
    {
        itemSpawnManager.RemoveItem(this.gameObject);
        Destroy(this.gameObject);
    }

    void Update()
    {
        switch (StartPlace)
        {
            case EStartPlace.LEFT:
                // The spin rate is 500° per second. LEFT and TOP spin one way and RIGHT the other,
                // and each reverses once leaving.
                transform.Rotate((isLeaving ? Vector3.forward : Vector3.back) * Time.deltaTime * 500, Space.Self);
                // The mark is removed as soon as the shuriken's center comes within half a width
                // of the edge it entered from.
                if (transform.position.x > -(spriteWidth / 2))
                {
                    Destroy(exclamationMark);
                }
                break;
            case EStartPlace.RIGHT:
                transform.Rotate((isLeaving ? Vector3.back : Vector3.forward) * Time.deltaTime * 500, Space.Self);
                if (transform.position.x < GScreen.width + (spriteWidth / 2))
                {
                    Destroy(exclamationMark);
                }
                break;
            case EStartPlace.TOP:
                transform.Rotate((isLeaving ? Vector3.forward : Vector3.back) * Time.deltaTime * 500, Space.Self);
                if (transform.position.y < GScreen.height + (spriteHeight / 2))
                {
                    Destroy(exclamationMark);
                }
                break;
        }
    }
}
