using UnityEngine;
using UnityEngine.UI;
public class GrimoireEnemyButtonControl : MonoBehaviour
{
    public string enemyPrefText;
    Button enemyButton;
    Image enemyImage;


    /// <summary>
    /// The state is read once per instance. A later unlock shows only after this object is created
    /// again.
    /// </summary>
    private void Awake()
    {
        enemyButton = GetComponent<Button>();
        enemyImage = GetComponent<Image>();

        CheckEnemyInformationState();
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Checks if the enemy button has been unlocked already through defeating the enemy.
    /// </summary>
    private void CheckEnemyInformationState(){
        // enemyPrefText is the preference key. 0, which includes a missing key, means locked, and
        // any other value means unlocked.
        int unlocked;

        //Checks if we already saved the enemy
        unlocked = PlayerPrefs.GetInt(enemyPrefText);

        //If the enemy button has not been unlocked yet
        if(unlocked == 0){

            //Changes the image of the button to black
            Color newColor = enemyImage.color;
            // Only RGB changes, so the image keeps its alpha.
            newColor.r = 0;
            newColor.g = 0;
            newColor.b = 0;
            enemyImage.color = newColor;

            //Sets the button as unclickable
            enemyButton.interactable = false;
        }
        //Enemy has been unlocked already
        else{

            //Sets the button as white
            Color newColor = enemyImage.color;
            newColor.r = 1;
            newColor.g = 1;
            newColor.b = 1;
            enemyImage.color = newColor;

            //Sets the button as clickable
            enemyButton.interactable = true;
        }
    }
}
