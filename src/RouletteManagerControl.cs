using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the paid spin count, which is kept in PlayerPrefs under "RouletteIntents", and routes
/// spin, stop and open requests to the wheel.
/// </summary>
public class RouletteManagerControl : MonoBehaviour
{
    public RouletteAnimatorContainerControl rouletteContainerAnimator;

    public int numbOfIntents;

    public RouletteControl rouletteTmp;

    //the roulette container
    public RouletteContainerControl rouletteContainer;

    public int intentIndicatorTmp;

   //the text container bthe roulette
   public Text intentsTxt;


    public GameManagerMapControl gmMap;

    // Start is called before the first frame update
    void Start()
    {
        //we first set the current number of intents
        SetNumbOfIntents();

        intentIndicatorTmp = rouletteContainer.freeDayIntent;


        gmMap.UpdateIntents();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetNumbOfIntents()
    {
        //we set the amount of intents that we receive in the playerPrefs archive RouletteIntents
        numbOfIntents = PlayerPrefs.GetInt("RouletteIntents");

        UpdateNumbIntents();
    }

    public int GetNumbOfIntents()
    {
        //return the int of the number of intents
        return numbOfIntents;
    }

    //this function checks how many intents player currently have
    public void CheckIntents()
    {
        SetNumbOfIntents();

        intentIndicatorTmp = rouletteContainer.freeDayIntent;

        // When the free spin is pending, only that path opens the roulette, because the second
        // condition needs the indicator to be 0.
        if (intentIndicatorTmp == 1)
        {
            rouletteContainer.UseFreeIntentSpin();

            //we update to gmMap so we can see real time the correct quantaty of spins
            gmMap.UpdateIntents();
            UpdateNumbIntents();
        }

        if (intentIndicatorTmp == 0 && numbOfIntents > 0)
        {
            //Send rouleta to appear
            rouletteContainerAnimator.Appear();
        }
        else
        {
        }
    }

    public void CheckIntentsForContinue()
    {
        SetNumbOfIntents();

        if (numbOfIntents > 0)
        {
            rouletteTmp.ResetVariablesToContinue();
        }
        else
        {
            rouletteTmp.SendDisappear();
        }

    }

    //this function receives the order to rotate the roulette and
    //it only let it pass if there is an intent available
    public void StartSpin()
    {
        if (rouletteTmp.canStartToSpin)
        {
            if (intentIndicatorTmp == 1)
            {
                intentIndicatorTmp = 0;
                rouletteContainer.freeDayIntent = 0;
                PlayerPrefs.SetInt("FreeIntent", 0);
                rouletteTmp.startToSpin = true;
                rouletteTmp.canStartToSpin = false;
                UpdateNumbIntents();
                gmMap.UpdateIntents();
            }
            else
            {
                //we change the variable so it starts to spin
                rouletteTmp.startToSpin = true;
                rouletteTmp.canStartToSpin = false;

                //we rest to the intents in 1
                numbOfIntents = numbOfIntents - 1;

                if (numbOfIntents < 0)
                {
                    numbOfIntents = 0;
                }


                //we save the intents as playerPrefs archive
                PlayerPrefs.SetInt("RouletteIntents", numbOfIntents);

                UpdateNumbIntents();

                //we call to update the current intents in the game manager map
                gmMap.UpdateIntents();
            }

        }
    }

    //this function checks if it can change the variable startToDecrease
    public void StartStop()
    {
        // Stopping is accepted only after the spin-up has reached its cap.
        if (rouletteTmp.canStartToStop)
        {
            rouletteTmp.startToDecrease = true;
            rouletteTmp.canStartToStop = false;
        }
    }

    void UpdateNumbIntents()
    {
        // The displayed total counts the free spin as one more spin. For example, 2 paid spins
        // plus an unused free spin show "X3".
        intentsTxt.text = "X" + (numbOfIntents + rouletteContainer.freeDayIntent).ToString();
    }



}
