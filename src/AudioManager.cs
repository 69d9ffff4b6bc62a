/*
 * Plays the clips in sounds one after another on this object's AudioSource, and treats every other
 * AudioSource in the scene as a sound effect. UI sliders set music and effects volume, and a mute
 * toggle covers all sources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] sounds;
    private AudioSource aSource;
    /// <summary>
    /// Incremented before the first play, so with three clips the first track is index 2, then 0.
    /// </summary>
    private int currentMusicNum = 1;
    private float currentMusicVolume = 0.75f;
    private float currentEffectsVolume = 0.75f;
    public float GetMusicVolume()
    {
        return currentMusicVolume;
    }
    public void SetMusicVolume(Slider sliderControl)
    {
        SetMusicVolume(sliderControl.value);
    }
    public void SetMusicVolume(float volume)
    {
        currentMusicVolume = volume;
        aSource.volume = volume;
    }
    public void MuteAllSounds()
    {
        // Flips the music source's mute state and gives that same value to every other source, so
        // all end up matching.
        bool mute = !aSource.mute;
        aSource.mute = mute;
        List<AudioSource> allAudioSources = new List<AudioSource>();
        allAudioSources.AddRange(FindObjectsOfType<AudioSource>());
        allAudioSources.Remove(aSource);
        foreach (var src in allAudioSources)
            src.mute = mute;
    }
    private void NextMusic()
    {
        currentMusicNum++;
        if (currentMusicNum >= sounds.Length)
            currentMusicNum = 0;
        aSource.PlayOneShot(sounds[currentMusicNum]);
    }

    public float GetEffectsVolume()
    {
        return currentEffectsVolume;
    }
    public void SetEffectsVolume(Slider sliderControl)
    {
        SetEffectsVolume(sliderControl.value);
    }
    public void SetEffectsVolume(float volume)
    {
        currentEffectsVolume = volume;
        List<AudioSource> allAudioSources = new List<AudioSource>();
        // Only sources that exist now are changed; ones created later keep their own volume.
        allAudioSources.AddRange(FindObjectsOfType<AudioSource>());
        allAudioSources.Remove(aSource);
        foreach (var src in allAudioSources)
        {
            src.volume = currentEffectsVolume;
        }
    }

    void Start()
    {
        aSource = GetComponent<AudioSource>();
    }


    void FixedUpdate()
    {
        // A new clip starts only once the music source has fallen silent.
        if (!aSource.isPlaying)
        {
            NextMusic();
        }
    }
}
