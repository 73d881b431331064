/*
 * Toggles the saved "MusicValue" preference between 0 and 1 from a UI button and shows the
 * matching sprite on this object's Image. Start reads the saved value and picks a sprite, and
 * ChangeMusicsValue flips the value, swaps the sprite and writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMusicValue : MonoBehaviour {

    int musicValue;

    public Sprite[] spriteButtons;
    Image imageComp;

	void Start () {

        musicValue = PlayerPrefs.GetInt("MusicValue");
        imageComp = GetComponent<Image>();

        // spriteButtons[1] marks the off state (0) and spriteButtons[0] the on state; an unsaved
        // key reads as 0, so it starts off.
        if (musicValue == 0)
        {
            imageComp.sprite = spriteButtons[1];
        }
        else
        {
            imageComp.sprite = spriteButtons[0];
        }


    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeMusicsValue()
    {
        int newMusicValue;

        // Any stored value other than 1 becomes 1, so 0 gives 1 and 1 gives 0.
        if(musicValue == 1)
        {
            newMusicValue = 0;
        }
        else
        {
            newMusicValue = 1;
        }


        if (newMusicValue == 0)
        {
            imageComp.sprite = spriteButtons[1];
        }
        else
        {
            imageComp.sprite = spriteButtons[0];
        }

        musicValue = newMusicValue;

        PlayerPrefs.SetInt("MusicValue", musicValue);

    }

}
