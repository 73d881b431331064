/*
 * Represents one shop item: Awake loads its owned quantity from a PlayerPrefs key built from
 * numbOfItem and shows it, and the two Send methods open the description or buy pop-up with this
 * item's data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopContainerControl : MonoBehaviour {

    public int numbOfItem;

    public string prefItemName;

    public int itemQuantity;
    public int priceOfObject;

    public Text itemQuantityText;
    public Sprite itemImage;
    public Text itemNameText;


    public ItemDescriptopnControl itemDescription;
    public BuyContainerControl buyPopUp;
    // Use this for initialization
    void Awake () {
        SetParameters();
    }

    // Update is called once per frame
    void Update () {
		
	}
    public void SetParameters()
    {
        // numbOfItem 3 gives the key "Item3Quantity"; a missing key shows "X0".
        prefItemName = "Item" + numbOfItem.ToString() + "Quantity";
        itemQuantity = PlayerPrefs.GetInt(prefItemName);
        itemQuantityText.text = "X" + itemQuantity.ToString();

    }

    public void SendDescriptionParameters()
    {
        // Each pop-up is made to appear before it receives the item data.
        itemDescription.Appear();
        itemDescription.SetParameters(itemImage,  itemNameText.text,  numbOfItem);

    }

    public void SendBuyParameters()
    {
        buyPopUp.Appear();
        buyPopUp.SetParameters(numbOfItem, priceOfObject,prefItemName);
    }
}
