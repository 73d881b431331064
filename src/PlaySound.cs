/*
 * Plays clips through the AudioSource on the same object, either the assigned clipToPlay or a
 * passed clip, and stops it if it is playing. Awake fetches the source, so these methods rely on
 * Awake having run.
 */
using UnityEngine;


public class PlaySound : MonoBehaviour {

    AudioSource sourceTmp;
    public AudioClip clipToPlay;

	// Use this for initialization
	void Awake () {
        sourceTmp = GetComponent<AudioSource>();
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void PlayClip()
    {
        sourceTmp.clip = clipToPlay;
        sourceTmp.Play();
    }

    /// <summary>
    /// Replacing the clip and calling Play cuts off any sound already playing.
    /// </summary>
    public void PlayClip(AudioClip clip)
    {
        sourceTmp.clip = clip;
        sourceTmp.Play();


    }

    public void StopSound()
    {
        if(sourceTmp.isPlaying == true)
        {
            sourceTmp.Stop();
        }
    }
}
