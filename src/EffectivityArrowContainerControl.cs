/*
 * Sets the five effectivity arrows for one enemy type: each case passes -1, 1 or 0 to an arrow,
 * which EffectivityArrowControl shows as a red down arrow, a green up arrow or hides.
 */
using UnityEngine;
 
 public class EffectivityArrowContainerControl : MonoBehaviour
{
     public EffectivityArrowControl[] allArrows;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the effectivities of the power elements against the current enemy.
    /// </summary>
    /// <param name="enemyType">Enemy type.</param>
    public void SetEffectivities(int enemyType){
        

        // Enemy types outside 0 to 4 match no case, so the arrows keep whatever they showed
        // before.
        switch(enemyType){
            
            /////////California       
            case 0:
                // Types 0 to 2 only mark arrows 0 to 2: each favours one of them and works against
                // the other two, and arrows 3 and 4 are hidden.
                allArrows[0].ChangeAppereance(-1);
                allArrows[1].ChangeAppereance(1);
                allArrows[2].ChangeAppereance(-1);
                allArrows[3].ChangeAppereance(0);
                allArrows[4].ChangeAppereance(0);
                break;
        
            /////////Ptah       
            case 1:
                allArrows[0].ChangeAppereance(-1);
                allArrows[1].ChangeAppereance(-1);
                allArrows[2].ChangeAppereance(1);
                allArrows[3].ChangeAppereance(0);
                allArrows[4].ChangeAppereance(0);
                break;
            /////////Venus       
            case 2:
                allArrows[0].ChangeAppereance(1);
                allArrows[1].ChangeAppereance(-1);
                allArrows[2].ChangeAppereance(-1);
                allArrows[3].ChangeAppereance(0);
                allArrows[4].ChangeAppereance(0);
                break;
            /////////Vera       
            case 3:
                // Types 3 and 4 hide arrows 0 to 2 and set arrows 3 and 4 against each other: type
                // 3 marks arrow 4 green and arrow 3 red, and type 4 does the reverse.
                allArrows[0].ChangeAppereance(0);
                allArrows[1].ChangeAppereance(0);
                allArrows[2].ChangeAppereance(0);
                allArrows[3].ChangeAppereance(-1);
                allArrows[4].ChangeAppereance(1);
                break;
            /////////Kasmera       
            case 4:
                allArrows[0].ChangeAppereance(0);
                allArrows[1].ChangeAppereance(0);
                allArrows[2].ChangeAppereance(0);
                allArrows[3].ChangeAppereance(1);
                allArrows[4].ChangeAppereance(-1);
                break;
        }   
    }
}
