/*
 * Runs a conversation as a chain of blocks. Each block loads its lines, line range, portrait and
 * answer data here, then enables the box. Each Fire1 press either finishes the line being typed or
 * moves to the next one. Past `endAtLine` it either shows the three answers, or waits
 * `timeForNextDialogue` seconds and starts the next block. When a block flagged final ends, it
 * loads the map, or saves the won photo and loads the gallery. Update and the TextScroll coroutine
 * share `isTyping` and `cancelTyping`.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextBoxManagerHouseControl : MonoBehaviour
{
    public TextAsset txtArchive;
    public string[] dialogueLines;

    public GameObject textBox;
    public Text dialogueText;

    public int currentLine;
    public int endAtLine;

    public bool isActiveTextBox;

    private bool isTyping = false;
    private bool cancelTyping = false;

    public float typeSpeed;

    [Header("Girl Variables")]
    public int currentGirl;

    public int portraitAnimationToSend;
    public int portraitEmotionToSend;
    public int portraitPoseToSend;
    /// <summary>
    /// -1 differs from any index of 0 or above, so the first EnabledTextBox call always changes the
    /// portrait and plays a sound.
    /// </summary>
    private int previousEmotionTmp = -1;
    private int previousReceptorTmp = -1;
    public ConversationPortraitContainer allGirlsPortraits;

    public ActivateTextAtLineHouseControl[] arrayOfActivateTexts;
    public int currentActivateText;
    public int timeForNextDialogue;

    public bool haveResponse;
    public OptionAnswersHouseControl answersContainer;
    public string[] answersTexts;

    public LoadingControl loadLevel;
    public LoadingControl loadMap;

    public int currentMomentConversation;

    /// <summary>
    /// Block index into `arrayOfActivateTexts`. A block without answers reuses whatever value was
    /// set last.
    /// </summary>
    public int nextDialogue;
    public int[] positionsToSend;

    public Text recapitulationText;
    public GameObject controlRecapButton;
    public int winImageText;
    public int positionOfWinResponse;
    /// <summary>
    /// OptionAnswersHouseControl.SetWinText sets this to 1, which sends the final block to the
    /// gallery instead of the map.
    /// </summary>
    public int nextTextIsWin;
    public LoadingControl loadGallery;
    public ConversationPerHourSelector conversationHouseSelector;

    public GameObject buyActionContainer;

    public ConversationSoundsControl conversationSounds;

    // Use this for initialization
    private void Start()
    {
        if (txtArchive != null)
        {
            // Splitting only on '\n' leaves a '\r' at the end of each line when the file has CRLF
            // line endings.
            dialogueLines = (txtArchive.text.Split('\n'));
        }

        // 0 means run to the last line. For example, five lines give 4.
        if (endAtLine == 0)
        {
            endAtLine = dialogueLines.Length - 1;
        }

        if (isActiveTextBox)
        {
            EnabledTextBox();
        }
        else if (!isActiveTextBox)
        {
            textBox.SetActive(false);
            isActiveTextBox = false;
        }

        currentMomentConversation = PlayerPrefs.GetInt("ConversationMoment");
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isActiveTextBox)
        {
            return;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            if (!isTyping)
            {
                // A click after the line has finished typing moves to the next line.
                currentLine++;
                if (currentLine > endAtLine)
                {
                    if (haveResponse)
                    {
                        answersContainer.gameObject.SetActive(true);
                        answersContainer.SetAllOptionsTexts(answersTexts);
                        answersContainer.ShuffleResponses();
                        if (winImageText == 1)
                        {
                            // The index is passed before SetWinAnser, which reads it.
                            answersContainer.positionOfWinResponse = positionOfWinResponse;
                            answersContainer.SetWinAnser();
                        }
                        DisabledTextBox();
                        // The block's last line stays visible as a recap while the answers are
                        // shown.
                        recapitulationText.text = dialogueLines[endAtLine];
                        controlRecapButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Invoke takes seconds, so the integer delay is converted to a float.
                        Invoke("EnableNextDialogueText", timeForNextDialogue);
                        DisabledTextBox();
                    }
                }
                else
                {
                    StartCoroutine(TextScroll(dialogueLines[currentLine]));
                }
            }
            else if (isTyping && !cancelTyping)
            {
                // A click during typing asks the coroutine to stop; the full line then appears at
                // once.
                cancelTyping = true;
            }
        }
    }

    private IEnumerator TextScroll(string lineOfDialogue)
    {
        int currentLetter = 0;
        dialogueText.text = string.Empty;
        isTyping = true;
        cancelTyping = false;

        // The loop stops one character short of the end. For example, "Hi!" types 'H' and 'i',
        // then the assignment after the loop shows the whole line. A cancel takes effect after at
        // most one `typeSpeed` wait.
        while (isTyping && !cancelTyping && (currentLetter < lineOfDialogue.Length - 1))
        {
            dialogueText.text += lineOfDialogue[currentLetter];
            currentLetter += 1;
            yield return new WaitForSeconds(typeSpeed);
        }

        // Both normal and cancelled runs end with the full line displayed.
        dialogueText.text = lineOfDialogue;
        isTyping = false;
        cancelTyping = false;
    }

    public void EnabledTextBox()
    {
        textBox.SetActive(true);
        isActiveTextBox = true;
        textBox.GetComponent<DialogueBoxContainerControl>().SelectEmisor(currentGirl);

        // The portrait and sound change only when the girl or the emotion differs from the last
        // ones shown; a change of pose alone does not update the portrait.
        if (currentGirl != previousReceptorTmp)
        {
            allGirlsPortraits.ChangePortrait(currentGirl, portraitPoseToSend, portraitEmotionToSend);
            previousReceptorTmp = currentGirl;
            previousEmotionTmp = portraitEmotionToSend;
            conversationSounds.PlayClip(portraitEmotionToSend, currentGirl);
        }
        else if (portraitEmotionToSend != previousEmotionTmp)
        {
            allGirlsPortraits.ChangePortrait(currentGirl, portraitPoseToSend, portraitEmotionToSend);
            previousEmotionTmp = portraitEmotionToSend;
            conversationSounds.PlayClip(portraitEmotionToSend, currentGirl);
        }

        // `currentLine` must be an index inside `dialogueLines`.
        StartCoroutine(TextScroll(dialogueLines[currentLine]));
    }

    public void DisabledTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;
    }

    public void ReloadScript(TextAsset actualText, int portraitEmotionToAppear, int portraitGirlToAppear, int portraitPose)
    {
        // A null text keeps the previous lines and portrait values.
        if (actualText != null)
        {
            // This one-element array is replaced at once by the result of Split.
            dialogueLines = new string[1];
            dialogueLines = actualText.text.Split('\n');
            portraitPoseToSend = portraitPose;
            portraitEmotionToSend = portraitEmotionToAppear;
            currentGirl = portraitGirlToAppear;
        }
    }

    public void EnableNextDialogueText()
    {
        // A non-final block hands over to block `nextDialogue`. A final block loads the map, or
        // the gallery when `nextTextIsWin` is 1.
        if (!arrayOfActivateTexts[currentActivateText].finalActivateText)
        {
            currentActivateText = nextDialogue;
            arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
        }
        else if (arrayOfActivateTexts[currentActivateText].finalActivateText)
        {
            if (nextTextIsWin == 0)
            {
                loadMap.ActivateLoadingCanvas();
            }
            else if (nextTextIsWin == 1)
            {
                conversationHouseSelector.SaveImageWin();
                loadGallery.ActivateLoadingCanvas();
            }
        }
    }

    public void EnableNextDialogueTextAfterAnswer()
    {
        // There is no final check here, so an answer always leads to another block.
        currentActivateText = nextDialogue;
        arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
    }

    public void SetAnswerText(int initialLineText)
    {
        for (int i = 0; i < 3; i++)
        {
            answersTexts[i] = dialogueLines[i + initialLineText];
        }
    }

    public void SetNextDialogue(int nextDialogueSend)
    {
        // The option number of the chosen button picks a block index. For example, positions {4,
        // 7, 9} with option 1 give block 7.
        nextDialogue = positionsToSend[nextDialogueSend];
    }

    public void SetPositions(int[] positions)
    {
        positionsToSend = positions;
    }

    public void AppearBuyActionContainer()
    {
        buyActionContainer.SetActive(true);
    }

    public void CancelActionBuy()
    {
        // Marking the current block as final makes the next EnableNextDialogueText load a scene
        // instead of another block.
        arrayOfActivateTexts[currentActivateText].finalActivateText = true;
    }
}
