using UnityEngine;

/// <summary>
/// Reads the pref every frame, so a toggle elsewhere applies on the next frame. 0 mutes; anything
/// else uses valueWithMusic.
/// </summary>
public class ApplicateMusicValue : MonoBehaviour {

    int musicValue;
    public float valueWithMusic;

    public AudioSource sourceMusic;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        musicValue = PlayerPrefs.GetInt("MusicValue");
        
        if(musicValue == 0)
        {
            sourceMusic.volume = 0;
        }
        else
        {
            sourceMusic.volume = valueWithMusic;
        }

	}
}
