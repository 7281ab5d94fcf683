/*
 * Plays the lantern sound each time the ninja collides with this brick; the brick has no other
 * behavior.
 */
using UnityEngine;

public class SingleBrickController : MonoBehaviour
{
    private IngameMusicStore ingameMusic;

    private void Awake()
    {
        // The sound store is looked up once, in Awake, and cached for the collision handler.
        ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(GameContstants.NINJA_TAG_NAME))
        {
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1f);
        }
    }
}
