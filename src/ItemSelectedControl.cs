/*
 * Mirrors an equip slot's item and count on a display image, then commits that selection to
 * PlayerPrefs. SetValues copies the slot state and must run again after the slot changes.
 * RestNumbOfItems then moves the count from the key Item<n>Quantity into Item<n>Equiped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSelectedControl : MonoBehaviour
{
    public ItemEquipedControl itemContainer;
    private Image itemImage;
    public int quantityItem;
    public Text quantityItemTxt;
    public string prefItemName;
    public int numbOfItem;
    public int currentItemQuantity;
    
    void Start()
    {
        itemImage = this.GetComponent<Image>();
        SetValues();
    }

 
    void Update()
    {
        
    }

    public void SetValues()
    {
        numbOfItem = itemContainer.currentImage;
        itemImage.sprite = itemContainer.arrayOfSprites[numbOfItem];
        prefItemName = "Item" + numbOfItem.ToString() + "Quantity";
        quantityItem = itemContainer.quantityItem;
        quantityItemTxt.text = "x" + quantityItem.ToString();

        Color color = itemImage.color;

        // The image is visible only when the slot holds an item (number not 0) and its count is
        // not 0; if either is zero, alpha stays 0.
        if (numbOfItem == 0)
        {
            color = itemImage.color;
            color.a = 0f;
        }
        else if (numbOfItem != 0)
        {
            color = itemImage.color;
            color.a = 1f;
        }

        if(quantityItem == 0)
        {
            color = itemImage.color;
            color.a = 0f;
        }

        itemImage.color = color;
    }

    public void RestNumbOfItems()
    {
        // An empty slot writes nothing.
        if (numbOfItem != 0)
        {
            currentItemQuantity = PlayerPrefs.GetInt(prefItemName);
            // Stock drops by the shown count; for example, a stored 5 with quantityItem 2 becomes
            // 3.
            currentItemQuantity = currentItemQuantity - quantityItem;
            PlayerPrefs.SetInt(prefItemName, currentItemQuantity);
            string prefItemEquiped = "Item" + numbOfItem.ToString() + "Equiped";

            int itemEquiped = PlayerPrefs.GetInt(prefItemEquiped);
            // The equipped key ends as its old value plus quantityItem: the count is written, read
            // back and added to the old value, so an old 1 with a count of 2 stores 3.
            PlayerPrefs.SetInt(prefItemEquiped, quantityItem);
            itemEquiped += PlayerPrefs.GetInt(prefItemEquiped);
            PlayerPrefs.SetInt(prefItemEquiped, itemEquiped);
        }
    }
}
