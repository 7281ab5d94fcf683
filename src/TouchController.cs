/*
 * Turns screen touches on Android, or the Fire1 button elsewhere, into TouchObject values and
 * raycasts each one from the main camera. A began-phase hit on a ninja taps it according to the
 * steer mode and then refreshes gravity and force. A ray that hits nothing is handed to the
 * registered touch listeners, and the Android back key pauses the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour
{
	/// <summary>
	/// The touch field is filled only on the touchscreen path; mouse input leaves it at its
	/// default.
	/// </summary>
	public struct TouchObject
	{
		public Vector3 position;
		public TouchPhase phase;
		public Touch touch;
	}

	Camera mainCamera;
	
	GameManager gameManager;
	ItemSpawnManager spawnManager;
	
	LinkedList<ITouchListener> touchListeners;

	void Start()
	{
		mainCamera = GameObject.Find("main_camera").GetComponent<Camera>();
		gameManager = GetComponent<GameManager>();
		spawnManager = GetComponent<ItemSpawnManager>();
		
		touchListeners = new LinkedList<ITouchListener>();
		// The spawn manager is the only listener added here.
		touchListeners.AddLast(spawnManager);
	}
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			TouchControl();
		}
		else
		{
			MouseControl();
		}
	}
	
	private void TouchControl()
	{
		int index = 0;
		
		foreach (Touch touch in Input.touches)
		{
			index++;
			// Only began touches come from the touchscreen, so listeners see an Ended phase only
			// from a mouse release.
			if (touch.phase == TouchPhase.Began)
			{
				TouchObject tObj = new TouchObject();
				
				tObj.touch = touch;
				tObj.position = touch.position;
				tObj.phase = touch.phase;
				
				Touched(tObj);
			}
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// The Android back key (Escape) pauses the game.
				gameManager.PauseGame();
			}
		}
	}
	
	private void MouseControl()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			TouchObject tObj = new TouchObject();
			tObj.position = Input.mousePosition;
			tObj.phase = TouchPhase.Began;
			
			Touched(tObj);
		}
		
		if (Input.GetButtonUp("Fire1"))
		{
			TouchObject tObj = new TouchObject();
			tObj.position = Input.mousePosition;
			tObj.phase = TouchPhase.Ended;
			
			Touched(tObj);
		}
	}

	private void Touched(TouchObject touch)
	{
		RaycastHit rHit = new RaycastHit();
		Vector3 touchPoint = new Vector3(touch.position.x, touch.position.y, 100);
		Ray touchRay = mainCamera.ScreenPointToRay(touch.position);

		// A ray that hits a non-ninja collider is dropped; only rays that hit nothing reach the
		// listeners.
		if (Physics.Raycast(touchRay, out rHit))
		{
			//touched to ninja object
			GameObject raycasted = rHit.transform.gameObject;
			if (raycasted.tag == GameContstants.NINJA_TAG_NAME && touch.phase == TouchPhase.Began)
			{
				NinjaManager ninjaManager = raycasted.GetComponent<NinjaManager>();

				// In TOUCH steer mode every tap reaches the ninja; in other modes only a
				// noMaterial ninja is tapped.
				if (GameManager.SteerMode == GameManager.Steer.TOUCH)
				{
					ninjaManager.Tapped(touch.position);
				}
				else
				{
					if (ninjaManager.noMaterial)
					{
						ninjaManager.Tapped(touch.position);
					}
				}
				
				// Runs after any began-phase ninja hit, even when Tapped was not called.
				gameManager.UpdateGravityAndForce();
			}
		}
		else
		{
			foreach (ITouchListener listener in touchListeners)
			{
				listener.Touched(touch);
			}
		}
	}
}
