/*
 * Gives each clip in clips its own AudioSource on the controller object, keyed by clip name, and
 * each public method maps one game sound to one of those names. Play checks the sound setting only
 * when a clip starts, while Stop works whatever the setting.
 */
using UnityEngine;
using System.Collections.Generic;
using torreNo;

/// <summary>
/// Plays the game's sounds, each clip through its own AudioSource so that it can be stopped alone.
/// Clips are found by name; nothing plays while Settings.SoundEnabled is false.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    public AudioClip[] clips;
    /// <summary>
    /// Filled in Awake, so clips must be set before Awake runs; a name missing from it makes Play
    /// or Stop throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        Instance = this;
        foreach (AudioClip clip in clips)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            // Only the background music and the engine sound repeat; the rest play once.
            source.loop = clip.name == "MusicBG" || clip.name == "TankMove";
            // Assigning by key means a later clip with the same name takes over that key.
            sources[clip.name] = source;
        }
    }

    private void Play(string clipName)
    {
        if (Settings.Instance.SoundEnabled)
        {
            // AudioSource.Play restarts a source that is already playing, so quick repeated calls
            // cut the clip short rather than overlap it.
            sources[clipName].Play();
        }
    }

    private void Stop(string clipName)
    {
        sources[clipName].Stop();
    }

    public void Click() { Play("Click"); }
    public void PlayMusicBG() { Play("MusicBG"); }
    public void StopMusicBG() { Stop("MusicBG"); }
    public void PlayTankMove() { Play("TankMove"); }
    public void StopTankMove() { Stop("TankMove"); }
    public void PlayStartingGame() { Play("StartingGame"); }
    public void StopStartingGame() { Stop("StartingGame"); }
    public void PlayBrickHit() { Play("BrickHit"); }
    public void PlayStoneHit() { Play("StoneHit"); }
    public void PlaySteelHit() { Play("SteelHit"); }
    public void PlayShieldHit() { Play("ShieldHit"); }
    public void PlayExplosionN() { Play("ExplosionN"); }
    public void PlayBossDie() { Play("BossDie"); }
    public void PlayGameOver() { Play("GameOver"); }
    public void PlayShowItem() { Play("ShowItem"); }
    public void PlayPause() { Play("Pause"); }
}
