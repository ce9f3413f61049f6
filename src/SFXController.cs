using UnityEngine;

/// <summary>
/// The audience's reactions: each plays one random clip of its own list on the audience speaker.
/// </summary>
public class SFXController : MonoBehaviour
{
    [Header("Speaker")]
    public AudioSource audienceSpeaker;

    [Header("Clips")]
    public AudioClip[] laughClips;
    public AudioClip[] cheerClips;
    public AudioClip[] booClips;

    public void Laugh()
    {
        PlayRandom(laughClips);
    }

    public void Cheer()
    {
        PlayRandom(cheerClips);
    }

    public void Boo()
    {
        PlayRandom(booClips);
    }

    void PlayRandom(AudioClip[] clips)
    {
        audienceSpeaker.clip = clips[Random.Range(0, clips.Length)];
        audienceSpeaker.Play();
    }
}
