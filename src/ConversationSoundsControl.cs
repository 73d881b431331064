using UnityEngine;

/// <summary>
/// Plays a girl's voice clip in a conversation. girlClips holds clipsPerGirl clips for each girl,
/// one per emotion.
/// </summary>
public class ConversationSoundsControl : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] girlClips;
    public int clipsPerGirl;

    public void PlayClip(int clip, int girl)
    {
        source.clip = girlClips[girl * clipsPerGirl + clip];
        source.Play();
    }
}
