using UnityEngine;

public class CloseRouletteButton : MonoBehaviour
{
    public RouletteControl rouletteControl;
    public RouletteAnimatorContainerControl rouletteAnimator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the hide animation and re-arms the wheel flags so the next opening can spin again.
    /// </summary>
    public void CloseRoulette()
    {
        rouletteAnimator.Disappear();
        rouletteControl.ResetVariablesToContinue();
    }
}
