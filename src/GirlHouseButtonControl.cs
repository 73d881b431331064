/*
 * Routes a button press by the local hour: hours 0–7 and 16–23 start a scene load through
 * LoadingControl, while hours 8–15 open the message canvas instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlHouseButtonControl : MonoBehaviour
{
    public int momentOfDay;
    private int hour;
    public LoadingControl sceneToLoad;
    public MessageCanvasControl messageCanvas;


    private void Awake()
    {
        // The hour is read only once, in Awake, so a later press uses the band from when the
        // object woke; for example hour 15 gives 2 and hour 16 gives 3.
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
    }

    void Update()
    {
        
    }

    public void ButtonPressed()
    {
        if(momentOfDay == 1 || momentOfDay == 3)
        {
            sceneToLoad.ActivateLoadingCanvas();
        }
        else if(momentOfDay == 2)
        {
            messageCanvas.Appear();
        }
    }
}
