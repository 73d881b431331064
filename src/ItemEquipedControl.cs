/*
 * Runs one equip slot that holds a stack of a single item type, fed by the shared drag container.
 * Item numbers are 1-based: sprite 0 means an empty slot, and allItems[n - 1] is the inventory
 * container for item n. That container's stock is lowered as the slot fills and restored when the
 * slot switches item or is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEquipedControl : MonoBehaviour
{
    public Sprite[] arrayOfSprites;
    private Image itemImage;
    public int currentImage;
    public DragItemControl itemToSet;
    public DragItemsContainerControl dragContainer;
    public int quantityItem;
    public Text quantityItemTxt;
    public ItemContainerControl[] allItems;
    
    void Start()
    {
        // The slot starts on the empty sprite at zero alpha, labelled with the inspector count.
        itemImage = this.GetComponent<Image>();
        itemImage.sprite = arrayOfSprites[0];
        Color color = itemImage.color;
        color.a = 0f;
        itemImage.color = color;
        quantityItemTxt.text = "x" + quantityItem.ToString();
    }

   
    void Update()
    {
        
    }

    public void SetItem()
    {
       // numOfItemSelected is 1-based, so it must be set before this runs; a value of 0 would
       // index -1.
       if(allItems[dragContainer.numOfItemSelected - 1].itemQuantity >= 1)
       {
            itemToSet = dragContainer.currentDragItem;
       }
    }

    public void SetParameters()
    {
        // A drop is added only when a drag item exists and the item still has unequipped stock,
        // that is, itemQuantity minus itemQuantityEquiped is at least 1.
        if(dragContainer.haveDragItem && allItems[dragContainer.numOfItemSelected - 1].itemQuantity - allItems[dragContainer.numOfItemSelected - 1].itemQuantityEquiped >= 1)
        {
            // The same item stacks by one. A different item first hands the whole old stack back:
            // with 3 of item 2 in the slot, dropping item 4 calls RestoreItem(3) on allItems[1]
            // and restarts the count at 1.
            if(currentImage == dragContainer.currentDragItem.numbItem)
            {
                quantityItem += 1;
            }
            else if (currentImage != dragContainer.currentDragItem.numbItem)
            {
                if(currentImage != 0)
                {
                    allItems[currentImage - 1].RestoreItem(quantityItem);
                  
                }
                quantityItem = 1;
            }

            quantityItemTxt.text = "x" + quantityItem.ToString();
            currentImage = dragContainer.currentDragItem.numbItem;
            itemImage.sprite = arrayOfSprites[currentImage];

            Color color = itemImage.color;
            color.a = 1f;
            itemImage.color = color;

            // Each accepted drop takes one unit from the source container.
            if(allItems[currentImage - 1].itemQuantity >= 1 )
            {
                allItems[currentImage - 1].RestItem();
            }


        }

      
    }

    public void DiscardItemSelected()
    {
        // A zero count means the slot is already empty, so nothing is restored twice.
        if(quantityItem != 0)
        {
            allItems[currentImage - 1].RestoreItem(quantityItem);
            quantityItem = 0;
            quantityItemTxt.text = "x" + quantityItem.ToString();
            itemImage.sprite = arrayOfSprites[0];

            Color color = itemImage.color;
            color.a = 0f;
            itemImage.color = color;
        }
    }
}
