/*
 * Plays three roulette sounds on the object's AudioSource, each at most once until ResetVariables
 * clears its flag. Clip 1 plays once and schedules clip 2, which loops; clip 3 plays once without
 * looping.
 */
using UnityEngine;

public class PlayRouletteClipsControl : MonoBehaviour
{
    private AudioSource sourceTmp;

    public AudioClip clipToPlay1;
    public AudioClip clipToPlay2;
    public AudioClip clipToPlay3;

    private bool playOneTime1 = true;
    private bool playOneTime2 = true;
    private bool playOneTime3 = true;

    // Start is called before the first frame update
    void Start()
    {
        sourceTmp = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayClip1()
    {
        if (playOneTime1)
        {
            sourceTmp.loop = false;
            sourceTmp.clip = clipToPlay1;
            sourceTmp.Play();
            playOneTime1 = false;
        }

        // Runs on every call, even after clip 1 has played, so repeated calls keep scheduling
        // PlayClip2, whose own flag stops replays.
        Invoke("PlayClip2", 2f);
    }

    public void PlayClip2()
    {
        if(playOneTime2)
        {
            sourceTmp.clip = clipToPlay2;
            // Looping is set here each time because clips 1 and 3 turn it off on the shared
            // source.
            sourceTmp.loop = true;
            sourceTmp.Play();
            playOneTime2 = false;
        }
    }

    public void PlayClip3()
    {
        if (playOneTime3)
        {
            sourceTmp.loop = false;
            sourceTmp.clip = clipToPlay3;
            sourceTmp.Play();
            playOneTime3 = false;
        }
    }

    public void ResetVariables()
    {
        playOneTime1 = true;
        playOneTime2 = true;
        playOneTime3 = true;
    }
}
