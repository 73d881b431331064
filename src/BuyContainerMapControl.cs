/*
 * Drives the purchase pop-up for one item at a time. An item slot calls Appear and SetParameters
 * with its number, unit price and quantity key. AddObject and RestObject keep the quantity between
 * 1 and 99 and recompute the total. CheckBuy spends coins from the cached count, adds the units to
 * the matching ItemContainerControl and saves both to PlayerPrefs. SetParameters and
 * GetNumbOfCoins reload the cached coin count, and the map manager calls GetNumbOfCoins whenever
 * coins change.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyContainerMapControl : MonoBehaviour
{

    public int currentCoins;

    public Text currentCoinsTxt;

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

    public ItemContainerControl[] allItems;

    public GameManagerMapControl gmMap;

    // Start is called before the first frame update
    void Start()
    {

        currentCoins = PlayerPrefs.GetInt("CurrentCoins");

        currentCoinsTxt.text = "X" + currentCoins.ToString();

        // Hides the pop-up after its first activation; Start only runs if the object begins the
        // scene active.
        Disappear();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Appear()
    {

        this.gameObject.SetActive(true);

    }

    public void Disappear()
    {

        this.gameObject.SetActive(false);

    }

    public void SetParameters(int itemToBuy, int priceOfObject, string prefName)
    {

        currentCoins = PlayerPrefs.GetInt("CurrentCoins");

        currentCoinsTxt.text = "X" + currentCoins.ToString();

        itemPref = prefName;

        itemSelected = itemToBuy;

        quantityToBuy = 1;

        priceOfUnity = priceOfObject;

        // Each new item resets to one unit, so the total starts at the unit price.
        totalPrice = quantityToBuy * priceOfUnity;

        quantityToBuyTxt.text = quantityToBuy.ToString();
        totalPriceTxt.text = "X" + totalPrice.ToString();

    }

    public void AddObject()
    {

        if (quantityToBuy < 99)
        {

            quantityToBuy++;

            totalPrice = quantityToBuy * priceOfUnity;

            quantityToBuyTxt.text = quantityToBuy.ToString();
            totalPriceTxt.text = "X" + totalPrice.ToString();

        }

    }

    public void RestObject()
    {

        if (quantityToBuy > 1)
        {

            quantityToBuy--;

            totalPrice = quantityToBuy * priceOfUnity;

            quantityToBuyTxt.text = quantityToBuy.ToString();
            totalPriceTxt.text = "X" + totalPrice.ToString();

        }

    }

    public void CheckBuy()
    {

        // Example: with 80 coins and a unit price of 25, quantity 3 gives a total of 75 and leaves
        // 5 coins; at quantity 4 the total of 100 is refused and only the failure sound plays.
        if (currentCoins >= totalPrice)
        {

            currentCoins = currentCoins - totalPrice;

            PlayerPrefs.SetInt("CurrentCoins", currentCoins);

            currentCoinsTxt.text = "X" + currentCoins.ToString();

            // itemSelected is the slot's 1-based item number, so allItems must be ordered the same
            // way as in AllDailyRewardsContainer.
            allItems[itemSelected - 1].itemQuantity = allItems[itemSelected - 1].itemQuantity + quantityToBuy;

            PlayerPrefs.SetInt(itemPref, allItems[itemSelected - 1].itemQuantity);

            allItems[itemSelected - 1].SetParameters();

            availableBuy.PlayClip();

            buySound.PlayClip();

            gmMap.UpdateCoins();

            Disappear();

        }
        else
        {

            unavailableBuy.PlayClip();

        }

    }

    public void CancelBuy()
    {

        Disappear();

    }

    public void GetNumbOfCoins()
    {

        currentCoins = PlayerPrefs.GetInt("CurrentCoins");

        currentCoinsTxt.text = "X" + currentCoins.ToString();

    }

}
