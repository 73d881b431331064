/*
 * Runs a white image through one appear-then-disappear animation with timed Invokes: Appear sets
 * isAppear, one second later Disappear sets isDisappear, and one second after that both flags
 * return to false.
 */
using UnityEngine;

public class WhiteImageAnimatorControl : MonoBehaviour
{
    private Animator whiteImageAnimator;

    // Start is called before the first frame update
    void Start()
    {
        whiteImageAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Appear()
    {
        whiteImageAnimator.SetBool("isAppear", true);
        Invoke("Disappear", 1f);
    }

    public void Disappear()
    {
        whiteImageAnimator.SetBool("isDisappear", true);
        InvokeIdle();
    }

    public void InvokeIdle()
    {
        Invoke("StayIdle", 1f);
    }

    public void StayIdle()
    {
        whiteImageAnimator.SetBool("isAppear", false);
        whiteImageAnimator.SetBool("isDisappear", false);
    }


}
