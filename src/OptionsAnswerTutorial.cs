/*
 * Shows three answer buttons for a dialogue choice. When one is picked, it resumes the text box
 * dialogue and hides itself together with the recap box and recap button.
 */
using UnityEngine.UI;
using UnityEngine;

public class OptionsAnswerTutorial : MonoBehaviour {

    public AnswerTutorialControl[] allAnswers;

    //Textboxmanager
    public TextBoxManagerTutorial textBoxManager;
    public GameObject recapButtonControl;
    public GameObject recapTextBox;
    // Use this for initialization
    void Start () {
        // Looks up the scene's text box manager at start, replacing any reference set in the
        // inspector.
        textBoxManager = FindObjectOfType(typeof(TextBoxManagerTutorial)) as TextBoxManagerTutorial;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetAllOptionsTexts(string[] answersTexts) {
        // Needs at least three texts; any extra ones are ignored.
        allAnswers[0].SetOptionText(answersTexts[0]);
        allAnswers[1].SetOptionText(answersTexts[1]);
        allAnswers[2].SetOptionText(answersTexts[2]);
    }

    public void DisappearOptions(){
        textBoxManager.EnableNextDialogueTextAfterAnswer();
        this.gameObject.SetActive(false);
        recapTextBox.SetActive(false);
        recapButtonControl.SetActive(false);
    }
}
