/*
 * Runs an mm:ss game timer. Update accumulates whole seconds while counting, refreshes the text
 * four times a second, and starts a blinking coroutine once fewer than BLINKING_TIME seconds
 * remain. When the limit is reached it reports TimeIsUp to the game manager. A TimeLimit of zero
 * or less disables both blinking and the time-up call, and in endless games the object destroys
 * itself on wake.
 */
using System.Collections;
using tk2dRuntime.TileMap;
using UnityEngine;

public class CounterController : MonoBehaviour
{
	private tk2dTextMesh counterText;
    private GameManager manager;
	private float _timeLimit;
	private bool counting = false;
	
    public static float BLINKING_TIME = 5f;
	
	private float elapsedTime = 0;
	private float _seconds = 0;
	
	private bool blink = false;
	private bool blinkExecuted = false;
	private bool blinkValue = false;
	
	private float formatTime = 0;
	
	public float TimeLimit
	{
		get {  return _timeLimit; }
		set { _timeLimit = value; }
	}
	
	public float Seconds
	{
		get {  return _seconds; }
	}
	
	private void Awake()
	{
		counterText = this.GetComponentInChildren<tk2dTextMesh>();
        this.manager = GameObject.Find("game_manager").GetComponent<GameManager>();
        if (GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
        {
            Destroy(this.gameObject);
        }
	}
	
	// Use this for initialization
	void Start()
	{
		this.ResetCounter();
		this.FormatTimeText();
	}
	
	// Update is called once per frame
	void Update()
	{
		if (counting)
		{
			elapsedTime += Time.deltaTime;
			_seconds = Mathf.Floor(elapsedTime);
		}
		
		formatTime += Time.deltaTime;
		if (formatTime > 0.25f)
		{
			formatTime = 0;
			this.FormatTimeText();
		}
		
		// With TimeLimit 60, blinking begins at second 56, when 4 seconds remain; at second 55 the
		// remainder is 5, which is not below the threshold.
		if (counting && TimeLimit > 0 && (TimeLimit - _seconds) < BLINKING_TIME)
		{
			blink = true;
		}
		
		// blinkExecuted keeps a second coroutine from starting, and only ResetCounter clears it
		// again.
		if (blink && !blinkExecuted)
		{
			blinkExecuted = true;
			StartCoroutine(this.Blink());
		}
		
		if (TimeLimit > 0 && counting && _seconds >= TimeLimit)
		{
            this.manager.TimeIsUp();
			// Stopping clears counting, so the time-up call happens once per run until the counter
			// is started again.
			StopCounter();
		}
	}
	
	private IEnumerator Blink()
    {
        // Toggles the text's visibility every 0.4 s while counting, then forces it visible once
        // counting stops.
        while (counting)
        {
	        yield return new WaitForSeconds(0.4f);
			blinkValue = !blinkValue;
			counterText.gameObject.active = blinkValue;	
		}
		
		//show up again to assure pretty text
		counterText.gameObject.active = true;
    }
	
	private void FormatTimeText()
	{
		string seconds = string.Empty;
		string minute = string.Empty;
		
		// Example: 75 seconds gives m = 1.25, floored to 1, leaving 15 seconds, so the text reads
		// 01:15; 7 seconds reads 00:07.
		float m = _seconds/60;
		if (m < 1)
		{
			if (_seconds < 10) {
				seconds = "0" + _seconds;
			} 
			else 
			{
				seconds = "" + _seconds;
			}
			
			minute = "00";
			
		} else 
		{
			m = Mathf.Floor(m);
			
			if (m < 10) 
			{
				minute = "0" + m;
			} 
			else 
			{
				minute = "" + m;
			}
			
			float newSeconds = _seconds - (m * 60);
			if (newSeconds < 10) 
			{
				seconds = "0" + newSeconds;
			} 
			else 
			{
				seconds = "" + newSeconds;
			}
		}
		
		counterText.text = minute + ":" + seconds;
		counterText.Commit();
	}
	
	public void ResetCounter()
	{
		elapsedTime = 0;
		_seconds = 0;
		blink = false;
		blinkExecuted = false;
		blinkValue = false;
		counting = false;
		
		counterText.text = "00:00";
		counterText.Commit();
	}
	
	
	public void StartCounter()
	{
		counting = true;
		this.FormatTimeText();
	}
	
	public void StopCounter()
	{
		counting = false;
		this.FormatTimeText();
	}
	
}
