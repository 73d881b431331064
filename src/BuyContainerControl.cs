/*
 * Runs the buy dialog for stackable shop items. SetParameters loads the balance and the chosen
 * item's unit price with a quantity of 1. AddObject and RestObject step the quantity between 1 and
 * 99 and recompute the total. CheckBuy spends the coins, adds the quantity to the matching
 * ItemShopContainerControl and saves its new count under the given pref key.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyContainerControl : MonoBehaviour {

	public int currentCoins;
	public Text currentCoinsTxt;

	/// <summary>
	/// Counts from 1, because CheckBuy reads allItems[itemSelected - 1].
	/// </summary>
	public int itemSelected;
	public int quantityToBuy;
	public int priceOfUnity;
	public int totalPrice;
	public Text quantityToBuyTxt;
	public Text totalPriceTxt;

	public string itemPref;

	public PlaySound availableBuy;
	public PlaySound unavailableBuy;
	public PlaySound buySound;

	public ItemShopContainerControl[] allItems;

    void Start()
    {
		

		currentCoins = PlayerPrefs.GetInt ("CurrentCoins");
		currentCoinsTxt.text = "X" + currentCoins.ToString ();

		Disappear ();

    }

	// Update is called once per frame
	void Update () {
		
	}

	public void Appear()
	{
		gameObject.SetActive(true);
	
	}
	public void Disappear()
	{
		gameObject.SetActive(false);
	}

	public void SetParameters(int itemToBuy, int priceOfObject, string prefName)
	{
		currentCoins = PlayerPrefs.GetInt ("CurrentCoins");
		currentCoinsTxt.text = "X" + currentCoins.ToString ();

		itemPref = prefName;
		itemSelected = itemToBuy;
		quantityToBuy = 1;
		priceOfUnity = priceOfObject;
		totalPrice = quantityToBuy * priceOfUnity;


		quantityToBuyTxt.text = quantityToBuy.ToString ();
		totalPriceTxt.text = "X" + totalPrice.ToString ();

	}
	public void AddObject()
	{
		if (quantityToBuy < 99)
		{
			quantityToBuy = quantityToBuy + 1;

			// Example: a unit price of 15 and a quantity of 3 give a total of 45.
			totalPrice = quantityToBuy * priceOfUnity;

			quantityToBuyTxt.text = quantityToBuy.ToString();
			totalPriceTxt.text = "X" + totalPrice.ToString();
		}
	}

	public void RestObject()
	{
		if (quantityToBuy > 1)
		{
			quantityToBuy = quantityToBuy - 1;

			totalPrice = quantityToBuy * priceOfUnity;

			quantityToBuyTxt.text = quantityToBuy.ToString();
			totalPriceTxt.text = "X" + totalPrice.ToString();
		}
	}

	public void CheckBuy()
	{
		// The balance is read in SetParameters, so SetParameters must run before CheckBuy.
		if (currentCoins >= totalPrice)
		{
			currentCoins = currentCoins - totalPrice;
			PlayerPrefs.SetInt ("CurrentCoins", currentCoins);
			currentCoinsTxt.text = "X" + currentCoins.ToString ();

			allItems [itemSelected - 1].itemQuantity = allItems [itemSelected - 1].itemQuantity + quantityToBuy;

			PlayerPrefs.SetInt (itemPref, allItems [itemSelected - 1].itemQuantity);
			// Refreshes that item's own display with the new count.
			allItems [itemSelected - 1].SetParameters ();

			availableBuy.PlayClip ();
			buySound.PlayClip ();
			Disappear ();



		}
		else
		{
			unavailableBuy.PlayClip();
		}
	}
	public void CancelBuy()
	{
		Disappear ();
	}

}
