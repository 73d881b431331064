using UnityEngine;

/// <summary>
/// Runs the open and close animation sequence for the roulette: white flash, black backdrop, wheel,
/// then the buttons.
/// </summary>
public class RouletteAnimatorContainerControl : MonoBehaviour
{
    private Animator ruletaContainerAnimator;

    //variables for blackImage
    public GameObject blackImageTmp;

    //variables for white Image
    public WhiteImageAnimatorControl whiteImageTmp;

    //varibles for spin button
    public Animator spinButtonAnimator;
    //varibles for stop button
    public Animator stopButtonAnimator;

    public Animator closeButtonAnimator;

    //Camera to block camera movement
    public CameraDragControl cameraTmp;


    public bool canSendMoveCamera;

    /// <summary>
    /// This runs in Awake so the backdrop is already hidden before any Start calls Appear.
    /// </summary>
    void Awake()
    {
        ruletaContainerAnimator = GetComponent<Animator>();

        blackImageTmp.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sequence: white flash now, wheel animation at 1.5 s, buttons at 2.0 s. The backdrop and the
    /// camera lock apply at once.
    /// </summary>
    public void Appear()
    {
        //we call to appear white image component first 
        whiteImageTmp.Appear();

        //we invoke the next function
        Invoke("WaitForAppear", 1.5f);

        blackImageTmp.SetActive(true);

        cameraTmp.canMoveCamera = false;
    }

    void WaitForAppear()
    {
        ruletaContainerAnimator.SetBool("isAppear", true);

        Invoke("WaitForButtonsAppear", 0.5f);
    }

    void WaitForButtonsAppear()
    {
        spinButtonAnimator.SetBool("isAppear", true);

        stopButtonAnimator.SetBool("isAppear", true);

        closeButtonAnimator.SetBool("isAppear", true);
    }


    /// <summary>
    /// Camera movement is restored only when canSendMoveCamera is set; otherwise the map stays
    /// locked after closing.
    /// </summary>
    public void Disappear()
    {
        ruletaContainerAnimator.SetBool("isDisappear", true);

        spinButtonAnimator.SetBool("isDisappear", true);

        stopButtonAnimator.SetBool("isDisappear", true);

        closeButtonAnimator.SetBool("isDisappear", true);

        InvokeIdle();

        if(canSendMoveCamera)
        {
            cameraTmp.canMoveCamera = true;
        }
    }

    public void InvokeIdle()
    {
        Invoke("StayIdle", 1f);
    }

    /// <summary>
    /// Clears every appear and disappear flag one second after closing so the next Appear starts
    /// from idle.
    /// </summary>
    public void StayIdle()
    {
        blackImageTmp.SetActive(false);

        ruletaContainerAnimator.SetBool("isAppear", false);
        ruletaContainerAnimator.SetBool("isDisappear", false);

        spinButtonAnimator.SetBool("isAppear", false);
        stopButtonAnimator.SetBool("isAppear", false);

        spinButtonAnimator.SetBool("isDisappear", false);
        stopButtonAnimator.SetBool("isDisappear", false);


        closeButtonAnimator.SetBool("isAppear", false);
        closeButtonAnimator.SetBool("isDisappear", false);
    }
}
