/*
 * Handles a button press by the local hour and saves the band under MomentOfDay: hours 8–15 start
 * a scene load, and other hours open the message canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibraryButtonControl : MonoBehaviour
{
    public int momentOfDay;
    private int hour;
    public LoadingControl sceneToLoad;
    public MessageCanvasControl messageCanvas;

    void Awake()
    {
    }

    void Update()
    {
        
    }

    public void ButtonPressed()
    {
        
        
        // The hour is read at press time; hour 9 gives 2 and loads the scene, while hour 20 gives
        // 3 and shows the message.
        hour = System.DateTime.Now.Hour;
        if (hour >= 0 && hour < 8)
        {
            momentOfDay = 1;
        }
        else if (hour >= 8 && hour < 16)
        {
            momentOfDay = 2;
        }
        else if (hour >= 16 && hour < 24)
        {
            momentOfDay = 3;
        }

        PlayerPrefs.SetInt("MomentOfDay", momentOfDay);

        if (momentOfDay == 2)
        {
            sceneToLoad.ActivateLoadingCanvas();
        }
        else
        {
            messageCanvas.Appear();
        }
    }
}
