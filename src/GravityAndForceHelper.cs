/*
 * Derives the starting jump force and gravity for a gravity level in an episode. Each starts from
 * a per-episode constant and moves by a fixed step per level above 1.
 */
using UnityEngine;

public class GravityAndForceHelper
{
    public static float GetInitialForce(int gravityLevel, GameUtils.EpisodeType episode)
    {
        float force = 0;
        if (episode == GameUtils.EpisodeType.VILLAGE)
            force = GameContstants.FORCE_VALUE_ON_START_VILLAGE;
        else if (episode == GameUtils.EpisodeType.FOREST)
            force = GameContstants.FORCE_VALUE_ON_START_FOREST;
        else if (episode == GameUtils.EpisodeType.VOLCANO)
            force = GameContstants.FORCE_VALUE_ON_START_VOLCANO;

        int increment = gravityLevel - 1;
        // Worked case: level 1 adds nothing, and level 3 adds 2 × (FORCE_INCREMENT_VALUE ×
        // GRAVITY_NEXT_TRESHOLD). An unlisted episode starts from 0.
        force += (increment) * (GameContstants.FORCE_INCREMENT_VALUE * GameContstants.GRAVITY_NEXT_TRESHOLD);
        return force;
    }


    public static float GetInitialGravity(int gravityLevel, GameUtils.EpisodeType episode)
    {
        float gravity = 0;
        if (episode == GameUtils.EpisodeType.VILLAGE)
            gravity = GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
        else if (episode == GameUtils.EpisodeType.FOREST)
            gravity = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
        else if (episode == GameUtils.EpisodeType.VOLCANO)
            gravity = GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;

        
        int increment = gravityLevel - 1;
        // Gravity moves the opposite way to force, decreasing by the same kind of per-level step.
        gravity -= (increment) * (GameContstants.GRAVITY_INCREMENT_VALUE * GameContstants.GRAVITY_NEXT_TRESHOLD);

        // This extra unit is subtracted at every level, including level 1, so the result is always
        // one below the scaled value.
        gravity--;

        return gravity;
    }
}
