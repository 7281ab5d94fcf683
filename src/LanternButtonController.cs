/*
 * Turns a bobbing lantern sprite into a main-menu button. Start reads the button type from the
 * sprite name prefix and hooks the tk2dButton down event. A press records the type in
 * MainMenuManager, lifts the lantern by a tenth of its height and drops it back with an elastic
 * ease. When the drop finishes, the menu action runs only if this is still the last pressed
 * button, and then bobbing resumes.
 */
using UnityEngine;

public class LanternButtonController : LanternLabelController {
	private tk2dButton button;
	
		private MainMenuManager menuManager;
		
	private MainMenuManager.ButtonType type;
	private float restY;
	private bool lifted;
		
		
		// Use this for initialization
	void Start () {
		menuManager = GameObject.Find("main_camera").GetComponent<MainMenuManager>();
		
		if (lanternSprite.name.StartsWith("play_button")) {
			type = MainMenuManager.ButtonType.PLAY;
		} else if (lanternSprite.name.StartsWith("option_button")) {
			type = MainMenuManager.ButtonType.OPTIONS;
		} else if (lanternSprite.name.StartsWith("about_button")) {
			type = MainMenuManager.ButtonType.ABOUT;
		}
		
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += ButtonDown;
        button.ButtonUpEvent += ButtonUp;
		MoveLantern();
	
	}
	
	

	void MoveLantern() {
 
			// Integer Range calls: 0 to 9, so values 6 to 9 move the lantern up (40%), and legs
			// last 3, 4 or 5 seconds. The amplitude is height/15, for example 8 units for a
			// 120-unit lantern.
			float range = Random.Range(0, 10);
			float value = (range > 5) ? 1 : -1; 
			float to = transform.position.y + value * height / 15;
			float time = Random.Range(3, 6);

			iTween.MoveTo(gameObject, iTween.Hash("y", to,
			                                      "time",time,
			                                      "looptype", iTween.LoopType.pingPong,
			                                      "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	

	
	public void ButtonDown(tk2dButton button){
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
			   
			menuManager.SetPressed(type);
		
			// Stopping first removes the bob tween, so the lift is not mixed with it. A tap while
			// lifted or dropping lifts from where the first tap found the lantern.
			if (!lifted) {
				restY = transform.position.y;
				lifted = true;
			}
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, iTween.Hash("y", restY + height / 10,
                                              "time", 0.2,
		                                      "easetype", iTween.EaseType.easeInOutQuint,
	     		                              "onComplete", "BounceLantern"));
	}
	
	
	
	private void BounceLantern() {
		iTween.MoveTo(gameObject, iTween.Hash(	"y",  restY,
													"time", 0.3 ,
		                                             "easetype", iTween.EaseType.easeOutElastic,			                                             	"onComplete", "BounceLanternCompleted"));
	}
	
	private void BounceLanternCompleted() {
		
		lifted = false;
		if (menuManager.GetPressed().buttonType ==type) {
			if (type == MainMenuManager.ButtonType.ABOUT) {
				menuManager.GoToAbout();
			} else if (type == MainMenuManager.ButtonType.OPTIONS) {
				menuManager.GoToOptions();
			} else if (type == MainMenuManager.ButtonType.PLAY) {
				menuManager.Play();
			}
		}
		
		MoveLantern();
	}
	
	
	public void ButtonUp(tk2dButton button){
		
	}
	
}
