using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the first line of a language-specific message file and the full list of lines from a
/// matching availability file.
/// </summary>
public class MessageContainerControl : MonoBehaviour
{
    //we create a text asset so we'll be able to drag or txt our of txtArchive
    public TextAsset txtArchive;
    //we create a string array, so we'll be able to hold all the lines of txtArchive
    public string[] messageLines;
    //This will be hold the current text on the testArchiveObj text asset, so we'll be able to show it on screen
    public Text messageText;

    //we create a text asset so we'll be able to drag or txt our of txtArchive
    public TextAsset txtDisponibilityArchive;
    //we create a string array, so we'll be able to hold all the lines of txtArchive
    public string[] disponibilityLines;

    public Text disponibilityText;

    //this arrays will have one clip of each language, as well as siselect english, it will read the first archive, as spanish, it will read the '
    //second archive
    public TextAsset[] arrayTxtArchive;
    public TextAsset[] arrayTxtDisponibilityArchive;


    public int currentLanguaje;

    // Start is called before the first frame update
    void Start()
    {
        // The language is resolved before the assets are read, so the split below uses the asset
        // picked for the saved language rather than the one assigned in the inspector.
        ChangeLanguaje();

        //we initialize the string array as many lines of testArchiveObj text asset there are
        if (txtArchive != null)
        {
            //we split the objetive text in lines, with Split(char), and assign tem int test archive lines array
            messageLines = (txtArchive.text.Split('\n'));

        }

        if (txtDisponibilityArchive != null)
        {
            disponibilityLines = (txtDisponibilityArchive.text.Split('\n'));
        }

        // Only the first line of the message file is shown; the file is split on '\n' alone, so a
        // file saved with CRLF endings leaves a trailing '\r' on each line.
        messageText.text = messageLines[0];

        // Each line is appended after a newline onto whatever text the component already holds, so
        // the result starts with a blank line and running this twice would duplicate the list.
        for (int i = 0; i < disponibilityLines.Length; i++)
        {
            disponibilityText.text = disponibilityText.text + '\n' + disponibilityLines[i];
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reads the saved language index from "CurrentLanguage"; a missing key reads as 0. Any index
    /// other than 0, 1 or 2 leaves the previously assigned text assets in place.
    /// </summary>
    public void ChangeLanguaje()
    {
        currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");

        switch (currentLanguaje)
        {
            case 0:
                txtArchive = arrayTxtArchive[0];
                txtDisponibilityArchive = arrayTxtDisponibilityArchive[0];
                break;
            case 1:
                txtArchive = arrayTxtArchive[1];
                txtDisponibilityArchive = arrayTxtDisponibilityArchive[1];
                break;
            case 2:
                txtArchive = arrayTxtArchive[2];
                txtDisponibilityArchive = arrayTxtDisponibilityArchive[2];
                break;
        }
    }
}
