/*
 * Binds a looping music clip to an AudioSource; SetSource must run first, after which Play
 * reapplies volume and pitch and Stop halts playback.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicTrack
{
	public MusicIndex musicIndex;

	public AudioClip clip;

	public float volume;

	public float pitch;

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
