/*
 * Moves the dragon's eyes to follow the ninja's screen position after the ninja spawns, and snaps
 * them back to the rest position when the ninja is destroyed. Hit and impale events are ignored.
 */
using UnityEngine;

public class DragonEyesController : MonoBehaviour, INinjaListener
{
    private bool firstNinjaSpawn = true;
    private Transform ninjaTransform;
    private bool eyesMoving;
    private Vector3 initialPos;
    private Vector2 moveRange;

    void Start()
    {
        initialPos = transform.localPosition;
        moveRange = PortingHelper.GetDragonEyesRange();
    }
    
    void Update()
    {
        if (eyesMoving && ninjaTransform != null)
        {
            // The ninja's position as a fraction of the screen scales the range. For example, with
            // moveRange.x = 20 and the ninja at the horizontal center, x is 10, and the horizontal
            // offset is -10 + 10 = 0. Only half of y is applied vertically.
            float y = moveRange.y*ninjaTransform.position.y/Screen.height;
            float x = moveRange.x*ninjaTransform.position.x/Screen.width;
            transform.localPosition = new Vector3(initialPos.x - moveRange.x/2 + x, initialPos.y + y/2, initialPos.z);
        }
    }

    public void NinjaHit()
    {
    }

    public void NinjaSpawned()
    {
        ninjaTransform = GameObject.FindWithTag(GameContstants.NINJA_TAG_NAME).transform;
        if (firstNinjaSpawn)
        {
            // The first spawn captures the rest position again, and every later reset in
            // NinjaDestroyed returns to it.
            initialPos = transform.localPosition;
            firstNinjaSpawn = false;
        }
        if (ninjaTransform != null)
        {
            eyesMoving = true;
        }
    }
        
    public void NinjaImpaled()
    {
    }

    public void NinjaDestroyed()
    {
        eyesMoving = false;
        transform.localPosition = initialPos;
    }
}
