/*
 * Runs the purchase popup for clothes in the shop. It tracks the selected cloth index and reads
 * and writes ownership flags in PlayerPrefs, under keys built from a character name, "Cloth" and
 * the index. It shows either the buy button or the equip button to match. Start seeds the starting
 * ownership once. SetParameters fills the price from the ClothesContainerControl and shows the
 * popup, and CheckBuy spends coins, records ownership and the equipped index, then hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyClothesControl : MonoBehaviour {

	public GameObject buyPopUpControl;

	public Text currentCoinsTxt;

	public int totalPrice;
	public Text totalPriceTxt;

	public int currentCoins;

	public string clothPref;
	public int wasBuyed;

	public GameObject buyButton;
	public GameObject equipButton;

	/// <summary>
	/// Index of the cloth shown. AdvanceSprite and BackSprite cycle it inside minCloth..maxCloth,
	/// and CheckCurrentClothState resyncs it from the container.
	/// </summary>
	public int currentCloth;

	public int maxCloth;
	public int minCloth;

	public PlaySound availableBuy;
	public PlaySound unavailableBuy;
	public PlaySound buySound;

	public string currentCharacterName;

	public ClothesContainerControl clothContainer;

	void Start () {

		// A missing key reads as 0, so this block runs only on the first visit and then sets the
		// flag to 1.
		int firstTimeClothsShop = PlayerPrefs.GetInt("FirstTimeShopCloth");

		if(firstTimeClothsShop == 0)
		{
			// Marks the container's current cloth index as owned under both the "Lilith" and
			// "Roulette" prefixes, and sets both equipped indices to 0.
			clothPref = "LilithCloth" + clothContainer.currentClothSprite.ToString();
			PlayerPrefs.SetInt(clothPref, 1);

			clothPref = "RouletteCloth" + clothContainer.currentClothSprite.ToString();
			PlayerPrefs.SetInt(clothPref, 1);

			PlayerPrefs.SetInt("LilithClothEquiped", 0);
			PlayerPrefs.SetInt("RouletteClothEquiped", 0);

			PlayerPrefs.SetInt("FirstTimeShopCloth", 1);
		}
		
		// Example: currentCharacterName "Lilith" with sprite 2 gives the key "LilithCloth2". A
		// value of 0 means not owned.
		clothPref = currentCharacterName + "Cloth" + clothContainer.currentClothSprite.ToString();

		wasBuyed = PlayerPrefs.GetInt(clothPref);
		if (wasBuyed == 0)
		{
			buyButton.SetActive(true);
			equipButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(false);
			equipButton.SetActive(true);
		}
		currentCoins = PlayerPrefs.GetInt("CurrentCoins");
		currentCoinsTxt.text = "X" + currentCoins.ToString();

		Disappear ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Appear()
	{
		buyPopUpControl.gameObject.SetActive(true);

	}
	public void Disappear()
	{
		buyPopUpControl.gameObject.SetActive(false);
	}


	public void SetParameters()
	{
		currentCoins = PlayerPrefs.GetInt("CurrentCoins");
		currentCoinsTxt.text = "X" + currentCoins.ToString();

		// The price comes from the current character's price table at the container's selected
		// cloth index.
		totalPrice = clothContainer.currentGirlContainer.clothPrices[clothContainer.currentClothSprite];
		totalPriceTxt.text = "X" + totalPrice.ToString();


		Appear ();
	}



	public void AdvanceSprite()
	{
		// Wraps around: with minCloth 0 and maxCloth 3, advancing from 3 goes back to 0, and
		// BackSprite does the reverse.
		if (currentCloth >= maxCloth)
		{
			currentCloth = minCloth;
		}
		else
		{
			currentCloth++;
		}
		clothPref = currentCharacterName + "Cloth" + currentCloth.ToString();
		wasBuyed = PlayerPrefs.GetInt(clothPref);

		if (wasBuyed == 0)
		{
			buyButton.SetActive(true);
			equipButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(false);
			equipButton.SetActive(true);
		}
	}
	public void BackSprite()
	{
		if (currentCloth <= minCloth)
		{
			currentCloth = maxCloth;
		}
		else
		{
			currentCloth--;
		}

		clothPref = currentCharacterName + "Cloth" + currentCloth.ToString();
		wasBuyed = PlayerPrefs.GetInt(clothPref);

		if(wasBuyed == 0)
		{
			buyButton.SetActive(true);
			equipButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(false);
			equipButton.SetActive(true);
		}
	}

	public void CheckCurrentClothState ()
	{
		currentCloth = clothContainer.currentClothSprite;
		// Builds the key from the container's trueCharacterName rather than currentCharacterName.
		clothPref = clothContainer.currentGirlContainer.trueCharacterName + "Cloth" + currentCloth.ToString();
		wasBuyed = PlayerPrefs.GetInt(clothPref);

		if (wasBuyed == 0)
		{
			buyButton.SetActive(true);
			equipButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(false);
			equipButton.SetActive(true);
		}
	}

    public void CheckBuy()
    {

        if (currentCoins >= totalPrice)
        {
            // A character index beyond maxCharacterAvailable can't buy even with enough coins, and
            // nothing is charged.
            if (clothContainer.currentGirl > clothContainer.maxCharacterAvailable)
            {
                unavailableBuy.PlayClip();
            }
            else
            {
                currentCoins = currentCoins - totalPrice;
                // Saved at once so other shop screens that read "CurrentCoins" see the new
                // balance.
                PlayerPrefs.SetInt("CurrentCoins", currentCoins);
                currentCoinsTxt.text = "X" + currentCoins.ToString();


                clothPref = clothContainer.currentGirlContainer.trueCharacterName + "Cloth" + currentCloth.ToString();
                PlayerPrefs.SetInt(clothPref, 1);
                print(clothPref + " es: " + PlayerPrefs.GetInt(clothPref));

                string clothEquiped = clothContainer.currentGirlContainer.trueCharacterName + "ClothEquiped";
                // The cloth just bought becomes the equipped one for that character.
                PlayerPrefs.SetInt(clothEquiped, clothContainer.currentClothSprite);
                print(clothEquiped + " es: " + PlayerPrefs.GetInt(clothEquiped));

                availableBuy.PlayClip();
                buySound.PlayClip();
                Disappear();


                // Reading the flag back after writing it switches the popup to the equip button.
                wasBuyed = PlayerPrefs.GetInt(clothPref);

                if (wasBuyed == 0)
                {
                    buyButton.SetActive(true);
                    equipButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(false);
                    equipButton.SetActive(true);
                }
            }
        }
        else
        {
            unavailableBuy.PlayClip();
        }
    }
    void LockClothes()
    {
        // Clears ownership of Roulette cloths 1 to 3.
        PlayerPrefs.SetInt("RouletteCloth1", 0);
        PlayerPrefs.SetInt("RouletteCloth2", 0);
        PlayerPrefs.SetInt("RouletteCloth3", 0);
    }
}
