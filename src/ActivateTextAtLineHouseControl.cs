/*
 * Holds one block of dialogue and pushes it into the shared text box manager. Start first picks
 * the text asset for the saved language, so `actualText` is set before any push. A block marked as
 * the first dialogue pushes itself after one second. The manager starts later blocks itself by
 * calling SendReloadTextBoxManager on its array of blocks.
 */
using UnityEngine;

public class ActivateTextAtLineHouseControl : MonoBehaviour
{
    public TextAsset[] arrayOfArchives;
    private TextAsset actualText;
    public int startLine;
    public int endLine;
    public TextBoxManagerHouseControl textBoxManagerTmp;

    public bool destroyAfterActivate;

    public int currentLanguaje;

    public bool firstDialogue;
    public int portraitToSend;
    public int receptoToSelect;
    /// <summary>
    /// When set, ending this block ends the conversation with a scene load instead of moving on to
    /// another block.
    /// </summary>
    public bool finalActivateText;
    public bool haveResponse;
    public int startAnswerText;
    public int haveWinResponse;

    /// <summary>
    /// These are block indexes in the manager's array; the number of the chosen answer picks one of
    /// them as the next dialogue.
    /// </summary>
    public int[] positionsToSend;
    public int positionOfWinResponse;

    [Header("Girls Variables")]
    public int portraitPoseToSend;

    public int portraitGirlToSend;
    public int portraitEmotionToSend;

    // Use this for initialization
    private void Start()
    {
        ChangeLanguaje();
        if (firstDialogue)
        {
            Invoke("SendReloadTextBoxManager", 1f);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SendReloadTextBoxManager()
    {
        // ReloadScript has to run before EnabledTextBox, which reads `dialogueLines[currentLine]`
        // and the portrait values that ReloadScript sets. The line range is set before the box
        // opens for the same reason.
        textBoxManagerTmp.ReloadScript(actualText, portraitEmotionToSend, portraitGirlToSend, portraitPoseToSend);
        textBoxManagerTmp.currentLine = startLine;
        textBoxManagerTmp.endAtLine = endLine;
        textBoxManagerTmp.EnabledTextBox();
        textBoxManagerTmp.SetPositions(positionsToSend);
        textBoxManagerTmp.haveResponse = haveResponse;
        textBoxManagerTmp.winImageText = haveWinResponse;
        textBoxManagerTmp.positionOfWinResponse = positionOfWinResponse;

        if (haveResponse)
        {
            // Reads the three answer lines starting at `startAnswerText` from the lines that were
            // just loaded.
            textBoxManagerTmp.SetAnswerText(startAnswerText);
        }

        if (destroyAfterActivate)
        {
            Destroy(gameObject);
        }
    }

    public void ChangeLanguaje()
    {
        // Any value other than 0, 1 or 2 matches no case and leaves `actualText` unchanged, so the
        // previous text is kept.
        currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");

        switch (currentLanguaje)
        {
            case 0:
                actualText = arrayOfArchives[0];
                break;

            case 1:
                actualText = arrayOfArchives[1];
                break;
            case 2:
                actualText = arrayOfArchives[2];
                break;
        }
    }
}
