/// <summary>
/// Holds the game's tuning values as mutable static fields shared across the program.
/// SetUpGravityAndForce changes the per-level start forces, gravities and force increment in place.
/// Code that reads these values gets the raised ones only after it runs, and each call on a tall
/// screen raises them again.
/// </summary>
public class GameContstants 
{
	public static bool ADS_ENABLED = true;
	public static bool RATING_ENABLED = true;
	public static bool FACEBOOK_ENABLED = true;
	public static bool MORE_GAMES_ENABLED = true;
	public static bool CHARTBOOST_ENABLED = true;
	/// <summary>
	/// It is stored as a float even though it holds a count.
	/// </summary>
	public static float GAME_COUNT = 0;
	
	// Tags
	public static string NINJA_TAG_NAME = "ninja";
	public static string SHURIKEN_TAG_NAME = "shuriken";
	public static string SPIKES_TAG_NAME = "spikes";
	public static string NO_SPIKES_WALL_TAG_NAME = "no_spikes_wall";
	
	// Game items
	public static float DEFAULT_ITEM_LIVE_TIME = 10.0f; // seconds
	
	// Animation
	public static float MAX_ANGLE = 25.0f;
	public static float MAX_DRUNK_ANGLE = 50.0f;
	public static float GRAVITY_OFF_TIME = 5.0f;
	public static float HEAVY_WEIGHT_TIME = 5.0f;
	public static float SHIRIKEN_ENTER_TIME = 5.0f;
	public static float SHIRIKEN_LEAVE_TIME = 2.0f;
	public static float AIR_TUNNEL_TIME = 10.0f;
	public static float DRUNK_TIME_NO_BINK_TIME = 4.0f;
	public static float COIN_BLOOM_APPEAR_INTERVAL = 0.01f;
	
	// Update speed
	public static float DEFAULT_MOVING_OBJECT_SPEED = 50.0f;
	public static float INIT_FORCE_VALUE = 100000.0f;
	public static float MAX_FORCE_VALUE = 700000.0f;
	public static float FORCE_VALUE_ = 150000.0f;
	
	/// <summary>
	/// These are the per-level start forces, and on tall screens each gains 50000, so village goes
	/// from 150000 to 200000.
	/// </summary>
	public static float FORCE_VALUE_ON_START_VILLAGE = 150000.0f;
	public static float FORCE_VALUE_ON_START_FOREST = 160000.0f;
	public static float FORCE_VALUE_ON_START_VOLCANO = 165000.0f;
	
	/// <summary>
	/// Gravity is negative, so a tall screen makes it 100 stronger, taking village from -400 to
	/// -500.
	/// </summary>
	public static float INITIAL_GRAVITY_VALUE_VILLAGE = -400.0f;
	public static float INITIAL_GRAVITY_VALUE_FOREST = -500.0f;
	public static float INITIAL_GRAVITY_VALUE_VOLCANO = -550.0f;
	
	public static float FORCE_INCREMENT_VALUE = 100.0f;
	public static float GRAVITY_INCREMENT_VALUE = 1.0f;
	public static float GRAVITY_NEXT_TRESHOLD = 50.0f;// score
	
	// Interactive objects
	public static float NINJA_PUFF_STAR_COUNT = 8.0f;
	public static float NINJA_PUFF_STAR_KILLED_COUNT = 20.0f;
	public static float NINJA_MASS = 3.0f;
	public static float NINJA_HEAVY_MASS = 6.0f;
	
	public static float NINJA_GET_NORMAL_TIME = 10.0f;
	public static float BUBBLE_ANIM_DELAY_TIME = 0.2f;
	
	/// <summary>
	/// Each physics step is 0.02 seconds, which is 50 steps per second.
	/// </summary>
	public static float DEFAULT_FIXED_TIMESTAMP = 0.02f;
	
	// Points
	public static float FORREST_UNLOCKED_POINTS = 5000;
	public static float VOLCANO_UNLOCKED_POINTS = 10000;
	
	// Sets up
	public static int INIT_LIFE_COUNT = 3;
	
	// Adjustments
	public static float SPAWN_ITEM_Z = 130.0f;
	
	/**
	 * Sets up force and gravity values
	 * based on screen size
	 */
	public static void SetUpGravityAndForce() 
	{
		// Only heights strictly above 1200 change the values, so a height of exactly 1200 keeps
		// the defaults.
		if(GScreen.height > 1200)
		{
			FORCE_VALUE_ON_START_VILLAGE += 50000.0f;
			FORCE_VALUE_ON_START_FOREST += 50000.0f;
			FORCE_VALUE_ON_START_VOLCANO += 50000.0f;
			
			INITIAL_GRAVITY_VALUE_VILLAGE -= 100.0f;
			INITIAL_GRAVITY_VALUE_FOREST -= 100.0f;
			INITIAL_GRAVITY_VALUE_VOLCANO -= 100.0f;
			
			// The increment goes from 100 to 150.
			FORCE_INCREMENT_VALUE += 50.0f;
		}
	}
}
