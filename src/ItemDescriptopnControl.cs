/*
 * Fills the item description pop-up from a per-language text asset that holds one description per
 * line. Start picks the asset for the saved language, splits it on newlines and hides the pop-up.
 * SetParameters then shows the line for the 1-based item number, so item 1 reads the first line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDescriptopnControl : MonoBehaviour
{

    public Image itemSprite;
    public Text itemName;

    public TextAsset[] allTextAssets;

    public int currentLanguage;

    public TextAsset itemDescriptionArchive;

    public Text descriptionText;

    public string[] descriptionsLines;

    // Start is called before the first frame update
    void Start()
    {

        ChangeLanguaje();

        // Languages outside 0 to 3 keep the asset set in the scene; with no asset,
        // descriptionsLines keeps its serialized contents.
        if (itemDescriptionArchive != null)
        {

            descriptionsLines = (itemDescriptionArchive.text.Split('\n'));

        }

        Disappear();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Appear()
    {
        
        this.gameObject.SetActive(true);

    }


    public void Disappear()
    {

        this.gameObject.SetActive(false);

    }

    public void SetParameters(Sprite itemImage, string item, int itemSelected)
    {

        itemSprite.sprite = itemImage;
        itemName.text = item;
        // The line order in each asset must match the item numbering.
        descriptionText.text = descriptionsLines[itemSelected-1];

    }

    public void ChangeLanguaje()
    {

        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");

        switch (currentLanguage)
        {

            case 0:

                itemDescriptionArchive = allTextAssets[0];

                break;

            case 1:

                itemDescriptionArchive = allTextAssets[1];

                break;

            case 2:

                itemDescriptionArchive = allTextAssets[2];

                break;


            case 3:

                itemDescriptionArchive = allTextAssets[3];

                break;


        }

    }

}
