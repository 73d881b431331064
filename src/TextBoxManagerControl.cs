/*
 * Plays a dialogue scene line by line with a typewriter effect. Start splits the text asset into
 * lines and shows or hides the box. On each Fire1 press, Update either finishes the line being
 * typed or moves to the next one; past endAtLine it opens the answer options or schedules the next
 * dialogue. EnabledTextBox updates the speaker portrait, animation and sound only when they
 * change, and ReloadScript swaps in new lines. EnableNextDialogueText steps through
 * arrayOfActivateTexts until the final entry, which loads the level or the map depending on the
 * stored conversation moment.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class TextBoxManagerControl : MonoBehaviour {

	public TextAsset txtArchive;
	public string [] dialogueLines;
	public GameObject textBox;
	public Text dialogueText;
	public int currentLine;
	public int endAtLine;
	
	public bool isActiveTextBox;
	private bool isTyping;
	private bool cancelTyping;

	public float typeSpeed;
	private int previousAnimationTmp = -1;
	private int previousReceptorTmp = -1;

	//Portrait Script variables
	public int currentGirl;
	public SelectGirlConversationControl selectorGirl;
	public int animationToSend;

	//Array of Activation Script variables
	public ActivateTextAtLine [] arrayOfActivateTexts;
	public int currentActivateText;
	public int timeForNextDialogue;

	//Answers control variables
	public bool haveResponse;
	public OptionAnswersControl answersContainer;
	public string [] answersTexts;

	//LoadingControl
	public LoadingControl loadLevel;
	public LoadingControl loadMap;

	//Momento de la conversación
	public int currentMomentConversation;

	//Recapitulation Button
	public UnityEngine.UI.Text recapitulationText;
	public GameObject controlRecapButton;

    //ConversationSound
    public ConversationSoundsControl conversationSounds;
    public ConstantMusicControl cons;

	// Use this for initialization
	void Start () {

        cons = GameObject.Find("BGMusic").GetComponent<ConstantMusicControl>();

        if (txtArchive != null)
		{
			dialogueLines = (txtArchive.text.Split('\n'));
		}

		// 0 means no end line was set, so the dialogue runs to its last line.
		if(endAtLine == 0)
		{
			endAtLine = dialogueLines.Length - 1;
		}

		if(isActiveTextBox)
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
	void Update () {
		if(!isActiveTextBox)
		{
			return ;
		}

		if (Input.GetButtonDown("Fire1"))
		{
			// A press while typing only finishes the current line; a press after typing advances.
			if(!isTyping)
			{
				currentLine += 1;
				if(currentLine > endAtLine)
				{
					if(haveResponse)
					{
						answersContainer.gameObject.SetActive(true);
						answersContainer.SetAllOptionsTexts(answersTexts);
						DisabledTextBox();
						// The last line stays on hand as a recap while the answers are shown.
						recapitulationText.text = dialogueLines[endAtLine];
						controlRecapButton.gameObject.SetActive(true);
					}
					else
					{
						// Invoke takes seconds, so timeForNextDialogue is the pause before the
						// next dialogue starts.
						Invoke("EnableNextDialogueText", timeForNextDialogue);
						DisabledTextBox();
					}
				}
				else
				{
					StartCoroutine(TextScroll(dialogueLines[currentLine] ));
				}				
			}
			else if(isTyping && !cancelTyping)
			{
				cancelTyping = true;
			}
		}
	}

	//Para el efecto de máquina de escribir
	private IEnumerator TextScroll(string lineOfDialogue)
	{
		int currentLetter = 0;

		dialogueText.text = string.Empty;
		isTyping = true;
		cancelTyping = false;

		// The loop stops one character before the end; the assignment after it writes the full
		// line, which also completes the line at once when cancelTyping is set.
		while (isTyping && !cancelTyping && (currentLetter < (lineOfDialogue.Length-1) ))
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

		// Portrait, animation and sound change only when the speaker or animation differs from the
		// previous one, so lines by the same speaker don't replay them; the sound index is
		// animationToSend - 1.
		if(currentGirl != previousReceptorTmp)
		{
			selectorGirl.ChangeGirl(currentGirl, animationToSend);
			previousReceptorTmp = currentGirl;
			previousAnimationTmp = animationToSend;
            conversationSounds.PlayClip(animationToSend - 1, currentGirl);
        }
		else if (animationToSend != previousAnimationTmp)
		{
			selectorGirl.ChangeCurrentGirlAnimation(animationToSend);
			previousAnimationTmp = animationToSend;
            conversationSounds.PlayClip(animationToSend - 1, currentGirl);
        }  

		StartCoroutine(TextScroll(dialogueLines[currentLine] ));
	}

	public void DisabledTextBox()
	{
		textBox.SetActive(false);
		isActiveTextBox = false;
	}

	public void ReloadScript(TextAsset actualText, int portraitToAppear, int receptorToAppear)
	{
		if(actualText != null)
		{
			dialogueLines = new string[1];
			// Only the lines and speaker change; currentLine and endAtLine keep their values.
			dialogueLines = (actualText.text.Split('\n'));
			animationToSend = portraitToAppear;
			currentGirl = receptorToAppear;
		}
	}

	public void EnableNextDialogueText()
	{
		// Each ActivateTextAtLine entry loads the next text, and the entry marked final ends the
		// scene instead.
		if (!arrayOfActivateTexts[currentActivateText].finalActivateText)
		{
			currentActivateText += 1;
			arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
		}	
		else if (arrayOfActivateTexts[currentActivateText].finalActivateText)
		{
			
			// Moment 0 loads the level and destroys the BGMusic object; any other moment loads the
			// map.
			if(currentMomentConversation == 0)
			{
				loadLevel.ActivateLoadingCanvas();
				Destroy (cons.gameObject);
			}
			else
			{
				loadMap.ActivateLoadingCanvas();
			}
		}		
	}

	public void EnableNextDialogueTextAfterAnswer()
	{
		// Unlike EnableNextDialogueText, this advances without checking for the final entry.
		currentActivateText += 1;
		arrayOfActivateTexts[currentActivateText].SendReloadTextBoxManager();
	}

	public void SetAnswerText(int initialLineText)
	{
		for (int i = 0; i < 3; i++)
		{
			answersTexts[i] = dialogueLines[i + initialLineText];
		}
	}	
}
