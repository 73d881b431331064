/*
 * Runs a weekly daily-reward track over a list of DailyRewardContainer slots and keeps its
 * progress in PlayerPrefs. Awake numbers the slots from 1. Start then refreshes each slot's
 * claimed mark, and CheckWeek picks the slot that can be claimed today: it rerolls every slot's
 * reward on a first access or a new week, and restores the stored rolls otherwise. A claimed slot
 * calls back SaveCoins, SaveRouletteIntents or SaveItem, which update the stored totals and
 * refresh the map and item displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class AllDailyRewardsContainer : MonoBehaviour
{

    public List<DailyRewardContainer> weekDailyRewards;

    public int currentWeek;
    public int previousWeek;

    public int currentDay;
    public int previousDay;

    public int firstTimeAccess;

    public int currentReward;

    public System.DayOfWeek dayToDetectWeek;

    public GameManagerMapControl gmMap;

    public ItemContainerControl[] allItemsContainerControl;

    public RouletteManagerControl rouletteManager;

    // Start is called before the first frame update
    void Awake()
    {

        // Runs in Awake so the slot numbers exist before any slot's Start builds its day label and
        // before CheckAllEarnRewards builds the 'DailyReward{n}' keys.
        SetNumbers();

    }

    // Start is called before the first frame update
    void Start()
    {
        
        CheckAllEarnRewards();

        CheckWeek();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckWeek()
    {
        // Week numbers come from the en-US calendar and its week rule, so the result does not
        // follow the device's own culture settings.
        CultureInfo myCI = new CultureInfo("en-US");
        Calendar myCal = myCI.Calendar;

        CalendarWeekRule myCWR = myCI.DateTimeFormat.CalendarWeekRule;
        DayOfWeek myFirstDOW = myCI.DateTimeFormat.FirstDayOfWeek;

        DateTime dtime_max = new DateTime(DateTime.Now.Year, 12, 31);

        previousWeek = myCal.GetWeekOfYear(DateTime.Now, myCWR, myFirstDOW);

        firstTimeAccess = PlayerPrefs.GetInt("FirstDailyRewardAccess");

        // FirstDailyRewardAccess stays 0 until slot 1 is claimed, so every run before that takes
        // this branch, rerolls all slots and offers slot 1 again.
        if (firstTimeAccess == 0)
        {

            previousWeek = myCal.GetWeekOfYear(DateTime.Now, myCWR, myFirstDOW);
            PlayerPrefs.SetInt("PreviousWeek", previousWeek);

            previousDay = DateTime.Now.Day;
            PlayerPrefs.SetInt("PreviousDay", previousDay);


            SetAllRewardsOptions();

            currentReward = 0;

            PlayerPrefs.SetInt("CurrentDailyReward", currentReward);

            weekDailyRewards[currentReward].SetAvailable();

        }
        else if (firstTimeAccess == 1)
        {

            previousWeek = PlayerPrefs.GetInt("PreviousWeek");

            currentWeek = myCal.GetWeekOfYear(DateTime.Now, myCWR, myFirstDOW);

            // Any change of week number, including across a year end, starts a new week: claimed
            // flags are cleared, rewards are rerolled and slot 1 is offered.
            if (previousWeek != currentWeek)
            {

                previousWeek = currentWeek;

                PlayerPrefs.SetInt("PreviousWeek", previousWeek);

                currentReward = 0;

                PlayerPrefs.SetInt("CurrentDailyReward", currentReward);

                previousDay = DateTime.Now.Day;
                PlayerPrefs.SetInt("PreviousDay", previousDay);

                ResetAllEarnRewards();

                SetAllRewardsOptions();

                weekDailyRewards[currentReward].SetAvailable();

            }
            else if (previousWeek == currentWeek)
            {

                previousDay = PlayerPrefs.GetInt("PreviousDay");

                currentDay = DateTime.Now.Day;

                // The pointer moves forward by one for each distinct day the game is opened in the
                // week, not for each calendar day: opened Monday and then Thursday, currentReward
                // goes from 0 to 1.
                if (previousDay != currentDay)
                {

                    print("no está mal");

                    previousDay = currentDay;

                    PlayerPrefs.SetInt("PreviousDay", previousDay);

                    currentReward = PlayerPrefs.GetInt("CurrentDailyReward");

                    currentReward++;

                    PlayerPrefs.SetInt("CurrentDailyReward", currentReward);



                }
                else if (previousDay == currentDay)
                {

                    currentReward = PlayerPrefs.GetInt("CurrentDailyReward");

                }

                // Restores the rolls that SelectOption stored, so the rewards shown stay the same
                // for the whole week.
                GetAllRewardsOptions();

                weekDailyRewards[currentReward].SetAvailable();

            }

        }


    }

    public void SetNumbers()
    {

        for (int i = 1; i <= weekDailyRewards.Count; i++)
        {

            weekDailyRewards[i - 1].numbOfReward = i;

        }

    }

    public void CheckAllEarnRewards()
    {

        for (int i = 1; i <= weekDailyRewards.Count; i++)
        {

            weekDailyRewards[i - 1].CheckEarnReward();

        }

    }

    public void ResetAllEarnRewards()
    {

        for (int i = 1; i <= weekDailyRewards.Count; i++)
        {

            weekDailyRewards[i - 1].ResetAvailables();

        }

    }

    public void SetAllRewardsOptions()
    {

        for (int i = 1; i <= weekDailyRewards.Count; i++)
        {

            weekDailyRewards[i - 1].SelectOption();

        }

    }

    public void GetAllRewardsOptions()
    {

        for (int i = 1; i <= weekDailyRewards.Count; i++)
        {

            weekDailyRewards[i - 1].GetOption();

        }

    }


    /*
     * typeOfReward = 0  --> Coins
     * typeOfReward = 1  --> Roulette Intents
     * typeOfReward > 1  --> Item (typeOfReward - 1)
     *  
     */

    public void SaveItem(int numbOfItem, int itemQuantityValue)
    {

        // Example: a slot with typeOfReward 3 calls SaveItem(2, q), which adds q to
        // 'Item2Quantity' and refreshes allItemsContainerControl[1], so the array must be ordered
        // by item number starting at 1.
        string itemName = "Item" + numbOfItem.ToString() + "Quantity";

        int itemQuantity = PlayerPrefs.GetInt(itemName);

        PlayerPrefs.SetInt(itemName, itemQuantity + itemQuantityValue);

        allItemsContainerControl[numbOfItem - 1].InitialSetParameters();

    }

    public void SaveCoins(int coinsEarned)
    {

        int coinsEarnedTotal = PlayerPrefs.GetInt("CurrentCoins");

        coinsEarnedTotal = coinsEarnedTotal + coinsEarned;

        PlayerPrefs.SetInt("CurrentCoins", coinsEarnedTotal);

        // Refreshes the map coin label and, through it, the buy pop-up's cached coin count.
        gmMap.UpdateCoins();

    }

    public void SaveRouletteIntents(int intentsToAdd)
    {

        // Starts from the roulette manager's count rather than the stored pref, then writes the
        // sum back and asks the manager and the map label to refresh.
        int numbOfIntents = rouletteManager.GetNumbOfIntents();

        numbOfIntents = numbOfIntents + intentsToAdd;

        PlayerPrefs.SetInt("RouletteIntents", numbOfIntents);

        rouletteManager.SetNumbOfIntents();

        gmMap.UpdateIntents();

    }

}
