/*
 * Plays, stops and fades a set of sounds for one game object, each sound on its own child
 * AudioSource. InitAudio must run first: it reads the global sound setting once, and when sound is
 * off every other method returns at once without touching the list. LoadAudio swaps new data into
 * the existing sources by position. The play and stop methods find a sound by its SoundIndex.
 */
using UnityEngine;

public class AudioHandle : MonoBehaviour
{
    private Sound[] SoundList;
    /// <summary>
    /// This is fixed when InitAudio runs, so turning sound on later does not build the list.
    /// </summary>
    private bool disableSound;

    public void InitAudio(SoundData[] _soundList)
    {
        disableSound = !DataManager.I.isSoundOn;

        if (disableSound) { return; }

        int length = _soundList.Length;

        SoundList = new Sound[length];

        for (int i = 0; i < length; i++)
        {
            SoundList[i] = new Sound(_soundList[i]);
            // Each sound gets its own new GameObject and AudioSource, named like "Player_sound_0",
            // so sounds can overlap; it is a child of the fighter, so it goes with it.
            var go = new GameObject(gameObject.name + "_sound_" + i.ToString());
            go.transform.SetParent(transform);
            SoundList[i].SetSource(go.AddComponent<AudioSource>());
        }
    }

    public void LoadAudio(SoundData[] _soundList)
    {
        if (disableSound) { return; }

        int length = _soundList.Length;

        for (int i = 0; i < length; i++)
        {
            // Data is matched by position, so this array must not be longer than the one given to
            // InitAudio, or the index runs past SoundList.
            SoundList[i].SetSoundData(_soundList[i]);
        }
    }

    public void PlaySound(SoundIndex _index)
    {
        if (disableSound) { return; }
        int length = SoundList.Length;
        for (int i = 0; i < length; i++)
        {
            // Only the first sound with a matching index is used. A later duplicate is never
            // reached, and no match does nothing.
            if (SoundList[i].soundData.soundIndex != _index) continue;

            SoundList[i].Play();

            return;
        }
    }

    public void StopSound(SoundIndex _index)
    {
        if (disableSound) { return; }
        int length = SoundList.Length;
        for (int i = 0; i < length; i++)
        {
            if (SoundList[i].soundData.soundIndex != _index) continue;

            SoundList[i].Stop();

            return;
        }
    }

    public void StopSoundSmooth(SoundIndex _index)
    {
        if (disableSound) { return; }
        int length = SoundList.Length;
        for (int i = 0; i < length; i++)
        {
            if (SoundList[i].soundData.soundIndex != _index) continue;

            SoundList[i].StopSmooth();
            return;
        }
    }

    public void PauseSound(SoundIndex _index)
    {
        if (disableSound) { return; }
        int length = SoundList.Length;
        for (int i = 0; i < length; i++)
        {
            SoundList[i].Pause();
        }
    }

    public void ResumeSound(SoundIndex _index)
    {
        if (disableSound) { return; }
        int length = SoundList.Length;
        for (int i = 0; i < length; i++)
        {
            SoundList[i].Resume();
        }
    }
}
