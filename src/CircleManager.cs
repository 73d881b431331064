using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mini-game that a full score bar opens: the circle of symbols, pressed in the order the
/// scroll shows them, against a clock that starts once the first symbol has appeared. Finding
/// them all wins the level; the clock at 0 loses it.
/// </summary>
public class CircleManager : MonoBehaviour
{
    [Header("Time Variables")]
    public float initialTime = 30f;
    float currentTime;
    public Text timeTxt;
    [Header("Symbols Variables")]
    public ScrollLayerManager scrollLayerManager;
    bool isFinished;

    void Start()
    {
        currentTime = initialTime;
        timeTxt.text = ((int)currentTime).ToString();
    }

    void Update()
    {
        if (isFinished || !scrollLayerManager.startTime)
        {
            return;
        }

        currentTime -= Time.deltaTime;
        if (currentTime <= 0f)
        {
            currentTime = 0f;
            Finish("GameOverMiniGame");
        }
        timeTxt.text = ((int)currentTime).ToString();
    }

    /// <summary>
    /// The button of each symbol on the circle; presses before the clock starts are ignored.
    /// </summary>
    public void SelectSymbol(GameObject pressedSymbol)
    {
        if (isFinished || !scrollLayerManager.startTime)
        {
            return;
        }

        if (scrollLayerManager.CheckSymbol(pressedSymbol) && scrollLayerManager.AllSymbolsFound())
        {
            Finish("LevelComplete");
        }
    }

    // The level's and the tutorial's game managers both end the mini-game by these names.
    void Finish(string result)
    {
        isFinished = true;
        GameObject.FindGameObjectWithTag("GameManager").SendMessage(result);
    }
}
