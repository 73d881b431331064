/*
 * Holds the settings for one dialogue segment and pushes them into a TextBoxManagerLibraryControl
 * when asked. On Start it picks the TextAsset for the language stored under "CurrentLanguage". The
 * segment flagged firstDialogue then sends itself; the others are called by the manager through
 * its arrayOfActivateTexts. SendReloadTextBoxManager has three paths. A normal segment copies all
 * its settings. A correct transition answer copies most of them. Any other transition reloads the
 * text and reports a wrong answer.
 */
using UnityEngine;

public class ActivateTextAtLineLibraryControl : MonoBehaviour
{
    [Header ("Dialogue Lines Variables")]
    public TextAsset[] arrayOfArchives;
    /// <summary>
    /// Stays null until ChangeLanguaje matches language 0, 1 or 2; ReloadScript ignores a null
    /// asset, so the manager would keep its previous lines.
    /// </summary>
    TextAsset actualText;
    public int startLine;
    public int endLine;
    public bool firstDialogue;
    public bool finalActivateText;
    [Header ("Text Box Manager Variables")]
    public TextBoxManagerLibraryControl textBoxManagerTmp;
    public bool destroyAfterActivate;
    [Header ("Language Variables")]
    public int currentLanguaje;
    [Header ("Girls Variables")]
    public int portraitPoseToSend;
    public int portraitGirlToSend;
    public int portraitEmotionToSend;
    [Header ("Answers Variables")]
    public bool haveResponse;
    public int startAnswerText;
    public int haveWinResponse;
    /// <summary>
    /// Indexed by the clicked option's number in SetNextDialogue to pick the next segment index in
    /// the manager's arrayOfActivateTexts.
    /// </summary>
    public int[] positionsToSend;
    public int positionOfWinResponse;
    public bool isTransitionAnswer;
    public bool isCorrectAnswer;
    public int previousWasCorrectAnswer;
    public int positionAfterCorrectAnswerToLoad;

    public int setNormalAnswer;
    void Start()
    {
        // The language must be chosen before the delayed send below, because
        // SendReloadTextBoxManager passes actualText.
        ChangeLanguaje();
        // Only the first segment starts itself, one second after Start; every other segment waits
        // for the manager to call it.
        if(firstDialogue)
            Invoke("SendReloadTextBoxManager",1);
    }

    void Update()
    {
        
    }
    public void SendReloadTextBoxManager()
    {
        if(!isTransitionAnswer)
        {
            // ReloadScript and currentLine must be set before EnabledTextBox, which reads
            // dialogueLines[currentLine] and the portrait fields it stores.
            textBoxManagerTmp.ReloadScript(actualText,portraitEmotionToSend,portraitGirlToSend,portraitPoseToSend);
            textBoxManagerTmp.currentLine = startLine;
            textBoxManagerTmp.endAtLine = endLine; 
            textBoxManagerTmp.EnabledTextBox();
            textBoxManagerTmp.SetPositions(positionsToSend);
            textBoxManagerTmp.haveResponse = haveResponse;
            textBoxManagerTmp.winImageText = haveWinResponse;
            textBoxManagerTmp.positionOfWinResponse = positionOfWinResponse;
            // SetAnswerText reads three lines from startAnswerText in the newly loaded file, so
            // startAnswerText + 2 must be a valid line index.
            if(haveResponse)
                textBoxManagerTmp.SetAnswerText(startAnswerText);
            // Unity defers Destroy until the end of the frame, so the assignments below still
            // reach the manager.
            if(destroyAfterActivate)
                Destroy(gameObject);
            // Only the value 5 clears the win flag on the answer buttons; any other value leaves
            // it as it was.
            if(setNormalAnswer == 5)
                textBoxManagerTmp.SetNormalAnswers();
            textBoxManagerTmp.positionAfterCorrectAnser = positionAfterCorrectAnswerToLoad;
            textBoxManagerTmp.previousWasCorrectAnswer = previousWasCorrectAnswer;
            // The manager shows dialogueLines[positionOfAnswer] as the recap when the options
            // open, so the recap is this segment's last line.
            textBoxManagerTmp.positionOfAnswer = endLine;
        }
        else if(isCorrectAnswer)
        {
            
            // Correct transition answer: the same as above, without destroy, normal-answer reset
            // or positionOfAnswer, so the previous recap line is kept.
            textBoxManagerTmp.ReloadScript(actualText,portraitEmotionToSend,portraitGirlToSend,portraitPoseToSend);
            textBoxManagerTmp.currentLine = startLine;
            textBoxManagerTmp.endAtLine = endLine; 
            textBoxManagerTmp.EnabledTextBox();
            textBoxManagerTmp.SetPositions(positionsToSend);
            textBoxManagerTmp.haveResponse = haveResponse;
            textBoxManagerTmp.winImageText = haveWinResponse;
            textBoxManagerTmp.positionOfWinResponse = positionOfWinResponse;
            if(haveResponse)
                textBoxManagerTmp.SetAnswerText(startAnswerText);
            textBoxManagerTmp.positionAfterCorrectAnser = positionAfterCorrectAnswerToLoad;
            textBoxManagerTmp.previousWasCorrectAnswer = previousWasCorrectAnswer;
        }
        else
        {
            // Wrong transition answer: shows the segment's lines and costs a life. The answer and
            // position settings stay as the last segment left them.
            textBoxManagerTmp.ReloadScript(actualText,portraitEmotionToSend,portraitGirlToSend,portraitPoseToSend);
            textBoxManagerTmp.currentLine = startLine;
            textBoxManagerTmp.endAtLine = endLine; 
            textBoxManagerTmp.EnabledTextBox();
            textBoxManagerTmp.WrongAnswer();
        }
    }
     public void ChangeLanguaje()
    {
        // A missing key reads as 0, so a fresh install uses arrayOfArchives[0]. Values outside 0–2
        // leave actualText unchanged.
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
