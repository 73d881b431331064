using UnityEngine;
using UnityEngine.UI;

public class WinPopUpAnimator : MonoBehaviour
{
    public Text quantityText;
    public string quantityString;

    public Sprite[] allSprites;

    //this array contains all the item sprites
    public Sprite[] allItemSprites;

    public Image currentSprite;

    public GameObject blackImage;

    public PlaySound playClip;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// value is the sector number from RouletteControl. Cases 1 and 6 use itemEarned - 1, so
    /// itemEarned must be 1 to 8. Case 2 keeps the previous sprite and shows a blank count.
    /// </summary>
    public void SetValues(int value, int itemEarned)
    {
        switch(value)
        {
            //Monedas X50
            case 0:
                quantityString = "X50";
                currentSprite.sprite = allSprites[0];
                break;

            //Item Earned
            case 1:
                quantityString = "X1";
                currentSprite.sprite = allItemSprites[itemEarned - 1];
                break;

            //Bad Luck
            case 2:
                quantityString = " ";
                break;

            //Monedas X100
            case 3:
                quantityString = "X100";
                currentSprite.sprite = allSprites[0];
                break;

            //Monedas X10
            case 4:
                quantityString = "X10";
                currentSprite.sprite = allSprites[0];
                break;

            //PU for battle
            case 5:
                quantityString = "X1";
                currentSprite.sprite = allSprites[2];
                break;

            //HP for battle
            case 6:
                quantityString = "X1";
                currentSprite.sprite = allItemSprites[itemEarned - 1];
                break;

            //Two intents
            case 7:
                quantityString = "X2";
                currentSprite.sprite = allSprites[2];
                break;
        }

        //we Set text
        quantityText.text = quantityString;

        playClip.PlayClip();
    }

    public void DisappearWinPopUp()
    {
        gameObject.SetActive(false);
        blackImage.gameObject.SetActive(false);
    }

}
