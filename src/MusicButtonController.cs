/*
 * Subscribes an empty handler to its tk2dButton's press event, so a press does nothing here.
 */
using UnityEngine;

public class MusicButtonController : MonoBehaviour {
	
	private tk2dButton button;
	
	void Start () {
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += this.ButtonDown;
	}
	
	void Update () 
	{
		
	}
	
	public void ButtonDown(tk2dButton button){	

	}
}
