using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of an item being dragged to an equip slot: it follows the pointer while the button is
/// held, and removes itself on release, after the slot under it has taken the drop through its
/// pointer events.
/// </summary>
public class DragItemControl : MonoBehaviour
{
    public int numbItem;
    private Image itemImage;

    void Awake()
    {
        itemImage = GetComponent<Image>();
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            transform.position = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Destroy(gameObject);
        }
    }

    public void SetParameters(Sprite itemSprite, int item)
    {
        itemImage.sprite = itemSprite;
        numbItem = item;
    }
}
