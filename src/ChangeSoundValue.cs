/*
 * Toggles the saved "SoundsValue" preference between 0 and 1 from a UI button and shows the
 * matching sprite on this object's Image. Start reads the saved value and picks a sprite, and
 * ChangeSoundsValue flips the value, swaps the sprite and writes it back.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChangeSoundValue : MonoBehaviour {

    int soundsValue;

    public Sprite[] spriteButtons;
    Image imageComp; 

	void Start () {

        soundsValue = PlayerPrefs.GetInt("SoundsValue");
        imageComp = GetComponent<Image>();

        // spriteButtons[1] marks the off state (0) and spriteButtons[0] the on state; an unsaved
        // key reads as 0, so it starts off.
        if (soundsValue == 0)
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

    public void ChangeSoundsValue()
    {

        int newSoundsValue;

        // Any stored value other than 1 becomes 1, so 0 gives 1 and 1 gives 0.
        if(soundsValue == 1)
        {
            newSoundsValue = 0;
        }
        else
        {
            newSoundsValue = 1;
        }


        if (newSoundsValue == 0)
        {
            imageComp.sprite = spriteButtons[1];
        }
        else
        {
            imageComp.sprite = spriteButtons[0];
        }

        soundsValue = newSoundsValue;

        PlayerPrefs.SetInt("SoundsValue", soundsValue);
    }

}
