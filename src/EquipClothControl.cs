/*
 * Marks which cloth is equipped for the current character, saving its index in PlayerPrefs under
 * trueCharacterName plus "ClothEquiped" and showing checkImage when the viewed cloth matches.
 * SetEquip saves the cloth now shown and rechecks at once.
 */
using UnityEngine;

public class EquipClothControl : MonoBehaviour {

    public int clothEquipped;
    public GameObject checkImage;

    public BuyClothesControl buyCloth;
    public ClothesContainerControl clothContainer;

    void Start () {
        checkImage.SetActive(false);
        CheckGirlEquip();

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetEquip()
    {
        string girlParameter;

        girlParameter = clothContainer.currentGirlContainer.trueCharacterName + "ClothEquiped";

        PlayerPrefs.SetInt(girlParameter, clothContainer.currentClothSprite);

        CheckGirlEquip();

    }

    /// <summary>
    /// This compares against buyCloth.currentCloth, while CheckGirlEquip compares against the
    /// browser's currentClothSprite.
    /// </summary>
    public void CheckEquip()
    {
        clothEquipped = PlayerPrefs.GetInt(clothContainer.currentGirlContainer.trueCharacterName + "ClothEquiped");

        if (buyCloth.currentCloth == clothEquipped)
        {
            checkImage.SetActive(true);
        }
        else
        {
            checkImage.SetActive(false);
        }
    }

    public void CheckGirlEquip()
    {
        string girlParameter;

        girlParameter = clothContainer.currentGirlContainer.trueCharacterName + "ClothEquiped";

        // An unsaved key reads as 0, so the first cloth counts as equipped until another is saved.
        clothEquipped = PlayerPrefs.GetInt(girlParameter);

        print(girlParameter + " es: " + clothEquipped);

        if (clothContainer.currentClothSprite == clothEquipped)
        {
            checkImage.SetActive(true);
        }
        else
        {
            checkImage.SetActive(false);
        }


    }

}
