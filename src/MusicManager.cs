/*
 * Keeps a single persistent audio player across scenes: the first instance to wake becomes the
 * static instance, and later copies destroy themselves. Music and one-shot sounds share its one
 * AudioSource. Every play path checks the music or sound switch in PersistentManager.
 */
using UnityEngine;
using System;

public class MusicManager : MonoBehaviour {

    public enum MenuSoundType { WHIP };
    private static MusicManager instance;
    private AudioSource audioSource;
    public AudioClip whip, gameTheme;
    
    /// <summary>
    /// Returns null until some MusicManager has run Awake.
    /// </summary>
    public static MusicManager GetInstance() {
        return instance;
    }
    
    void Awake () {
        if (instance != null) {
            Destroy(this.gameObject);
            return;
        }
        // Keeps this object alive across scene loads, so the instance reference stays valid.
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        this.audioSource = GetComponent<AudioSource>();
    }
    
    /// <summary>
    /// An assigned clip named game_theme is looped and started; any other assigned clip is left
    /// alone. With no clip, gameTheme is assigned. Passing onlySetup as true prepares the clip and
    /// looping without starting playback.
    /// </summary>
    public void PlayMusic(bool onlySetup) {
        AudioClip audioClip = this.audioSource.clip;
        if (audioClip != null) {
            if (audioClip.name == "game_theme") {
                if ( !this.audioSource.isPlaying) {
                    this.audioSource.loop = true;
                    if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
                        this.audioSource.Play();
                    }
                }
            }
        } else {
            this.audioSource.clip = this.gameTheme;
            this.audioSource.loop = true;
            if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
                this.audioSource.Play();
            }
        }
    }
    
    public void StopMusic() {
        if (this.audioSource.isPlaying) {
            this.audioSource.Stop();
        }
    }
    
    public void PauseMusic() {
        if (this.audioSource.isPlaying) {
            this.audioSource.Pause();
        }
    }
    
    public void ResumeMusic() {
        if ( !this.audioSource.isPlaying && PersistentManager.MUSIC_ENABLED) {
            this.audioSource.Play();
        }
    }
    
    public void PlayMenuSound(MenuSoundType soundType, float volume = 1f) {
        if ( !PersistentManager.SOUND_ENABLED) {
            return;
        }
        
        AudioClip audioClip = null;
        if (soundType == MenuSoundType.WHIP) {
            audioClip = whip;
        }
        
        if (audioClip == null) {
            Debug.Log("[" + soundType + "] clip is null - wont play !!");
            return;
        }
        // PlayOneShot plays over whatever the source is already playing, so menu sounds mix with
        // the music.
        audioSource.PlayOneShot(audioClip, volume);
    }
    
    public void PlayIngameSound(AudioClip audioClip, float volume) {
        if ( !PersistentManager.SOUND_ENABLED) {
            return;
        }
        // Clank clips play at half volume regardless of the volume passed in.
        if (audioClip.name.StartsWith("clank")) {
            volume = 0.5f;
        }
        audioSource.PlayOneShot(audioClip, volume);
    }

    void Start () {
	
    }

    void Update () {
	
    }

}
