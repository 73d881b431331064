using UnityEngine;

public class DragItemsContainerControl : MonoBehaviour
{
    public bool haveDragItem;

    public DragItemControl currentDragItem;

    public int numOfItemSelected;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Holding the button marks a drag as active; release ends it and clears the selected item
        // number.
        if (Input.GetMouseButton(0))
        {

            haveDragItem = true;

        }

        if (Input.GetMouseButtonUp(0))
        {

            haveDragItem = false;

            numOfItemSelected = 0;

        }

    }

    public void SetDragItem(DragItemControl currentDrag)
    {

        currentDragItem = currentDrag;

    }

}
