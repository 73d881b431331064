using UnityEngine.UI;
using UnityEngine;

public class AnswerTutorialControl : MonoBehaviour {

    public Text optionTxt;
    public OptionsAnswerTutorial answerContainer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Sets the label shown for this answer option.
    /// </summary>
    public void SetOptionText(string text) {
        optionTxt.text = text;
    }

    /// <summary>
    /// Choosing any option closes the whole option set. Which option was picked is not passed on.
    /// </summary>
    public void OptionSelected() {
        answerContainer.DisappearOptions();
    }

}
