/*
 * Holds the three answer buttons. The text box manager fills their texts, shuffles their slots and
 * may mark one as the win answer. A chosen answer comes back through DisappearOptions, which turns
 * the option number into the next dialogue, starts it, and hides the options and the recap.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionAnswersHouseControl : MonoBehaviour
{
    public AnswerHouseControl[] allAnswers;
    public TextBoxManagerHouseControl textBoxManager;
    public int optionSelected;
    public GameObject recapButtonControl;
    public GameObject recapTextBox;
    public int positionOfWinResponse;

    public List<Vector3> allPosiblePositions;
    public List<Vector3> allPosiblePositionsTmp;

    // Start is called before the first frame update
    private void Start()
    {
        // Found at Start, replacing any reference set in the inspector.
        textBoxManager = FindObjectOfType(typeof(TextBoxManagerHouseControl)) as TextBoxManagerHouseControl;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetAllOptionsTexts(string[] answersTexts)
    {
        // Exactly three buttons and three texts are assumed.
        allAnswers[0].SetOptionText(answersTexts[0]);
        allAnswers[1].SetOptionText(answersTexts[1]);
        allAnswers[2].SetOptionText(answersTexts[2]);
    }

    public void SetWinAnser()
    {
        // Here this is a button index set by the manager just before the call; shuffling moves the
        // buttons but does not change their indexes.
        allAnswers[positionOfWinResponse].SetWinAnswer();
    }

    public void DisappearOptions()
    {
        // SetNextDialogue must come first, because EnableNextDialogueTextAfterAnswer loads the
        // block at the `nextDialogue` it sets.
        textBoxManager.SetNextDialogue(optionSelected);
        textBoxManager.EnableNextDialogueTextAfterAnswer();
        gameObject.SetActive(false);
        recapTextBox.SetActive(false);
        recapButtonControl.SetActive(false);
    }

    public void SetWinText()
    {
        textBoxManager.nextTextIsWin = 1;
    }

    public void SendBuyContainerAppear()
    {
        textBoxManager.AppearBuyActionContainer();
    }

    public void ShuffleResponses()
    {
        // The temporary list is refilled on every shuffle, so it is emptied first or the
        // positions left over from the last shuffle would pile up.
        allPosiblePositionsTmp.Clear();
        for (int i = 0; i < allPosiblePositions.Count; i++)
        {
            allPosiblePositionsTmp.Add(allPosiblePositions[i]);
        }

        // Drawing without replacement gives each button a different slot. For example, with slots
        // A, B, C a draw of 1 places the first button at B and leaves A and C. At least three
        // slots are needed.
        for (int i = 0; i < 3; i++)
        {
            int randomTmp = Random.Range(0, allPosiblePositionsTmp.Count);
            allAnswers[i].gameObject.transform.localPosition = allPosiblePositionsTmp[randomTmp];
            allPosiblePositionsTmp.RemoveAt(randomTmp);
        }
    }
}
