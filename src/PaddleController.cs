/*
 * Moves a paddle sideways with device tilt and bounces the ninja off it. Movement is off until the
 * ninja-spawned event and is turned off again, with the paddle recentred, when the ninja is
 * destroyed. Each frame the negated accelerometer x, scaled by a per-second rate, moves the
 * paddle, clamped to the screen. On contact the hit's offset from the paddle center sets the
 * launch angle, and the force is queued on the ninja rather than applied here.
 */
using UnityEngine;

public class PaddleController : MonoBehaviour, INinjaListener
{
	protected IngameMusicStore ingameMusic;
	tk2dSprite paddleSprite;
	float paddleWidth;
	bool movePaddle;
	
	GameManager manager;

	void Start()
	{
		ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
		manager = GameObject.Find("game_manager").GetComponent<GameManager>();
		// Runs before the sprite width is read; the position does not depend on it.
		ResetPosition();
		paddleSprite = gameObject.GetComponent<tk2dSprite>();
		// Half of this width bounds the paddle's center to the screen and scales the bounce angle.
		paddleWidth = paddleSprite.GetBounds().size.x;
	}

	public void ResetPosition()
	{
		if (PortingHelper.isHD())
		{
			// HD screens place the paddle higher, at 280 instead of 200, horizontally centered.
			transform.position = new Vector3(GScreen.width / 2f, 280f, 136f);
		}
		else
		{
			transform.position = new Vector3(GScreen.width / 2f, 200f, 136f);
		}
	}
	
	void Update()
	{
		if (movePaddle != true)
		{
			return;
		}
		
		// Tilt is negated: a positive dX moves the paddle left, a negative or zero dX moves it
		// right. The speed is X_Proportional(600, 480) units per second, times the tilt.
		float dX = -Input.acceleration.x;
		float fRate = PortingHelper.X_Proportional(600f,480f) * Time.deltaTime;
		
		if (dX > 0)
		{
			dX = Mathf.Abs(dX);
			// Moves only while the center lies in (half width, screen width - half width]. The
			// left clamp puts the center 1 unit inside that bound so the strict test still passes
			// next frame; the right clamp lands exactly on the inclusive bound. With a 480 screen
			// and a 100-wide paddle, x stays in (50, 430] and the left clamp sets 51.
			if (transform.position.x > (paddleWidth / 2f))
			{
				if (transform.position.x <= (GScreen.width - (paddleWidth / 2f)))
				{
					transform.Translate(Vector3.left * dX * fRate);
					
					if (transform.position.x <= (paddleWidth / 2f))
					{
						transform.position = new Vector3(paddleWidth/2f + 1, transform.position.y, transform.position.z);
					}
					else if (transform.position.x > (GScreen.width - (paddleWidth / 2f)))
					{
						transform.position = new Vector3(GScreen.width - paddleWidth/2f, transform.position.y, transform.position.z);
					}
				}
			}
		}
		else
		{
			dX = Mathf.Abs(dX);
			if (transform.position.x > (paddleWidth / 2f))
			{
				if (transform.position.x <= (GScreen.width - (paddleWidth / 2f)))
				{
					transform.Translate(Vector3.right * dX * fRate);
					
					if (transform.position.x <= (paddleWidth / 2f))
					{
						transform.position = new Vector3(paddleWidth/2f + 1, transform.position.y, transform.position.z);
					}
					else if (transform.position.x > (GScreen.width - (paddleWidth / 2f)))
					{
						transform.position = new Vector3(GScreen.width - paddleWidth/2f, transform.position.y, transform.position.z);
					}
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == GameContstants.NINJA_TAG_NAME)
		{
			NinjaManager ninja = collision.gameObject.GetComponent<NinjaManager>();
			// A ninja flagged noMaterial passes through without a bounce, jump count or sound.
			if (ninja.noMaterial)
			{
				return;
			}
			
			if (GameManager.GameType == GameManager.Type.TYPE_LEVEL)
			{
				// Jumps are counted only in level games.
				GameManager.Level.JumpNumber++;
			}
			
			Vector3 collPoint = collision.transform.position;
			// A hit at or right of the center gives a negative angle, which rotates Vector3.up
			// about the z axis toward +x; a hit left of center tilts it toward -x.
			bool directionLeft = (collPoint.x >= transform.position.x) ? true : false;
			float distance = Mathf.Abs(collPoint.x - transform.position.x);
			
			// if the collision point too close to paddle's center,
			if (ninja.Drunk && distance < 10)
			{
				distance = UnityEngine.Random.Range(paddleWidth/4f, paddleWidth/2f);
			}
			// The angle grows linearly with the offset: 0 at the center, the full maximum at half
			// the paddle width. With a 100-wide paddle, an offset of 25 gives half the maximum.
			float angle = ((ninja.Drunk) ? GameContstants.MAX_DRUNK_ANGLE : GameContstants.MAX_ANGLE) * distance / (paddleWidth/2f);
			angle = (directionLeft) ? angle * -1 : angle;
			// A drunk ninja bounces to the opposite side.
			if (ninja.Drunk)
			{
				angle *= -1;	
			}
			Vector3 force = Vector3.up;
			
			Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			
			Vector3 rotatedForce = rotation * force;
			// The push is half of FORCE_VALUE_ with gravity off and three quarters otherwise.
			Vector3 forceVector = rotatedForce * ((ninja.GravityOff)? GameContstants.FORCE_VALUE_ / 2f : GameContstants.FORCE_VALUE_ * 3f / 4f);
			
			ninja.QueueForce(forceVector);
			
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1);
		}
	}
	
	public void NinjaHit()
	{
		
	}
	
	public void NinjaSpawned()
	{
		// Tilt steering starts only once a ninja exists.
		movePaddle = true;
	}
	
	public void NinjaImpaled()
	{
		
	}
	
	public void NinjaDestroyed()
	{
		// The paddle is recentred and frozen until the next spawn.
		ResetPosition();
		movePaddle = false;
	}
}
