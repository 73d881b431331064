/*
 * One answer button: shows its option text and, when clicked, either hands its option number to
 * the container, which advances the dialogue, or, when flagged as the win answer, opens the buy
 * container.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerLibraryControl : MonoBehaviour
{
    public Text optionTxt;
    public OptionAnswersLibraryControl answerContainer;
    public int optionNumber;
    public bool isWinAnser;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetOptionText(string text)
    {
        optionTxt.text = text;
    }

    public void OptionSelected()
    {
        if(!isWinAnser)
        {
            // Must be set before DisappearOptions, which reads optionSelected to choose the next
            // segment.
            answerContainer.optionSelected = optionNumber;
            answerContainer.DisappearOptions();
        }
        if(isWinAnser)
        {
            answerContainer.SendBuyContainerAppear();
        }
    }

    public void SetWinAnswer()
    {
        isWinAnser = true;
    }
    public void SetNormalAnswer()
    {
        isWinAnser = false;
    }
}
