/*
 * Shows cloth sprites on this object's Image from one flat array, where each character owns a
 * block of numbOfClothesPerCharacter consecutive entries. CalculateSpritesLimits sets the block
 * bounds, and AdvanceSprite and BackSprite cycle inside them. UpdateClothSprite shows the
 * container's selection either in full colour or as a black silhouette.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteClothControl : MonoBehaviour
{

    public Sprite[] allSprites;
    private Image imageSprite;

    public int currentSprite;

    public int maxSprite;
    public int minSprite;

    public int numbOfClothesPerCharacter;
    public int currentCharacter = 1;

    public ClothesContainerControl clothContainer;



    // Use this for initialization
    void Start()
    {
        imageSprite = GetComponent<Image>();
        CalculateSpritesLimits();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AdvanceSprite()
    {
        if (currentSprite >= maxSprite)
        {
            currentSprite = minSprite;
        }
        else
        {
            currentSprite++;
        }
        imageSprite.sprite = allSprites[currentSprite];
    }
    public void BackSprite()
    {
        if (currentSprite <= minSprite)
        {
            currentSprite = maxSprite;
        }
        else
        {
            currentSprite--;
        }

        imageSprite.sprite = allSprites[currentSprite];
    }

    public void CalculateSpritesLimits()
    {

        // Example: 4 clothes per character and currentCharacter 2 give minSprite 4 and maxSprite
        // 7, and the index starts at 4.
        maxSprite = currentCharacter * numbOfClothesPerCharacter - 1;
        minSprite = (currentCharacter - 1) * numbOfClothesPerCharacter;
        currentSprite = minSprite;
    }

    public void UpdateClothSprite(bool canShow)
    {
        // Fetched again here so the call works even before Start has run.
        imageSprite = GetComponent<Image>();

        imageSprite.sprite = allSprites[clothContainer.currentGirl * clothContainer.numbOfClothesPerCharacter + clothContainer.currentClothSprite];

        if (canShow)
        {
            // Only the RGB channels change, so alpha is kept. Setting them to zero gives a black
            // silhouette.
            Color tempColor = imageSprite.color;

            tempColor.r = 1;
            tempColor.g = 1;
            tempColor.b = 1;

            imageSprite.color = tempColor;
        }
        else
        {
            Color tempColor = imageSprite.color;

            tempColor.r = 0;
            tempColor.g = 0;
            tempColor.b = 0;

            imageSprite.color = tempColor;
        }
    }
}
