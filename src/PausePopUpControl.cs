using UnityEngine;
using UnityEngine.SceneManagement;

public class PausePopUpControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Appear()
    {
        gameObject.SetActive(true);
        // A timeScale of 0 pauses gameplay while the pop-up is shown.
        Time.timeScale = 0;

    }
    public void Disappear()
    {
        gameObject.SetActive(false);
        // Restores normal speed; this always sets 1, even if the game was running at another scale
        // before.
        Time.timeScale = 1;

    }


}
