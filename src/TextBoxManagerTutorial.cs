using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorials' dialogue, the twin of the conversation and house managers: types a block's lines,
/// goes on at a tap, and at the block's end does what the block asks: shows its answers or an
/// object, frees a sphere to move, launches the mini-game, or ends the tutorial.
/// </summary>
public class TextBoxManagerTutorial : MonoBehaviour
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
    public int portraitEmotionToSend;
    public int portraitPoseToSend;
    public bool isInvisibleGirl;
    public ConversationPortraitContainer allGirlsPortraits;

    public ActivateTextAtLineTutorial[] arrayOfActivateTexts;
    public int currentActivateText;
    public float timeForNextDialogue;

    [Header("Answer Variables")]
    public bool haveResponse;
    public OptionsAnswerTutorial answersContainer;
    public string[] answersTexts = new string[3];
    public Text recapitulationText;
    public GameObject controlRecapButton;

    [Header("Tutorial Variables")]
    public GameManagerTutorial gmTutorial;
    public bool canChangeSphereMovement;
    public SphereTutorialControl sphereToChange;
    public bool canAppearObject;
    public GameObject objectToAppear;
    public bool canAppearMiniGame;
    public bool isLastConversation;
    // The flag this tutorial records as passed, and the scene it goes to, at its last conversation.
    public string tutorialPassedPref;
    public LoadingControl loadNextScene;

    void Start()
    {
        if (txtArchive != null)
        {
            dialogueLines = txtArchive.text.Split('\n');
        }
        textBox.SetActive(isActiveTextBox);
    }

    void Update()
    {
        if (!isActiveTextBox || !Input.GetButtonDown("Fire1"))
        {
            return;
        }

        // A tap while typing finishes the line; the next one goes on.
        if (isTyping)
        {
            cancelTyping = true;
        }
        else if (++currentLine <= endAtLine)
        {
            StartCoroutine(TextScroll(dialogueLines[currentLine]));
        }
        else
        {
            DisabledTextBox();
            FinishBlock();
        }
    }

    void FinishBlock()
    {
        if (canAppearObject)
        {
            objectToAppear.SetActive(true);
        }

        if (haveResponse)
        {
            // The block's last line stays as a recap over the answers.
            answersContainer.gameObject.SetActive(true);
            answersContainer.SetAllOptionsTexts(answersTexts);
            recapitulationText.text = dialogueLines[endAtLine];
            controlRecapButton.SetActive(true);
        }
        else if (canChangeSphereMovement)
        {
            gmTutorial.canMoveSpheres = true;
        }
        else if (canAppearMiniGame)
        {
            gmTutorial.LaunchMiniGame();
        }
        else if (isLastConversation)
        {
            PlayerPrefs.SetInt(tutorialPassedPref, 1);
            loadNextScene.ActivateLoadingCanvas();
        }
        else
        {
            Invoke("EnableNextDialogueText", timeForNextDialogue);
        }
    }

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
        textBox.GetComponent<DialogueBoxContainerControl>().SelectEmisor(currentGirl);

        // An invisible girl speaks without a portrait.
        allGirlsPortraits.gameObject.SetActive(!isInvisibleGirl);
        allGirlsPortraits.ChangePortrait(currentGirl, portraitPoseToSend, portraitEmotionToSend);

        StartCoroutine(TextScroll(dialogueLines[currentLine]));
    }

    public void DisabledTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;
    }

    public void ReloadScript(TextAsset actualText, int portraitEmotionToAppear, int portraitGirlToAppear, int portraitPose)
    {
        if (actualText != null)
        {
            dialogueLines = actualText.text.Split('\n');
            portraitPoseToSend = portraitPose;
            portraitEmotionToSend = portraitEmotionToAppear;
            currentGirl = portraitGirlToAppear;
        }
    }

    void EnableNextDialogueText()
    {
        currentActivateText++;
        arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
    }

    public void EnableNextDialogueTextAfterAnswer()
    {
        EnableNextDialogueText();
    }

    // The freed sphere has moved: the moves close again and the dialogue goes on.
    public void SphereMoved()
    {
        gmTutorial.canMoveSpheres = false;
        Invoke("EnableNextDialogueText", timeForNextDialogue);
    }

    public void SetAnswerText(int initialLineText)
    {
        for (int i = 0; i < 3; i++)
        {
            answersTexts[i] = dialogueLines[i + initialLineText];
        }
    }
}
