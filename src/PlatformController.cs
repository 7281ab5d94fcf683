/*
 * Sets up a moving platform: it applies the platform scale, takes the width from the first child
 * sprite, and picks the default speed, a random height and a random direction.
 */
using UnityEngine;

public class PlatformController : MovingObjectController {

    private float platformScale;

    private void Awake()
    {
        platformScale = PortingHelper.GetPlatformScale();
        if (platformScale != 1f)
        {
            transform.localScale = new Vector3(platformScale, platformScale, platformScale);
        }

        // The loop takes only the first sprite found. If there is none, ObjectWidth is left
        // unchanged.
        var sprites = GetComponentsInChildren<tk2dSprite>();
        tk2dSprite platformSprite = null;
        foreach (tk2dSprite sprite in sprites)
        {
            platformSprite = sprite;
            break;
        }

        if (platformSprite != null)
        {
            // The width is twice the sprite's bounds width; for example, 50 gives 100.
            ObjectWidth = platformSprite.GetBounds().size.x * 2;
        }

        ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED;
        // The height is random between a third and five sixths of the screen, and the direction is
        // Left for 6–9 out of 0–9.
        ObjectY = UnityEngine.Random.Range(GScreen.height / 3f, GScreen.height - GScreen.height / 6f);

        Left = UnityEngine.Random.Range(0, 10) > 5 ? true : false;
    }
}
