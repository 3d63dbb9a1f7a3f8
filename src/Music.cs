/*
 * Holds one music track's clip and settings. SetSource makes the source loop, so the track plays
 * from Play until Stop, and Play applies volume and pitch each time.
 */
using System;
using UnityEngine;

[Serializable]
public class Music
{
    public MusicIndex musicIndex;
    public AudioClip clip;
    [Range(0, 1)]
    public float volume = 1f;
    [Range(0.5f, 1.5f)]
    public float pitch = 1f;

    private AudioSource source;

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
