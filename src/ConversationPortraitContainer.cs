using UnityEngine;

public class ConversationPortraitContainer : MonoBehaviour
{
    public ConversationPortraitControl[] allPosiblePortraits;
    public int currentGirlSelected = -1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangePortrait(int numbOfGirl, int numbOfPos, int numbOfAnimation){

      // The old portrait is hidden only when another girl is chosen. Repeating the same girl keeps
      // her visible and updates position and animation.
      if(currentGirlSelected != numbOfGirl && currentGirlSelected >= 0){
          allPosiblePortraits[currentGirlSelected].DisappearPortrait();
      }
      

      currentGirlSelected = numbOfGirl;
      allPosiblePortraits[numbOfGirl].AppearPortrait(numbOfPos, numbOfAnimation);
    }
}
