/*
 * Runs the title screen. Start hides the start text and button, seeds first-run PlayerPrefs values
 * and resets the time scale. It reveals the text after one second and the button half a second
 * later. If the third tutorial map is not marked passed, maps 1 and 2 are reset too.
 * AskForTutorial loads the tutorial sequence or the map, depending on "TutorialPassed".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerTileScreenControl : MonoBehaviour
{
    public Button startButton;
    public GameObject startText;
    public LoadingControl map;
    public LoadingControl tutorialSecuence;
    public int askForLoad;
    void Start()
    {
  
        startText.gameObject.SetActive(false);
        startButton.gameObject.SetActive(false);
        SetInitialParameters();
        // Time.timeScale is global and survives scene loads, so it is set back to normal speed
        // here.
        Time.timeScale = 1;
        Invoke("ActivateStartText",1);
        // Missing keys read as 0, so on a fresh install the first two map flags are also written
        // as 0.
        if(PlayerPrefs.GetInt("TutorialMap3Passed") == 0)
        {
            PlayerPrefs.SetInt("TutorialMap1Passed",0);
            PlayerPrefs.SetInt("TutorialMap2Passed",0);
        }
       

        
        
    }

    void Update()
    {
        
    }

    public void ActivateStartText()
    {
        startText.gameObject.SetActive(true);
        Invoke("ActivateStartButton",0.5f);
    }
    public void ActivateStartButton()
    {
        startButton.gameObject.SetActive(true);
    }

    public void AskForTutorial()
    {
        askForLoad = PlayerPrefs.GetInt("TutorialPassed");
        // A missing key reads as 0, so the first launch goes to the tutorial.
        if(askForLoad == 0)
        {
            tutorialSecuence.ActivateLoadingCanvas();
        }
        else
        {
           map.ActivateLoadingCanvas(); 
        }
        
    }

    void SetInitialParameters()
    {
        int canSetInitialValues = PlayerPrefs.GetInt("CanSetInitialValues");
        
        // Runs once: the flag is set to 1 at the end, so later launches skip the copy.
        if(canSetInitialValues == 0)
        {
            PlayerPrefs.SetString("CurrentGirlPhoto","Lilith");
            // Copies Photo1–3 into LilithPhoto1–3, the form AsksSelectorControl and
            // AskCharacterSelectorControl write.
            int photoID = PlayerPrefs.GetInt("Photo1");
            PlayerPrefs.SetInt("LilithPhoto1", photoID);
            photoID = PlayerPrefs.GetInt("Photo2");
            PlayerPrefs.SetInt("LilithPhoto2", photoID);
            photoID = PlayerPrefs.GetInt("Photo3");
            PlayerPrefs.SetInt("LilithPhoto3", photoID);
            PlayerPrefs.SetInt("CanSetInitialValues", 1 );
        }
        
    }
    /// <summary>
    /// UnlockTutorial and LockTutorial set all four tutorial flags together, to 1 or to 0.
    /// </summary>
    void UnlockTutorial()
    {
        PlayerPrefs.SetInt("TutorialMap1Passed", 1);
        PlayerPrefs.SetInt("TutorialMap2Passed", 1);
        PlayerPrefs.SetInt("TutorialMap3Passed", 1);
        PlayerPrefs.SetInt("TutorialPassed", 1);
    }

    void LockTutorial()
    {
        PlayerPrefs.SetInt("TutorialMap1Passed", 0);
        PlayerPrefs.SetInt("TutorialMap2Passed", 0);
        PlayerPrefs.SetInt("TutorialMap3Passed", 0);
        PlayerPrefs.SetInt("TutorialPassed", 0);
    }
}
