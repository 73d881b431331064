using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading canvas and loads the scene it names.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    public GameObject loadingCanvas;
    public string sceneToLoad;

    public void ActivateLoadingCanvas()
    {
        if (loadingCanvas != null)
        {
            loadingCanvas.SetActive(true);
        }
        SceneManager.LoadScene(sceneToLoad);
    }
}
