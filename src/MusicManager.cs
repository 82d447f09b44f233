using UnityEngine;

/// <summary>
/// Plays the game's sound clips by name, on its own AudioSource.
/// </summary>
public class MusicManager : Singleton<MusicManager>
{
    public AudioClip[] m_Clips;

    public void Play(string clipName, bool loop)
    {
        foreach (AudioClip clip in m_Clips)
        {
            if (clip.name == clipName)
            {
                AudioSource source = GetComponent<AudioSource>();
                source.clip = clip;
                source.loop = loop;
                source.Play();
            }
        }
    }
}
