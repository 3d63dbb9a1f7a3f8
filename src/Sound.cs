/*
 * Wraps one SoundData and the AudioSource it drives. SetSource must come before any call other
 * than the constructor, since every other method uses the source. StopSmooth fades the volume to
 * zero over 0.4 seconds with DOTween, then stops.
 */
using UnityEngine;
using DG.Tweening;

public class Sound
{
    public SoundData soundData;
    private AudioSource source;

    public Sound(SoundData _data)
    {
        soundData = _data;
    }

    public void SetSoundData(SoundData _data)
    {
        soundData = _data;

        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void Play()
    {
        // This kills any running fade, so a Play during StopSmooth is not silenced or stopped when
        // that fade ends.
        source.DOKill();
        source.volume = soundData.volume;
        source.pitch = soundData.pitch;
        source.Play();

    }
    public void Resume()
    {
        source.UnPause();
    }

    public void StopSmooth()
    {
        source.DOFade(0, 0.4f).OnComplete(StopAfterFade);
    }

    public void Pause()
    {
        source.Pause();
    }

    public void Stop()
    {
        source.Stop();
    }

    private void StopAfterFade()
    {
        source.Stop();
    }
}
