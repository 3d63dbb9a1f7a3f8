/*
 * Wraps one AudioSource with a SoundData: both setters copy the clip and loop flag onto the
 * source, Play restores volume and pitch, and StopSmooth fades to silence over 0.4 seconds and
 * then stops.
 */
using DG.Tweening;
using UnityEngine;

public class SoundPlayer
{
	public SoundData soundData;

	private AudioSource audioSource;

	public void Resume()
	{
		audioSource.UnPause();
	}

	public void SetSoundData(SoundData _data)
	{
		soundData = _data;
		audioSource.clip = soundData.clip;
		audioSource.loop = soundData.isLoop;
	}

	public void SetSource(AudioSource _source)
	{
		audioSource = _source;
		audioSource.clip = soundData.clip;
		audioSource.loop = soundData.isLoop;
	}

	public void Play()
	{
		// Killing tweens first keeps a pending fade from lowering the volume or stopping a sound
		// that has just restarted.
		audioSource.DOKill();
		audioSource.volume = soundData.volume;
		audioSource.pitch = soundData.pitch;
		audioSource.Play();
	}

	public void StopSmooth()
	{
		audioSource.DOFade(0, 0.4f)
			.OnComplete(OnFadeComplete);
	}

	public void Pause()
	{
		audioSource.Pause();
	}

	public void Stop()
	{
		audioSource.Stop();
	}

	private void OnFadeComplete()
	{
		audioSource.Stop();
	}
}
