/*
 * Plays menu sounds and background music set up in the inspector, and respects the sound and music
 * toggles in DataManager. Start gives each sound and music entry its own child GameObject with an
 * AudioSource. Playback finds the first entry whose index matches, and StopMusic stops whichever
 * track was last started by PlayMusic.
 */
using UnityEngine;


public class AudioManager : SingletonMono<AudioManager>
{
    /// <summary>
    /// Holds the enum default until PlayMusic first succeeds, and is unchanged when music is off.
    /// </summary>
    private MusicIndex currentMusicPlaying;

    public MenuSound[] sounds;
    public Music[] musics;

    // Start is called before the first frame update
    void Start()
    {
        // Each entry gets its own AudioSource on a child named after its array position, for
        // example sound_0 and sound_1.
        for (int i = 0; i < sounds.Length; i++)
        {
            GameObject go = new GameObject("sound_" + i.ToString());
            go.transform.SetParent(transform);
            sounds[i].SetSource(go.AddComponent<AudioSource>());
        }

        for (int i = 0; i < musics.Length; i++)
        {
            GameObject go = new GameObject("music_" + i.ToString());
            go.transform.SetParent(transform);
            musics[i].SetSource(go.AddComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Method for sound
    /// </summary>
    public void PlaySound(MenuSoundIndex _index)
    {
        if (!SingletonMono<DataManager>.I.isSoundOn)
        {
            return;
        }

        for (int i = 0, length = sounds.Length; i < length; i++)
        {
            // Only the first entry with a matching index plays; if none matches, nothing happens.
            if (sounds[i].soundIndex == _index)
            {
                sounds[i].Play();
                return;
            }
        }
    }

    /// <summary>
    /// Method for music
    /// </summary>
    public void PlayMusic(MusicIndex _index)
    {
        if (!SingletonMono<DataManager>.I.isMusicOn)
        {
            return;
        }

        for (int i = 0, length = musics.Length; i < length; i++)
        {
            if (musics[i].musicIndex == _index)
            {
                musics[i].Play();
                // Recorded only after a match, so StopMusic targets the track actually started.
                currentMusicPlaying = _index;
                return;
            }
        }
    }

    public void StopMusic()
    {
        // Does not check the music toggle, so the last started track can still be stopped after
        // music is turned off.
        for (int i = 0, length = musics.Length; i < length; i++)
        {
            if (musics[i].musicIndex == currentMusicPlaying)
            {
                musics[i].Stop();
                return;
            }
        }
    }
}
