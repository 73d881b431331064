/*
 * Shows a reminder card with a random item and a random character picture over a black backdrop.
 * Start picks the language and splits the message and item-name assets into lines. One random
 * index then selects the message, the name and the item sprite, so those three lists must line up
 * by position. Disappear triggers the hide animation and removes the backdrop.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRememberItemsContainer : MonoBehaviour
{


    public TextAsset[] arrayOfArchives;
    private TextAsset actualText;
    public TextAsset[] arrayOfObjectsNames;
    private TextAsset actualObjectNameText;
    public string[] textLines;
    public string[] objectsNamesLines;
    public int currentLanguaje;

    public Text messageText;
    public Text itemNameText;
    public int currentItem;
    public Sprite[] itemsSprites;
    public Image itemImage;

    public Sprite[] allGirlSprites;
    public Image girlImage;
    private Animator animRemenber;

    public GameObject blackImage;




    // Start is called before the first frame update
    void Start()
    {
        animRemenber = GetComponent<Animator>();
        Appear();

        // The integer overload excludes the upper bound, so the index is 0 to 6 and each list
        // needs at least seven entries.
        currentItem = Random.Range(0, 7);
        ChangeLanguaje();
        if (actualText != null)
        {
            textLines = actualText.text.Split('\n');
        }
        if (actualObjectNameText != null)
        {
            objectsNamesLines = actualObjectNameText.text.Split('\n');
        }

        messageText.text = textLines[currentItem];
        itemNameText.text = objectsNamesLines[currentItem];
        itemImage.sprite = itemsSprites[currentItem];

        // The character picture is chosen separately, over the whole array.
        int girlSpriteIndex = Random.Range(0, allGirlSprites.Length);
        girlImage.sprite = allGirlSprites[girlSpriteIndex];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeLanguaje()
    {
        currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");
        // Values outside 0 to 3 leave both assets null, so both splits are skipped.
        switch (currentLanguaje)
        {
            case 0:
                actualText = arrayOfArchives[0];
                actualObjectNameText = arrayOfObjectsNames[0];
                break;
            case 1:
                actualText = arrayOfArchives[1];
                actualObjectNameText = arrayOfObjectsNames[1];
                break;
            case 2:
                actualText = arrayOfArchives[2];
                actualObjectNameText = arrayOfObjectsNames[2];
                break;
            case 3:
                actualText = arrayOfArchives[3];
                actualObjectNameText = arrayOfObjectsNames[3];
                break;
        }
    }

    public void Appear()
    {
        blackImage.SetActive(true);
    }

    public void Disappear()
    {
        // Sets the "isDisappear" parameter on this object's Animator.
        animRemenber.SetBool("isDisappear", true);
        blackImage.SetActive(false);
    }
}
