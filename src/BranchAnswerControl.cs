using UnityEngine;
using UnityEngine.UI;

public class BranchAnswerControl : MonoBehaviour
{
    public Text optionTxt;
    public OptionAnswersHouseControl answerContainer;
    public int optionNumber;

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

    public void OptionSelected(){
        // The choice is stored before DisappearOptions runs, so the container already holds
        // optionNumber when it closes.
        answerContainer.optionSelected = optionNumber;
        answerContainer.DisappearOptions();

        
    }
}
