/*
 * Slides a decoration sideways each frame at the object speed, to the right when Left is set. Once
 * it is off screen, it reports itself and its Type to the DecoManager.
 */
using System;
using UnityEngine;

public class DecoMovingObjectController : MovingObjectController
{
    private bool isDecoMovedNotified;

    private DecoManager.MovingDecoType _type;
    public DecoManager.MovingDecoType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    protected void Update()
    {
        // An off-screen object skips movement. While it stays off screen, the report is sent again
        // every frame.
        if (CheckOutOfScreen())
        {
            GameObject.Find("game_manager").GetComponent<DecoManager>().DecoMoved(this, Type);
            return;
        }
        
        // Distance is speed times frame time, so the movement rate does not depend on frame rate.
        float t = _objectSpeed * Time.deltaTime;
        if (Left)
        {
            transform.Translate((Vector3.right)*t, Space.World);
        }
        else
        {
            transform.Translate((Vector3.left)*t, Space.World);
        }
    }
}
