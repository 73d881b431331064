using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the sprite of an equipped item; item numbers start at 1.
/// </summary>
public class SetEquipItemControl : MonoBehaviour {
    
    public Sprite[] allSprites;
    public int currentSprite;
    Image itemImage;

	// Use this for initialization
	void Start () {
        itemImage = GetComponent<Image>();
        SetImage(2);

    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetImage(int itemNumber)
    {
        currentSprite = itemNumber;
        // Item n uses allSprites[n-1]; item 0 would throw.
        itemImage.sprite = allSprites[currentSprite - 1];

    }




}
