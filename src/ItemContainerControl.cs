/*
 * Shows one inventory item's available count, which is the stored quantity under 'Item{n}Quantity'
 * minus the units set aside for equipping. RestItem reserves one unit while any remain, and
 * RestoreItem gives units back. The description and buy pop-ups are opened with this item's
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemContainerControl : MonoBehaviour
{

    public int numbOfItem;

    public string prefItemName;

    public int itemQuantity;

    public int itemQuantityEquiped;

    public int priceOfObject;

    public Text itemQuantityText;

    public Image itemImage;

    public Text itemNameText;

    public ItemDescriptopnControl itemDescription;

    public BuyContainerMapControl buyPopUp;

    private void Awake()
    {

        // Loading in Awake gives prefItemName a value before the buy pop-up or a daily reward can
        // use it.
        InitialSetParameters();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitialSetParameters()
    {

        prefItemName = "Item" + numbOfItem.ToString() + "Quantity";

        itemQuantity = PlayerPrefs.GetInt(prefItemName);

        itemQuantityText.text = (itemQuantity - itemQuantityEquiped).ToString();

    }

    public void SetParameters()
    {

        itemQuantityText.text = (itemQuantity - itemQuantityEquiped).ToString();

    }

    public void SendDescriptionParameters()
    {

        itemDescription.Appear();

        itemDescription.SetParameters(itemImage.sprite, itemNameText.text, numbOfItem);

    }

    public void RestItem()
    {

        if ((itemQuantity - itemQuantityEquiped) > 0)
        {

            itemQuantityEquiped++;

            itemQuantityText.text = (itemQuantity - itemQuantityEquiped).ToString();

        }

    }
    
    public void RestoreItem(int restore)
    {

        // Callers pass the number of units reserved earlier; for example, with 5 stored and 2
        // reserved, restoring 2 shows 5 again.
        itemQuantityEquiped = itemQuantityEquiped - restore;

        itemQuantityText.text = (itemQuantity - itemQuantityEquiped).ToString();

    }

    public void SendBuyParameters()
    {

        buyPopUp.Appear();

        buyPopUp.SetParameters(numbOfItem, priceOfObject, prefItemName);

    }

}
