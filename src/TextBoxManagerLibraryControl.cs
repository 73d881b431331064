/*
 * Drives the library conversation's text box: splits a TextAsset into lines, types each one out
 * and advances on each Fire1 press. Past a segment's last line it opens the answer options, moves
 * on after a delay, or counts a correct answer and jumps to the follow-up segment. Segments are
 * ActivateTextAtLineLibraryControl entries in arrayOfActivateTexts. Each one pushes its lines,
 * range and answer settings in through ReloadScript and the public fields, then calls
 * EnabledTextBox. The final segment loads the gallery or the map, depending on the correct-answer
 * count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextBoxManagerLibraryControl : MonoBehaviour
{
    [Header ("Dialogue Lines Variables")]
    public TextAsset txtArchive;
    public string[] dialogueLines;
    public Text dialogueText;
    public int currentLine;
    public int endAtLine;
    [Header ("Player Name Variables")]
    public bool isAPlayerName;
    public string realLineWithPlayerName;
    public string playerNameString;
    [Header ("Text Box Variables")]
    public GameObject textBox;
    public bool isActiveTextBox;
    [Header ("Recapitulation Text Box Variables")]
    public Text recapitulationText;
    public GameObject controlRecapButton;
    [Header ("Typing Variables")]
    bool isTyping;
    bool cancelTyping;
    public float typeSpeed;
    [Header ("Girl Variables")]
    public int currentGirl;
    public int portraitAnimationToSend;
    public int portraitEmotionToSend;
    public int portraitPoseToSend;
    public ConversationPortraitContainer allGirlsPortraits;
    [Header ("Text Lines Activators Variables")]
    public ActivateTextAtLineLibraryControl[] arrayOfActivateTexts;
    /// <summary>
    /// Start at -1 so the first EnabledTextBox always sets a portrait and plays a clip.
    /// </summary>
    int previousEmotionTmp = -1;
    int previousReceptorTmp = -1;
    public int currentActivateText;
    public int timeForNextDialogue;
    /// <summary>
    /// An index into arrayOfActivateTexts, taken from positionsToSend by the option chosen.
    /// </summary>
    public int nextDialogue;
    public int[] positionsToSend;
    [Header ("Answer Variables")]
    public bool haveResponse;
    public OptionAnswersLibraryControl answersContainer;
    public string[] answersTexts;
    [Header ("Load Scenes Variables")]
    public LoadingControl loadLevel;
    public LoadingControl loadMap;
    public int currentMomentConversation;

    [Header ("Win Image Variables")]
    public int winImageText;
    public int positionOfWinResponse;
    public int nextTextIsWin;
    public LoadingControl loadGallery;
    public AsksSelectorControl conversationHouseSelector;
    public GameObject buyActionContainer;
    [Header ("Answer Variables")]
    public int previousWasCorrectAnswer;
    public int positionAfterCorrectAnser;
    [Header ("Other Variables")]
    public GameManagerLibraryControl gmLibrary;
    public int positionOfAnswer;
    [Header ("Sound Variables")]
    public ConversationSoundsControl conversationSounds;

    // Start is called before the first frame update
    void Start()
    {
        // Lines are split on '\n' only, so a file saved with CRLF keeps a trailing '\r' on each
        // line.
        if(txtArchive != null)
            dialogueLines = (txtArchive.text.Split('\n'));

        // 0 means read to the end: 11 lines give endAtLine 10.
        if(endAtLine == 0)
            endAtLine = dialogueLines.Length - 1;

        if(isActiveTextBox)
        {
            EnabledTextBox();
           
        }
        else if(!isActiveTextBox)
        {
            textBox.SetActive(false);
            isActiveTextBox = false;
        }

        currentMomentConversation = PlayerPrefs.GetInt("ConversationMoment");
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while the box is hidden, which includes the time the answer options are
        // shown.
        if(!isActiveTextBox)
            return;
        
        if(Input.GetButtonDown("Fire1"))
        {
            // A press during typing only skips to the full line; a press after typing advances to
            // the next line.
            if(!isTyping) 
            {
                currentLine += 1;
                // Past the segment's end. With 1 the manager records a correct answer and jumps to
                // the follow-up; with 0 it opens the options or schedules the next segment; any
                // other value does nothing.
                if(currentLine > endAtLine)
                {
                    if(previousWasCorrectAnswer == 1)
                    {
                        Invoke("EnableNextDialogueTextAfterAnswer",0f);
                        gmLibrary.CorrectAnswer();
                    }
                    if(previousWasCorrectAnswer == 0)
                    {
                        if(haveResponse)
                        {
                            answersContainer.gameObject.SetActive(true);
                            answersContainer.SetAllOptionsTexts(answersTexts);            
                            answersContainer.ShuffleResponses();
                            // The win flag goes by button index after the shuffle, so it follows
                            // that button wherever it moved.
                            if(winImageText == 1)
                            {             
                                answersContainer.positionOfWinResponse = positionOfWinResponse;
                                answersContainer.SetWinAnser();
                            }
                            DisabledTextBox();
                            // positionOfAnswer is set by the segment to its endLine, so the recap
                            // repeats the question line.
                            recapitulationText.text = dialogueLines[positionOfAnswer];
                            controlRecapButton.gameObject.SetActive(true);
                        }
                        else
                        {
                            // timeForNextDialogue is an int, so this delay is in whole seconds.
                            Invoke("EnableNextDialogueText",timeForNextDialogue);
                            DisabledTextBox();
                        }
                    }
                }
                else
                {
                    StartCoroutine(TextScroll(dialogueLines[currentLine]));
                }
                

            }
            else if(isTyping && !cancelTyping)
            {
                cancelTyping = true;
            }

        }
        
    }

    /// <summary>
    /// Types one letter every typeSpeed seconds, stopping one short of the end, then writes the
    /// whole line. A skip and a normal finish both end on the full line. Example: "Hi\r" types 'H'
    /// and 'i', then shows all three characters.
    /// </summary>
    private IEnumerator TextScroll(string lineOfDialogue)
    {
        int currentLetter = 0;
        dialogueText.text = string.Empty;
        isTyping = true;
        cancelTyping = false;
        while (isTyping && !cancelTyping && (currentLetter < lineOfDialogue.Length - 1))
        {
            dialogueText.text += lineOfDialogue[currentLetter];
            currentLetter += 1;
            yield return new WaitForSeconds(typeSpeed);
            
        }
        dialogueText.text = lineOfDialogue;
        isTyping = false;
        cancelTyping = false;
        
    }

    public void EnabledTextBox()
    {
        
        textBox.SetActive(true);        
        isActiveTextBox = true;
        //This controls text appeareance depending the person talking
        textBox.GetComponent<DialogueBoxContainerControl>().SelectEmisor(currentGirl);    
        // The portrait and clip change only for a new speaker or, with the same speaker, a new
        // emotion; a pose change alone triggers nothing.
        if(currentGirl != previousReceptorTmp)
        {
            allGirlsPortraits.ChangePortrait(currentGirl, portraitPoseToSend , portraitEmotionToSend);  
            previousReceptorTmp = currentGirl;  
            previousEmotionTmp = portraitEmotionToSend; 
            conversationSounds.PlayClip(portraitEmotionToSend,currentGirl); 
        }    
        else if(portraitEmotionToSend != previousEmotionTmp)
        {
            allGirlsPortraits.ChangePortrait(currentGirl, portraitPoseToSend , portraitEmotionToSend);    
            previousEmotionTmp = portraitEmotionToSend; 
            conversationSounds.PlayClip(portraitEmotionToSend,currentGirl); 
        }
        // Reads dialogueLines[currentLine], so the lines and currentLine must be set before this
        // call.
        StartCoroutine(TextScroll(dialogueLines[currentLine]));
    }
    public void DisabledTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;        
    }

    public void ReloadScript(TextAsset actualText, int portraitEmotionToAppear, int portraitGirlToAppear, int portraitPose)
    {
        // A null asset leaves the lines and portrait settings unchanged.
        if(actualText != null)
        {
            dialogueLines = new string[1];
            dialogueLines = (actualText.text.Split('\n'));
            portraitPoseToSend = portraitPose;
            portraitEmotionToSend = portraitEmotionToAppear;
            currentGirl = portraitGirlToAppear;
        }
    }
    
    public void EnableNextDialogueText()
    {
        // A non-final segment hands over to segment nextDialogue. At the final one, exactly five
        // correct answers save the won photo and load the gallery; any other count loads the map.
        if(!arrayOfActivateTexts[currentActivateText].finalActivateText)
        {
            currentActivateText = nextDialogue;
            arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
        }
        else if(arrayOfActivateTexts[currentActivateText].finalActivateText)
        {

            if(gmLibrary.currentAnswer == 5)
            {
                conversationHouseSelector.SaveImageWin();
                loadGallery.ActivateLoadingCanvas();
            }
            else
            {
                loadMap.ActivateLoadingCanvas();
            }
            
        }
    }

    public void EnableNextDialogueTextAfterAnswer()
    {
        // After a correct answer the target is positionAfterCorrectAnser; otherwise it is the
        // option-chosen nextDialogue.
        if(previousWasCorrectAnswer == 0)
        {
            currentActivateText = nextDialogue;            
        }
        else
        {
            currentActivateText = positionAfterCorrectAnser;
        }
        arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
    }

    public void SetAnswerText(int initialLineText)
    {
        for(int i =0; i<3; i++)
            answersTexts[i] =dialogueLines[i + initialLineText];
    }

    public void SetNextDialogue(int nextDialogueSend)
    {
        // nextDialogueSend is a button's option number, so positionsToSend needs an entry for each
        // option number used.
        nextDialogue = positionsToSend[nextDialogueSend];
    }

    public void SetPositions(int[] positions)
    {
        // Arrays are references, so this stores the segment's own array.
        positionsToSend = positions;
    }

    public void AppearBuyActionContainer()
    {
        buyActionContainer.SetActive(true);
    }
    public void CancelActionBuy()
    {
        // Makes the current segment final, so the next EnableNextDialogueText loads the gallery or
        // map instead of moving on.
        arrayOfActivateTexts[currentActivateText].finalActivateText = true;
        
    }

    public void ReloadAnswer()
    {
        // Reopens the options and the recap button without reshuffling them or changing their
        // texts.
        answersContainer.gameObject.SetActive(true);     
        controlRecapButton.gameObject.SetActive(true);
    }

    public void SetNormalAnswers()
    {
        answersContainer.SetNormalAnswers();
    }

    public void WrongAnswer()
    {
        gmLibrary.WrongAnswer();
    }
}
