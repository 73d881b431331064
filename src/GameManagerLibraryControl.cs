/*
 * Tracks lives and correct answers in the library conversation, hiding one heart per wrong answer
 * and revealing one mark per correct one. When lives reach zero it starts loading the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerLibraryControl : MonoBehaviour
{
    public Image[] allHearts;
    public Image[] answersCorrect;

    public int currentLife;
    public int currentAnswer;
    public GameObject infoLibraryContainer;
    public LoadingControl loadMap;
    void Start()
    {
        infoLibraryContainer.SetActive(false);
    }

    void Update()
    {
        
    }

    public void WrongAnswer()
    {
        if(currentLife >0)
        {
            // The last visible heart is currentLife - 1, so currentLife must not exceed
            // allHearts.Length; with 3 lives, hearts 2, 1 and 0 hide in turn.
            allHearts[currentLife -1].enabled = false; 
            currentLife--;
        }

        if(currentLife <= 0)
        {
            loadMap.ActivateLoadingCanvas();
        }
    }
    public void CorrectAnswer()
    {
        // Counting stops at 10, so answersCorrect needs ten entries.
        if(currentAnswer <10)
        {
            answersCorrect[currentAnswer].enabled = true;
            currentAnswer++;
        }

    }
    public void AppearInfoLibrary()
    {
        infoLibraryContainer.SetActive(true);
    }
}
