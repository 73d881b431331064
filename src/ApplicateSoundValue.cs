using UnityEngine;

/// <summary>
/// Reads the pref every frame so changes apply at once. 0 mutes; anything else uses valueWithSound.
/// </summary>
public class ApplicateSoundValue : MonoBehaviour {

    int soundsValue;
    public float valueWithSound;
    public AudioSource sourceSounds;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        soundsValue = PlayerPrefs.GetInt("SoundsValue");
        
        if(soundsValue == 0)
        {
            sourceSounds.volume = 0;
        }
        else
        {
            sourceSounds.volume = valueWithSound;
        }
	}
}
