/*
 * Maps each in-game sound type to an audio clip assigned on this component, so callers such as
 * ComboManager pick sounds by enum instead of holding the clips themselves.
 */
using UnityEngine;

public class IngameMusicStore : MonoBehaviour {
    /// <summary>
    /// Each value has one matching clip field below, so adding a value needs both a new field and a
    /// new branch in GetClip.
    /// </summary>
    public enum IngameSoundType {
        ARMOR, BEER, COIN, CLANK_0, CLANK_1, CLANK_2, CLANK_3, CLANK_4, DEATH,
        FAN, GRAVITY_OFF, HAMBURGER, LANTERN, LIFE, MAGNET, PURSE, COMBO, 
        GOLDBAR_1, GOLDBAR_2, GOLDBAR_3, STAR
    }

    /// <summary>
    /// These are serialized inspector fields; an unassigned field makes GetClip return null for
    /// that type.
    /// </summary>
    public AudioClip armor, beer, coin1, clank0, clank1, clank2, clank3, clank4, death,
        fan, gravityOff, hamburger, lantern, life, magnet, purse, combo, goldbar1,
        goldbar2, goldbar3, star;

    /// <summary>
    /// Tests the type against each value in turn and returns the first match. It returns null for a
    /// value with no branch. MusicManager.PlayIngameSound reads the clip's name, so a null result
    /// passed there throws.
    /// </summary>
    public AudioClip GetClip(IngameSoundType type) {
        if (type == IngameSoundType.ARMOR) {
            return armor;
        }
        if (type == IngameSoundType.BEER) {
            return beer;
        }
        if (type == IngameSoundType.COIN) {
            return coin1;
        }
        if (type == IngameSoundType.CLANK_0) {
            return clank0;
        }
        if (type == IngameSoundType.CLANK_1) {
            return clank1;
        }
        if (type == IngameSoundType.CLANK_2) {
            return clank2;
        }
        if (type == IngameSoundType.CLANK_3) {
            return clank3;
        }
        if (type == IngameSoundType.CLANK_4) {
            return clank4;
        }
        if (type == IngameSoundType.DEATH) {
            return death;
        }
        if (type == IngameSoundType.FAN) {
            return fan;
        }
        if (type == IngameSoundType.GRAVITY_OFF) {
            return gravityOff;
        }
        if (type == IngameSoundType.HAMBURGER) {
            return hamburger;
        }
        if (type == IngameSoundType.LANTERN) {
            return lantern;
        }
        if (type == IngameSoundType.LIFE) {
            return life;
        }
        if (type == IngameSoundType.MAGNET) {
            return magnet;
        }
        if (type == IngameSoundType.PURSE) {
            return purse;
        }
        if (type == IngameSoundType.COMBO) {
            return combo;
        }
        if (type == IngameSoundType.GOLDBAR_1) {
            return goldbar1;
        }
        if (type == IngameSoundType.GOLDBAR_2) {
            return goldbar2;
        }
        if (type == IngameSoundType.GOLDBAR_3) {
            return goldbar3;
        }
        if (type == IngameSoundType.STAR)
        {
            return star;
        }
        return null;
    }
}
