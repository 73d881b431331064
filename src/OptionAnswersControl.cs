/*
 * Fills the three answer buttons with option texts and, once one is picked, tells the text box
 * manager to continue the dialogue, then hides itself together with the recap text box and recap
 * button.
 */
using UnityEngine;

public class OptionAnswersControl : MonoBehaviour
{
    public AnswerControl[] allAnswers;

    public TextBoxManagerControl textBoxManager;

    public GameObject recapButtonControl;
    public GameObject recapTextBox;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any manager assigned in the Inspector with the first one found in the scene.
        textBoxManager = FindObjectOfType(typeof(TextBoxManagerControl)) as TextBoxManagerControl;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs at least three texts and three answers, since indices 0 to 2 are read directly; any
    /// extra texts are ignored.
    /// </summary>
    public void SetAllOptionsTexts(string[] answersTexts){
        allAnswers[0].SetOptionText(answersTexts[0]);
        allAnswers[1].SetOptionText(answersTexts[1]);
        allAnswers[2].SetOptionText(answersTexts[2]);
    }

    public void DisappearOptions(){
        // The manager is notified before this object is deactivated.
        textBoxManager.EnableNextDialogueTextAfterAnswer();
        gameObject.SetActive(false);
        recapTextBox.SetActive(false);
        recapButtonControl.SetActive(false);
    }
}
