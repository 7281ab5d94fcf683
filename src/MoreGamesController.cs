/*
 * Shows a more-games button only when GameContstants.MORE_GAMES_ENABLED is set. Start pins it at
 * proportional screen coordinates, and a tap passes "moregame" to Adunion4Unity.Instance.linkTo.
 */
using UnityEngine;

public class MoreGamesController : MonoBehaviour {
	
	void Awake()
	{
		if (!GameContstants.MORE_GAMES_ENABLED) {
			Destroy(this.gameObject);
		}
	}

    // Use this for initialization
    void Start () {
        this.gameObject.transform.position = new Vector3(
            PortingHelper.X_Proportional(50f, 480f), 
            PortingHelper.Y_Proportional(150f, 854f), -1);
    }

    public void GoToMoreGames(){
		Adunion4Unity.Instance.linkTo("moregame");
    }
}
