using UnityEngine;
using UnityEngine.UI;

public class AnswerControl : MonoBehaviour
{
    public Text optionTxt;
    public OptionAnswersControl answerContainer;

    // Start is called before the first frame update
    void Start()
    {
        
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetOptionText(string text){
        optionTxt.text = text;
    }

    /// <summary>
    /// Any option closes the whole set. Unlike BranchAnswerControl, no choice is recorded.
    /// </summary>
    public void OptionSelected(){
        
        answerContainer.DisappearOptions();
        
    }

}
