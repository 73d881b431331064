/*
 * Shows the selected cloth's description on this object's Text. The text comes from a per-language
 * asset split into one line per cloth. Awake picks the asset for the saved language, splits it and
 * shows the line for the container's current character and cloth. UpdateDescriptionText later
 * reselects that line or masks it, while AdvanceLine and BackLine step through lines by their own
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeClothDescriptionControl : MonoBehaviour
{

    public int currentLanguage;

    public TextAsset[] allClothesDescriptions;

    public TextAsset txtArchive;
    public string[] clothDescriptionLines;

    private Text clothDescription;
    public int currentLine;

    public int maxLine;
    public int minLine;

    public ClothesContainerControl clothContainer;


    // Use this for initialization
    void Awake()
    {
        // Must run before the split so txtArchive holds the asset for the saved language.
        ChangeLanguaje();



        if (txtArchive != null)
        {
            clothDescriptionLines = txtArchive.text.Split('\n');
        }
        clothDescription = GetComponent<Text>();
        clothDescription.text = clothDescriptionLines[clothContainer.currentGirl * clothContainer.numbOfClothesPerCharacter + clothContainer.currentClothSprite];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AdvanceLine()
    {
        if (currentLine >= maxLine)
        {
            currentLine = minLine;
        }
        else
        {
            currentLine++;
        }
        clothDescription.text = clothDescriptionLines[currentLine];
    }
    public void BackLine()
    {
        if (currentLine <= minLine)
        {
            currentLine = maxLine;
        }
        else
        {
            currentLine--;
        }
        clothDescription.text = clothDescriptionLines[currentLine];
    }

    public void UpdateDescriptionText(bool canShow)
    {
        if (canShow)
        {
            clothDescription.text = clothDescriptionLines[clothContainer.currentGirl * clothContainer.numbOfClothesPerCharacter + clothContainer.currentClothSprite];
        }
        else
        {
            // Masks the description of a cloth that can't be shown.
            clothDescription.text = "???";
        }
    }
    public void ChangeLanguaje()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        // Values outside 0 to 3 leave txtArchive as set in the Inspector.
        switch (currentLanguage)
        {
            case 0:
                txtArchive = allClothesDescriptions[0];
                break;
            case 1:
                txtArchive = allClothesDescriptions[1];
                break;

            case 2:
                txtArchive = allClothesDescriptions[2];
                break;

            case 3:
                txtArchive = allClothesDescriptions[3];
                break;

        }
    }
}
