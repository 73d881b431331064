using UnityEngine;

/// <summary>
/// Spins the wheel in FixedUpdate, reads the prize from the final z angle and pays it out.
/// </summary>
public class RouletteControl : MonoBehaviour
{
    public float speedRotationZ;
    private RectTransform transformRect;

    //if yes, start to increase value of z rotation

    public bool startToSpin;

    public bool canStartToSpin = true;

    public bool canStartToStop;
    public bool startToDecrease;

    //variable to collect the result of the prize in the number rect
    public int result;

    //this bools checks when what type of rotation de roulette is doing
    public RouletteAnimatorContainerControl ruletaAnimatorTmp;

    //this variable links the script roulette maanger
    public RouletteManagerControl rouletteManager;

    //we set another variabñe that allow us to see how many intents do we have to continue rotating the roulette
    public int numbOfIntents;

    //this variable points to GameManagerMap
    public GameManagerMapControl gmMap;

    //we know that is something that we need to do just one time, no more attempts
    public bool justOneResult;

    //rouletteContainer to check free spin intent
    public RouletteContainerControl rouletteContainer;

    public bool justRestOneTime;

    //this canvas is the undercanvas
    public GameObject winCanvasPopUp;
    public GameObject blackImage;


    //all items in canvas
    public ItemContainerControl[] allItemsContainerControl;

    //script to play roulette clips
    public PlayRouletteClipsControl rouletteClips;


    // Start is called before the first frame update
    void Start()
    {
        //we set current number of intents
        GetNumbOfIntents();

        //we get the transform of the roulette to rotate it
        transformRect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        // The rotation happens every physics step, even while idle, so a speed of zero is what
        // holds the wheel still.
        transformRect.Rotate(0, 0, speedRotationZ);

        if (startToSpin)
        {
            //we increase the value of zrotation progressivly
            speedRotationZ = speedRotationZ + 8 * Time.deltaTime;

            //we play the first clip
            rouletteClips.PlayClip1();

            //we set an limit to dont increase the value more than we need
            if (speedRotationZ >= 15)
            {
                speedRotationZ = 15;
                canStartToStop = true;
                startToSpin = false;
            }
        }

        // From 8 through the cap, the looping clip is requested on every step; its once-only flag
        // makes that harmless.
        if (speedRotationZ >= 8 && speedRotationZ <= 15)
        {
            rouletteClips.PlayClip2();
        }

        if (startToDecrease)
        {
            // The speed only falls while it is at most the cap. It reaches zero in 15 / 8 ≈ 1.9 s
            // of physics time.
            if (speedRotationZ <= 15)
            {
                speedRotationZ = speedRotationZ - 8 * Time.deltaTime;
            }

            if (speedRotationZ < 8)
            {
                rouletteClips.PlayClip3();
            }


            if (speedRotationZ <= 0)
            {
                speedRotationZ = 0;

                // CalculateResult ends the decrease or re-arms the wheel, so it runs once a spin;
                // justOneResult also keeps the payout to one call.
                CalculateResult();
            }


        }
    }

