/*
 * Sends the dragonfly once along the named iTween path over 60 seconds, turning it to face along
 * the path.
 */
using UnityEngine;

public class DragonFlyController : MonoBehaviour
{
	void Start () {
	  iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("dragon_fly_path_1"), "time", 60, "easetype",
	          iTween.EaseType.easeInOutSine, "orienttopath", true, "axis", "z"));
    }

	void Update () {

	}
}
