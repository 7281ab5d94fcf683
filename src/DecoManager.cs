/*
 * Spawns one drifting cloud at start. Whenever DecoMoved is called, it re-randomizes a moving
 * decoration's direction, speed and height, using separate ranges for clouds and floes.
 */
using System;
using UnityEngine;

public class DecoManager : MonoBehaviour {

    public enum MovingDecoType { FLOE, CLOUD };

    public GameObject floePrefab;
    private GameObject floe;

    public GameObject cloudPrefab;
    private GameObject cloud;

    void Start () {
        CreateCloud();
    }

    void CreateCloud() {
        cloud = GameObject.Instantiate(cloudPrefab) as GameObject;
        DecoMovingObjectController controller = cloud.GetComponent<DecoMovingObjectController> ();
        controller.ObjectWidth = cloud.GetComponent<tk2dBaseSprite>().GetBounds().size.x;
        // Random.Range with ints excludes the upper bound, so it returns 0 to 9 and Left is true
        // for 6 to 9, a 4 in 10 chance.
        controller.Left = UnityEngine.Random.Range(0, 10) > 5;
        // Keeps the cloud in the top third of the screen, below a margin of a tenth of the height;
        // on a 1280-high screen that is about 853 to 1152.
        controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 2 / 3, GScreen.height - (GScreen.height/10f));
        // The speed varies by up to a quarter of the default in either direction.
        controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + UnityEngine.Random.Range (-GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4f, GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4f);
        controller.Type = MovingDecoType.CLOUD;
    }

    void CreateFloe() {}

    public void DecoMoved (DecoMovingObjectController controller, MovingDecoType type) {
        controller.Left = UnityEngine.Random.Range(0, 10) > 5;
        if (type == MovingDecoType.CLOUD) {
            controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + UnityEngine.Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED/4f, GameContstants.DEFAULT_MOVING_OBJECT_SPEED/4f);
            controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 2 / 3, (GScreen.height - (GScreen.height / 10f)));
        } else if (type == MovingDecoType.FLOE) {
            controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED /2f + UnityEngine.Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED/4f, GameContstants.DEFAULT_MOVING_OBJECT_SPEED/4f);
            // Floes sit low on the screen: on a 1280-high screen, between 224 and 288.
            controller.ObjectY = UnityEngine.Random.Range(GScreen.height * 140 / 800, GScreen.height * 180 / 800);
        }
        controller.PreSetPosition();
    }
}
