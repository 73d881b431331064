using UnityEngine;

/// <summary>
/// Background sprite for the room, one per time slot.
/// </summary>
public class BackgroundHouseControl : MonoBehaviour
{
    public ConversationPerHourSelector conversationHour;
    public Sprite[] allSprites;
    private SpriteRenderer currenSprite;
    public int currentImage;

    // Start is called before the first frame update
    private void Start()
    {
        currenSprite = GetComponent<SpriteRenderer>();
        SetImage();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetImage()
    {
        // Slots run 1 to 3, so sprites are indexed 0 to 2; a missing "MomentOfDay" key (0) would
        // give index -1.
        currentImage = conversationHour.momentOfDay - 1;
        currenSprite.sprite = allSprites[currentImage];
    }
}
