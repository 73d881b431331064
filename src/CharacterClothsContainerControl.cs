/*
 * Holds one character's clothing sprites and the Images that show them, and is driven by
 * ClothesContainerControl, whose cloth index and clothes-per-character count pick the sprites
 * shown. On enable it sets the shop background by how many version images it has, and
 * SetCharacterState tints the character images white or black.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterClothsContainerControl : MonoBehaviour
{

    public List<Sprite> allGirlClothes;
    public string characterName;
    public string trueCharacterName;
    public List<Image> allVersionsImages;
    public ClothesContainerControl clothContainerFather;
    public List<int> clothPrices;
    public ShopContainerImageControl containerImage;
    public List<Image> allImagesGirls;

    void Start () {
		
	}

    void OnEnable()
    {
        containerImage.ChangeBGImage(allVersionsImages.Count - 1);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ChangeClothes()
    {
        for (int i = 0; i < allVersionsImages.Count; i++)
        {

            // allGirlClothes is laid out in blocks of numbOfClothesPerCharacter, one block per
            // version image; with 4 clothes per character, image 2 and cloth 1 use index 4*2+1 =
            // 9.
            allVersionsImages[i].sprite = allGirlClothes[ (clothContainerFather.numbOfClothesPerCharacter * i) + clothContainerFather.currentClothSprite];

        }
    }

    public void SetCharacterState(bool canShow)
    {
        // Only the RGB channels change and alpha is kept, so a locked character appears black with
        // its transparency unchanged.
        for(int i = 0; i< allImagesGirls.Count; i++)
        {
            if(canShow)
            {
                Color color;

                color = allImagesGirls[i].color;
                color.r = 1;
                color.g = 1;
                color.b = 1;

                allImagesGirls[i].color = color;
            }
            else
            {
                Color color;

                color = allImagesGirls[i].color;
                color.r = 0;
                color.g = 0;
                color.b = 0;
                allImagesGirls[i].color = color;
            }




        }
    }

}
