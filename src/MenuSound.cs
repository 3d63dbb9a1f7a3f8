/*
 * Holds one menu sound's clip and settings. SetSource must be called before Play, and Play applies
 * volume and pitch to the source each time.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSound
{
    public MenuSoundIndex soundIndex;
    public AudioClip clip;
    [Range(0, 1)]
    public float volume = 0.7f;
    [Range(0.5f, 1.5f)]
    public float pitch = 1f;

    private AudioSource source;

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }
}
