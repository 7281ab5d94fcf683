/*
 * Holds shared, writable tuning values for item spawning as static fields. Most groups have a
 * _DFLT default and a current value initialised from it; some also carry a _MIN, _POINTS or
 * LIVE_TIME value. The fields are mutable statics, so any change is seen by every reader, and the
 * current value equals its default only at type initialisation, so restoring it means assigning
 * the _DFLT field again.
 */
using UnityEngine;

public class SpawnParams
{
	// SpawnBronze
	public static float SPAWN_BRONZE_DFLT = 3;
	/// <summary>
	/// Each minimum sits below its default: bronze 1 against 3, silver 2 against 5, gold 3 against
	/// 7, diamond 8 against 15.
	/// </summary>
	public static float SPAWN_BRONZE_MIN = 1;
	/// <summary>
	/// Static initialisers run in textual order, so SPAWN_BRONZE_DFLT is already 3 when it is
	/// copied here; declaring this field above its default would copy 0. The same holds for each
	/// current value below.
	/// </summary>
	public static float SPAWN_BRONZE = SPAWN_BRONZE_DFLT;

	// SpawnSilver
	public static float SPAWN_SILVER_DFLT = 5;
	public static float SPAWN_SILVER_MIN = 2;
	public static float SPAWN_SILVER = SPAWN_SILVER_DFLT;

	// Spawn Gold
	public static float SPAWN_GOLD_DFLT = 7;
	public static float SPAWN_GOLD_MIN = 3;
	public static float SPAWN_GOLD = SPAWN_GOLD_DFLT;

	// SpawnDiamond
	public static float SPAWN_DIAMOND_DFLT = 15;
	public static float SPAWN_DIAMOND_MIN = 8;
	public static float SPAWN_DIAMOND = SPAWN_DIAMOND_DFLT;

	// Spawn CoinMagnet or CoinBloom
	public static float SPAWN_COIN_BLOOM_DFLT = 4;
	/// <summary>
	/// The comment above names both coin magnet and coin bloom, so one value serves both.
	/// </summary>
	public static float SPAWN_COIN_BLOOM = SPAWN_COIN_BLOOM_DFLT;

	// SpawnMagnet
	public static float SPAWN_MAGNET_DFLT = 70;
	public static float SPAWN_MAGNET = SPAWN_MAGNET_DFLT;
	/// <summary>
	/// Only the magnet, purse, heart, lantern, heavy, armor, depot bonus, depot obstacle and
	/// platform groups carry a _POINTS value.
	/// </summary>
	public static float SPAWN_MAGNET_POINTS = 200;
	public static float MAGNET_LIVE_TIME = 6f;

	// SpawnPurse
	public static float SPAWN_PURSE_DFLT = 60;
	public static float SPAWN_PURSE = SPAWN_PURSE_DFLT;
	public static float SPAWN_PURSE_POINTS = 1;
	public static float PURSE_LIVE_TIME = 5f;
	public static float COIN_BLOOM_LIVE_TIME = 12f;

	//Spawn Heart
	public static float SPAWN_HEART_DFLT = 160;
	public static float SPAWN_HEART = SPAWN_HEART_DFLT;
	public static float SPAWN_HEART_POINTS = 500;

	// Spawn Lantern
	public static float SPAWN_LANTERN_DFLT = 60;
	public static float SPAWN_LANTERN = SPAWN_LANTERN_DFLT;
	public static float SPAWN_LANTERN_POINTS = 1;

	// Spawn Goldens
	public static float SPAWN_GOLDBARS_DFLT = 12;
	public static float SPAWN_GOLDBARS = SPAWN_GOLDBARS_DFLT;

	// Spawn Weight
	public static float SPAWN_HEAVY_DFLT = 70;
	public static float SPAWN_HEAVY = SPAWN_HEAVY_DFLT;
	public static float SPAWN_HEAVY_POINTS = 500;
	
	// Spawn Star
	public static float SPAWN_ARMOR_DFLT = 80;
	public static float SPAWN_ARMOR = SPAWN_ARMOR_DFLT;
	public static float SPAWN_ARMOR_POINTS = 100;

	// spawn depot bonus
	public static float SPAWN_DEP_BONUS_DFLT = 30;
	public static float SPAWN_DEP_BONUS = SPAWN_DEP_BONUS_DFLT;
	public static float SPAWN_DEP_BONUS_POINTS = 500;

	// spawn depot obstacle
	public static float SPAWN_DEP_OBST_DFLT = 30;
	public static float SPAWN_DEP_OBST = SPAWN_DEP_OBST_DFLT;
	public static float SPAWN_DEP_OBST_POINTS = 10;
	
	// spawn platofrm
	public static float SPAWN_PLAT_DFLT = 60;
	public static float SPAWN_PLAT = SPAWN_PLAT_DFLT;
	public static float SPAWN_PLAT_POINTS = 100;
	
	//spawn survive shurikens
	public static float SPAWN_SURVIVE_SHURIKENS_DFLT = 10;
	/// <summary>
	/// The survive shuriken and survive fan groups have defaults and current values but no _POINTS
	/// value.
	/// </summary>
	public static float SPAWN_SURVIVE_SHURIKENS = SPAWN_SURVIVE_SHURIKENS_DFLT;
	public static float SHURIKEN_LIVE_TIME = 6;
	
	//spawn survive fans
	public static float SPAWN_SURVIVE_FANS_DFLT = 10;
	public static float SPAWN_SURVIVE_FANS = SPAWN_SURVIVE_FANS_DFLT;
}
