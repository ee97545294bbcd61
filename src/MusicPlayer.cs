using UnityEngine;

/// <summary>
/// The music on the playMusic object: a named track from Resources/Music, looped or played once.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    void PlayMusic(string name)
    {
        Play(name, true);
    }

    void GameStart(string name)
    {
        Play(name, false);
    }

    void CloseMusic()
    {
        audio.Stop();
    }

    void Play(string name, bool loop)
    {
        audio.clip = Resources.Load("Music/" + name) as AudioClip;
        audio.loop = loop;
        audio.Play();
    }
}
