/*
 * Static, writable debug and mobile switches shared by the whole process.
 */
using UnityEngine;

public class Dev {
	public static bool RES_ON_MOBILE = true;
	public static bool SHOW_DEBUG = false;
	public static bool NINJA_IMMORTAL = false;
}
