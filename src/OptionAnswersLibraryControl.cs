/*
 * Holds the three answer buttons of the library conversation. The text box manager fills their
 * texts, shuffles their positions and may flag one as the win answer. A clicked button reports
 * back here. DisappearOptions then passes the chosen option to the manager, advances the dialogue
 * and hides the options and recap UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionAnswersLibraryControl : MonoBehaviour
{
    public AnswerLibraryControl[] allAnswers;
    public TextBoxManagerLibraryControl textBoxManager;
    public int optionSelected;
    public GameObject recapButtonControl;
    public GameObject recapTextBox;
    public int positionOfWinResponse;
    public List<Vector3> allPosiblePositions;
    public List<Vector3> allPosiblePositionsTmp;
    void Start()
    {
        // Replaces any inspector reference with the first TextBoxManagerLibraryControl found in
        // the scene.
        textBoxManager = FindObjectOfType(typeof(TextBoxManagerLibraryControl)) as TextBoxManagerLibraryControl;
    }

    void Update()
    {
        
    }

    public void SetAllOptionsTexts(string[] answersTexts)
    {
        // Needs at least three texts and three buttons; only the first three of each are used.
        allAnswers[0].SetOptionText(answersTexts[0]);
        allAnswers[1].SetOptionText(answersTexts[1]);
        allAnswers[2].SetOptionText(answersTexts[2]);
    }

    public void SetWinAnser()
    {
        // The index into allAnswers comes from the manager, which sets positionOfWinResponse just
        // before this call.
        allAnswers[positionOfWinResponse].SetWinAnswer();
    }
    public void SetNormalAnswers()
    {
        for(int i =0; i < allAnswers.Length; i++)
        {
            allAnswers[i].SetNormalAnswer();
        }
    }
    public void DisappearOptions()
    {
        // SetNextDialogue must run first, because EnableNextDialogueTextAfterAnswer reads the
        // nextDialogue it sets.
        textBoxManager.SetNextDialogue(optionSelected);
        textBoxManager.EnableNextDialogueTextAfterAnswer();
        this.gameObject.SetActive(false);
        recapTextBox.SetActive(false);
        recapButtonControl.SetActive(false);
        
    }
    public void SetWinText()
    {
        // Called by the buy control after a successful purchase.
        textBoxManager.nextTextIsWin = 1;
    }

    public void SendBuyContainerAppear()
    {
        textBoxManager.AppearBuyActionContainer();
    }

    /// <summary>
    /// Draws without replacement: the temporary list is refilled from empty and each chosen
    /// position is removed from it, so no two answers share a slot. At least three positions are
    /// needed.
    /// </summary>
    public void ShuffleResponses()
    {
        allPosiblePositionsTmp.Clear();
        for(int i =0; i < allPosiblePositions.Count; i++)
        {
            allPosiblePositionsTmp.Add(allPosiblePositions[i]);
        }
            
        for(int i = 0; i < 3; i++)
        {
            // The integer Random.Range excludes its upper bound. With four positions, the first
            // pick is from 0–3, the second from the three left and the third from two.
            int randomIndex = Random.Range(0,allPosiblePositionsTmp.Count);
            allAnswers[i].gameObject.transform.localPosition = allPosiblePositionsTmp[randomIndex];
            allPosiblePositionsTmp.RemoveAt(randomIndex);
        }
       
    }
    
}
