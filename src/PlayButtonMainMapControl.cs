/*
 * Starts one of two loading screens, chosen by a saved flag, and keeps the map scene's tagged
 * manager object through the scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PlayButtonMainMapControl : MonoBehaviour
{
    public LoadingControl loadingLevel;
    public LoadingControl loadingConversation;
    public GameObject constantMusic;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SelectSceneToLoad()
    {
        // An unset key reads as 0, which loads the level and destroys the music; values other than
        // 0 and 1 start no loading.
        int haveConversation = PlayerPrefs.GetInt("HaveInitialConversation");
        if (haveConversation == 1)
        {
            loadingConversation.ActivateLoadingCanvas();
        }
        else if (haveConversation == 0)
        {
            loadingLevel.ActivateLoadingCanvas();
            Destroy(constantMusic);
        }


        GameObject gmMap = GameObject.FindGameObjectWithTag("GameManagerMapScene");
        DontDestroyOnLoad(gmMap);
    }
}
