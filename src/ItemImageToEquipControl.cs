/*
 * Turns an inventory icon into the source of a drag. Pressing it clones a prefab at the icon's
 * position under the drag container and registers the clone there, carrying this icon's sprite and
 * item number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemImageToEquipControl : MonoBehaviour
{
    public GameObject objectToInstantiate;
    public GameObject dragItemContainer;
    private Image itemImage;
    public int numbOfItem;
    public ItemContainerControl itemContainer;
    
    private void Awake()
    {
        itemImage = this.GetComponent<Image>();
    }

   
    void Update()
    {
        
    }

    public void InstantiateDragObject()
    {
        // A clone spawns only when the item is in stock and no drag item is already active, so
        // this path never creates a second one.
        if(itemContainer.itemQuantity >= 1 && dragItemContainer.GetComponent<DragItemsContainerControl>().currentDragItem == null)
        {
            var dragObjectInstantiate = Instantiate(objectToInstantiate.gameObject, this.transform.position, this.transform.rotation);
            dragObjectInstantiate.transform.parent = dragItemContainer.transform;
            DragItemControl dragItemInstantiate = dragObjectInstantiate.GetComponent<DragItemControl>();
            dragItemInstantiate.SetParameters(itemImage.sprite, numbOfItem);

            dragItemContainer.GetComponent<DragItemsContainerControl>().SetDragItem(dragItemInstantiate);
        } 

       // The selected item number is recorded even when nothing spawns; equip slots use it as a
       // 1-based index into their containers.
       dragItemContainer.GetComponent<DragItemsContainerControl>().numOfItemSelected = numbOfItem;
    }
}
