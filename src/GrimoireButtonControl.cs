using UnityEngine;

public class GrimoireButtonControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        CheckAvailable();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Checks if the grimoire player owns at least three medals. If so, the button is shown.
    /// </summary>
    public void CheckAvailable(){

        int numOfMedals;
        // The +1 turns MaxLevelAvailable into a medal count, so a value of 2 gives three medals
        // and shows the button. A missing key gives one medal.
        numOfMedals = PlayerPrefs.GetInt("MaxLevelAvailable") + 1;

        if(numOfMedals < 3){

            // This only hides the button. A later check with enough medals does not show it again.
            gameObject.SetActive(false);
        }
    }
}