    /// <summary>
    /// Eight 45° sectors of eulerAngles.z (0 to 360): 0 gives 50 coins, 1 an item, 2 nothing, 3
    /// gives 100 coins, 4 gives 10 coins, 5 one spin, 6 an item, 7 two spins. The result numbers
    /// must match the cases in WinPopUpAnimator.SetValues.
    /// </summary>
    public void CalculateResult()
    {
        rouletteContainer.ApplicateFirstRouletteAcces();

        //we will only want to run this part of the function just one time each attempt
        if (justOneResult)
        {

            //testing the result in the number 0 sprite
            if (transform.rotation.eulerAngles.z >= 0)
            {
                if (transform.rotation.eulerAngles.z < 45)
                {
                    result = 0;
                    SaveCoins(50);
                    GetNumbOfIntents();
                    AppearWinPopUp(result, 0);
                }
            }

            //testing the result of the number 1 sprite
            if (transform.rotation.eulerAngles.z >= 45)
            {
                if (transform.rotation.eulerAngles.z < 90)
                {
                    result = 1;
                    int item = SaveItem();

                    GetNumbOfIntents();
                    AppearWinPopUp(result, item);
                }
            }

            //testing the result of the number 2 sprite
            if (transform.rotation.eulerAngles.z >= 90)
            {
                if (transform.rotation.eulerAngles.z < 135)
                {
                    // Sector 2 pays nothing and opens no pop-up.
                    result = 2;
                    GetNumbOfIntents();
                }
            }

            //testing the result of the number 3 sprite
            if (transform.rotation.eulerAngles.z >= 135)
            {
                if (transform.rotation.eulerAngles.z < 180)
                {
                    result = 3;
                    SaveCoins(100);
                    GetNumbOfIntents();
                    AppearWinPopUp(result, 0);
                }
            }

            //testing the result of the number 4 sprite
            if (transform.rotation.eulerAngles.z >= 180)
            {
                if (transform.rotation.eulerAngles.z < 225)
                {
                    result = 4;
                    SaveCoins(10);
                    GetNumbOfIntents();
                    AppearWinPopUp(result, 0);
                }
            }

            //testing the result of the number 5 sprite
            if (transform.rotation.eulerAngles.z >= 225)
            {
                if (transform.rotation.eulerAngles.z < 270)
                {
                    result = 5;
                    GetNumbOfIntents();

                    //Aumenta en 1 el número de veces que se puede ejecutar la función CheckIntents de
                    //the roulette manager
                    SetNumbOfIntents(1);
                    AppearWinPopUp(result, 0);

                }
            }

            //testing the result of the number 6 sprite
            if (transform.rotation.eulerAngles.z >= 270)
            {
                if (transform.rotation.eulerAngles.z < 315)
                {
                    result = 6;
                    int item = SaveItem();
                    GetNumbOfIntents();
                    AppearWinPopUp(result, item);
                }
            }

            //testing the result of the number 7 sprite
            if (transform.rotation.eulerAngles.z >= 315)
            {
                if (transform.rotation.eulerAngles.z < 360)
                {
                    result = 7;
                    GetNumbOfIntents();

                    //Aumenta en 2 el número de veces que se puede ejecutar la función CheckIntents de
                    //the roulette manager
                    SetNumbOfIntents(2);
                    AppearWinPopUp(result, 0);
                }
            }

            justOneResult = false;

        }

        // The decision uses the manager's count. The spins added above reach it through
        // SetNumbOfIntents, which reloads it from PlayerPrefs.
        if (rouletteManager.numbOfIntents <= 0)
        {
            // The wheel stops decreasing here, so the close is scheduled once and not again on
            // every step spent at speed zero.
            startToDecrease = false;
            Invoke("SendDisappear", 1f);
        }
        else
        {
            ResetVariablesToContinue();
        }

        rouletteContainer.ApplicateFirstRouletteAcces();

    }

