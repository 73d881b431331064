/*
 * One answer button. It shows its option text. When clicked, it either reports its option number
 * to the container, which hides the options and moves the dialogue on, or, if it was marked as the
 * win answer, asks the container to open the buy container.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerHouseControl : MonoBehaviour
{
    public Text optionTxt;
    public OptionAnswersHouseControl answerContainer;
    public int optionNumber;
    public bool isWinAnser;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetOptionText(string text)
    {
        optionTxt.text = text;
    }

    public void OptionSelected()
    {
        if (!isWinAnser)
        {
            answerContainer.optionSelected = optionNumber;
            answerContainer.DisappearOptions();
        }
        if (isWinAnser)
        {
            answerContainer.SendBuyContainerAppear();
        }
    }

    public void SetWinAnswer()
    {
        isWinAnser = true;
    }
}
