/*
 * Shows a description line for an equipped item, taken from a text asset chosen by the saved
 * "CurrentLanguage" index. Start selects the asset, splits it into lines and shows item 2, and
 * ShowEquipItemCanvasControl later calls SetParameters for each item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDescriptionEquipItemControl : MonoBehaviour {

    public int currentLanguage;

    public TextAsset[] allArchives;
    public TextAsset itemDescriptionArchive;

    public Text descriptionText;

    public string[] descriptionsLines;
    public int currentTxt;


    // Use this for initialization
    void Start () {

        ChangeLanguaje();

        if (itemDescriptionArchive != null)
        {
            // Splitting on '\n' gives one line per item in file order; if no asset was chosen,
            // descriptionsLines keeps its current contents.
            descriptionsLines = (itemDescriptionArchive.text.Split('\n'));
        }

        SetParameters(2);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetParameters(int itemSelected)
    {
        currentTxt = itemSelected;
        // Item numbers are 1-based, so item 2 shows descriptionsLines[1].
        descriptionText.text = descriptionsLines[currentTxt - 1];
    }

    public void ChangeLanguaje()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        // Only languages 0 to 3 are mapped; any other saved value leaves itemDescriptionArchive as
        // it was.
        switch (currentLanguage)
        {
            case 0:
                {
                    itemDescriptionArchive = allArchives[0];
                    break;
                }

            case 1:
                {
                    itemDescriptionArchive = allArchives[1];
                    break;

                }

            case 2:
                {
                    itemDescriptionArchive = allArchives[2];
                    break;
                }

            case 3:
                {
                    itemDescriptionArchive = allArchives[3];
                    break;

                }
        }
    }
}
