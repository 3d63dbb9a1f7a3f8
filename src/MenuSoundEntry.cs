/*
 * Pairs a menu sound clip with its volume and pitch; SetSource must be called before Play, which
 * applies both and then plays.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSoundEntry
{
	public MenuSoundIndex soundIndex;

	public AudioClip clip;

	public float volume;

	public float pitch;

	private AudioSource source;

	public void Play()
	{
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	public void SetSource(AudioSource _source)
	{
		source = _source;
		source.clip = clip;
	}
}
