/*
 * Makes the loading, main and equip canvases visible when the scene wakes, skipping any that are
 * unassigned; the pause and win canvases are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public GameObject pauseCanvas;
    public GameObject loadSceneCanvas;
    public GameObject mainCanvas;
    public GameObject winCanvas;
    public GameObject equipCanvas;
	// Use this for initialization
    void Awake()
    {
        if (this.loadSceneCanvas != null)
        {
            this.loadSceneCanvas.SetActive(true);
        }
        if (this.mainCanvas != null)
        {
            this.mainCanvas.SetActive(true);
        }
        if (this.equipCanvas != null)
        {
            this.equipCanvas.SetActive(true);
        }
    }
}