    void RestIntent()
    {
        if (rouletteContainer.freeDayIntent == 0)
        {
            if (!justRestOneTime)
            {
                //we rest in 1 the numbOfIntent variable
                numbOfIntents = numbOfIntents - 1;

                PlayerPrefs.SetInt("RouletteIntents", numbOfIntents);

                //we send to update the number of intents available in the roulette manager
                rouletteManager.SetNumbOfIntents();

                justRestOneTime = true;
            }
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so itemTmp is 1 to 8; it indexes
    /// allItemsContainerControl at itemTmp - 1 and needs eight entries.
    /// </summary>
    int SaveItem()
    {
        //we choose a random item to earn
        int itemTmp = Random.Range(1, 9);

        switch (itemTmp)
        {
            //Candy
            case 1:
                int itemQuantity = PlayerPrefs.GetInt("Item1Quantity");
                PlayerPrefs.SetInt("Item1Quantity", itemQuantity + 1);
                break;
            //Cookie
            case 2:
                int itemQuantity2 = PlayerPrefs.GetInt("Item2Quantity");
                PlayerPrefs.SetInt("Item2Quantity", itemQuantity2 + 1);
                break;
            //Hamburger
            case 3:
                int itemQuantity3 = PlayerPrefs.GetInt("Item3Quantity");
                PlayerPrefs.SetInt("Item3Quantity", itemQuantity3 + 1);
                break;
            //Pepper
            case 4:
                int itemQuantity4 = PlayerPrefs.GetInt("Item4Quantity");
                PlayerPrefs.SetInt("Item4Quantity", itemQuantity4 + 1);
                break;
            //Chocolate
            case 5:
                int itemQuantity5 = PlayerPrefs.GetInt("Item5Quantity");
                PlayerPrefs.SetInt("Item5Quantity", itemQuantity5 + 1);
                break;
            //Sandwich
            case 6:
                int itemQuantity6 = PlayerPrefs.GetInt("Item6Quantity");
                PlayerPrefs.SetInt("Item6Quantity", itemQuantity6 + 1);
                break;
            //Coofee
            case 7:
                int itemQuantity7 = PlayerPrefs.GetInt("Item7Quantity");
                PlayerPrefs.SetInt("Item7Quantity", itemQuantity7 + 1);
                break;
            //Doublet
            case 8:
                int itemQuantity8 = PlayerPrefs.GetInt("Item8Quantity");
                PlayerPrefs.SetInt("Item8Quantity", itemQuantity8 + 1);
                break;
        }

        allItemsContainerControl[itemTmp - 1].InitialSetParameters();

        return itemTmp;
    }

    void SaveCoins(int coinsEarned)
    {
        //we receive the current coins string so we'll be able to save it
        int coinsTmp = PlayerPrefs.GetInt("CurrentCoins");

        //we add the earned coins
        coinsTmp = coinsTmp + coinsEarned;


        //we save the current amount of coins and with the next, what we will use are the current amount for our result
        PlayerPrefs.SetInt("CurrentCoins", coinsTmp);

        //we send to update the amount of coins in the game managwe map
        gmMap.UpdateCoins();
    }

    /// <summary>
    /// Closes the roulette one second after the last spin is spent and re-arms the flags.
    /// </summary>
    public void SendDisappear()
    {
        ruletaAnimatorTmp.Disappear();

        ResetVariablesToContinue();
    }

    public void GetNumbOfIntents()
    {
        //we set the current number of intents in the roulette manager
        numbOfIntents = rouletteManager.GetNumbOfIntents();
    }

    /// <summary>
    /// Writes the local count plus the bonus to PlayerPrefs, which the manager then reloads. The
    /// local copy was refreshed just before from the manager, so the two stay in step.
    /// </summary>
    void SetNumbOfIntents(int intents)
    {
        //we add\rest from the current variable
        numbOfIntents = numbOfIntents + intents;

        PlayerPrefs.SetInt("RouletteIntents", numbOfIntents);

        //we send to update the number of intents in the roulette manager
        rouletteManager.SetNumbOfIntents();

        //we send to update intents
        gmMap.UpdateIntents();
    }

    /// <summary>
    /// Re-arms one spin: allows spinning, blocks stopping until the speed cap is reached, and lets
    /// the next result pay out.
    /// </summary>
    public void ResetVariablesToContinue()
    {
        canStartToSpin = true;
        canStartToStop = false;
        justOneResult = true;
        startToDecrease = false;
        justRestOneTime = false;

        rouletteClips.ResetVariables();
    }

    public void AppearWinPopUp(int valueToSend, int itemEarned)
    {
        winCanvasPopUp.gameObject.SetActive(true);

        blackImage.gameObject.SetActive(true);


        //we send the initial value
        winCanvasPopUp.GetComponent<WinPopUpAnimator>().SetValues(valueToSend, itemEarned);
    }

    public void DisappearWinPopUp()
    {
        winCanvasPopUp.gameObject.SetActive(false);
        blackImage.gameObject.SetActive(false);
    }
}
