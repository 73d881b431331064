/*
 * One gallery thumbnail. At start it reads the earned flag under the name plus "Photo" plus the
 * number, then shows the image in full colour if earned or black if not. On click it either plays
 * the available sound and shows the sprite in the enlarged viewer, or plays the unavailable sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoControl : MonoBehaviour
{
    public string playersPrefName;
    public string characterNamePhoto;
    public int numbOfPhoto;
    private int photoAvailable;
    public Image imageTmp;
    public Image bgTmp;
    public PlaySound availableSound;
    public PlaySound unavailableSOund;
    public PhotoSelectedControl selectedGirlContainer;
    public PhotoSelectedControl selectedBGContainer;

    private void Start()
    {
        playersPrefName = characterNamePhoto + "Photo" + numbOfPhoto.ToString();
        photoAvailable = PlayerPrefs.GetInt(playersPrefName);
        SetImageAppearance();
    }

    private void Update()
    {
    }

    public void SetImageAppearance()
    {
        // Alpha is kept. Flag values other than 0 or 1 leave the colour as it was.
        Color tmpColor = imageTmp.color;

        if (photoAvailable == 1)
        {
            tmpColor.r = 1f;
            tmpColor.g = 1f;
            tmpColor.b = 1f;
        }
        else if (photoAvailable == 0)
        {
            tmpColor.r = 0f;
            tmpColor.g = 0f;
            tmpColor.b = 0f;
        }

        imageTmp.color = tmpColor;
    }

    public void PlaySound()
    {
        if (photoAvailable == 1)
        {
            availableSound.PlayClip();
            // The sprite is set before SetVisible, so the viewer opens showing this photo.
            selectedGirlContainer.SetImage(imageTmp.sprite);
            selectedGirlContainer.isVisible = true;
            selectedGirlContainer.SetVisible();
        }
        else
        {
            unavailableSOund.PlayClip();
        }
    }
}
