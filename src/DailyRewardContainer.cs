/*
 * Represents one day slot of the weekly reward track and pays its reward when it is claimed.
 * AllDailyRewardsContainer gives the slot its number, marks it available with SetAvailable, and
 * has it roll or restore an option through SelectOption or GetOption. RewardOptions then turns the
 * day number and option into a reward type, amount, label and icon. CheckReward pays out through
 * the container's Save methods and is guarded by a 'DailyReward{n}' flag in PlayerPrefs, which
 * ResetAvailables clears at a new week.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardContainer : MonoBehaviour
{

    /// <summary>
    /// 1-based day number set by AllDailyRewardsContainer.SetNumbers; it keys the claimed flag and
    /// the stored option, and it selects the reward table.
    /// </summary>
    public int numbOfReward;

    /// <summary>
    /// 1 once this slot has been claimed this week, 0 otherwise.
    /// </summary>
    public int wasEarned;

    public string playerPref;

    /// <summary>
    /// Set only through SetAvailable; nothing here sets it back to false.
    /// </summary>
    public bool canBeReward;

    public GameObject checkImageEarned;

    public Text dayTxt;

    public string dayString;

    public int currentLanguage;

    public AllDailyRewardsContainer allRewardsContainer;

    public PlaySound availableSound;

    public PlaySound unavailableSound;

    /// <summary>
    /// 0 means coins, 1 means roulette intents and 2 or more means an item, as decoded in
    /// CheckReward; it also indexes allSprites.
    /// </summary>
    public int typeOfReward;
    public int quantityOfReward;

    public Text quantityText;

    public int options;

    /// <summary>
    /// Bounds for Random.Range with integers, whose upper bound is excluded: minOption 0 and
    /// maxOption 3 give option 0, 1 or 2.
    /// </summary>
    public int minOption;
    public int maxOption;

    public Image rewardImage;

    public Sprite[] allSprites;

    public ShowDailyRewardEarnContainer showReward;

    // Start is called before the first frame update
    void Start()
    {

        // The language must be read before SetCorrectTexts, which puts dayString in front of the
        // day number.
        ChangeLanguaje();

        SetCorrectTexts();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckEarnReward()
    {

        playerPref = "DailyReward" + numbOfReward.ToString();

        // PlayerPrefs.GetInt returns 0 for a missing key, so a slot that was never claimed counts
        // as not earned.
        wasEarned = PlayerPrefs.GetInt(playerPref);

        // Only hides the check mark; an earned slot keeps whatever state the check image has in
        // the scene, so this relies on the image starting active.
        if (wasEarned == 0)
        {

            checkImageEarned.gameObject.SetActive(false);

        }

    }

    public void CheckReward()
    {

        // canBeReward is only set by SetAvailable, so only today's slot pays out, and only while
        // its claimed flag is unset.
        if (canBeReward && PlayerPrefs.GetInt(playerPref) == 0)
        {

            availableSound.PlayClip();

            checkImageEarned.gameObject.SetActive(true);

            PlayerPrefs.SetInt(playerPref, 1);

            // Claiming slot 1 during a first-time run sets FirstDailyRewardAccess, so the next
            // CheckWeek tracks days instead of restarting at slot 1.
            if (numbOfReward == 1 && allRewardsContainer.firstTimeAccess == 0)
            {

                PlayerPrefs.SetInt("FirstDailyRewardAccess", 1);

            }

            // The pop-up shows the icon and label that RewardOptions set, so it displays exactly
            // what is paid below.
            showReward.Appear();

            showReward.SetValues(rewardImage.sprite, quantityText.text);

            // Example: typeOfReward 9 falls to the default branch and adds quantityOfReward to
            // item 8 through SaveItem(8, ...).
            switch (typeOfReward)
            {
                case 0:

                    allRewardsContainer.SaveCoins(quantityOfReward);
                    break;

                case 1:

                    allRewardsContainer.SaveRouletteIntents(quantityOfReward);
                    break;

                default:

                    allRewardsContainer.SaveItem(typeOfReward - 1, quantityOfReward);
                    break;

            }

            print("si se puede");

        }
        else
        {

            unavailableSound.PlayClip();

            print("no se puede");

        }

    }

    public void SetAvailable()
    {

        // Sets the flag only; whether a claim pays is still decided by the stored claimed flag in
        // CheckReward.
        canBeReward = true;

    }

    public void ResetAvailables()
    {

        // Rebuilds the key so the reset does not depend on CheckEarnReward having run first; the
        // call after it hides the check mark.
        playerPref = "DailyReward" + numbOfReward.ToString();

        PlayerPrefs.SetInt(playerPref, 0);

        CheckEarnReward();

    }

    public void SetCorrectTexts()
    {

        // Example: language 0 and numbOfReward 3 give 'DAY 3'.
        dayTxt.text = dayString + numbOfReward.ToString();

    }

    public void ChangeLanguaje()
    {

        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");

        // Languages 0 to 3 are handled; any other value keeps the dayString set in the scene.
        switch (currentLanguage)
        {

            case 0:

                dayString = "DAY ";

                break;

            case 1:

                dayString = "DÍA ";

                break;

            case 2:

                dayString = "日 ";

                break;

            case 3:

                dayString = "DIA ";

                break;


        }

    }

    public void SelectOption()
    {

        // The roll is stored under 'OptionReward{n}' so GetOption can rebuild the same reward on
        // later days of the week.
        options = UnityEngine.Random.Range(minOption, maxOption);

        string optionPref = "OptionReward"+ numbOfReward.ToString();

        PlayerPrefs.SetInt(optionPref, options);

        RewardOptions();

    }

    /// <summary>
    /// A missing key reads as 0, so without an earlier SelectOption the slot shows option 0.
    /// </summary>
    public void GetOption()
    {

        string optionPref = "OptionReward" + numbOfReward.ToString();

        options = PlayerPrefs.GetInt(optionPref);

        RewardOptions();

    }

    /// <summary>
    /// Maps the slot's day and option to a reward through a fixed table in which later days offer
    /// larger amounts and more options. An option with no case for that day keeps the previous
    /// type, amount and label. Each slot's minOption and maxOption must match its day's cases: day
    /// 1 has options 0 and 1, and day 7 has options 0 to 8.
    /// </summary>
    public void RewardOptions()
    {

        switch (numbOfReward)
        {


            case 1:

                switch (options)
                {

                    case 0:

                        typeOfReward = 0;
                        quantityOfReward = 10;
                        quantityText.text = "X10";

                        break;
                    case 1:
                        typeOfReward = 0;
                        quantityOfReward = 15;
                        quantityText.text = "X15";

                        break;

                }

                break;

            case 2:

                switch (options)
                {

                    case 0:

                        typeOfReward = 0;
                        quantityOfReward = 20;
                        quantityText.text = "X20";

                        break;
                    case 1:
                        typeOfReward = 0;
                        quantityOfReward = 25;
                        quantityText.text = "X25";

                        break;

                }

                break;

            case 3:

                switch (options)
                {

                    case 0:

                        typeOfReward = 0;
                        quantityOfReward = 30;
                        quantityText.text = "X30";
                        break;
                    case 1:

                        // typeOfReward 2 pays item 1 after the minus one in CheckReward.
                        typeOfReward = 2;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;
                    case 2:

                        typeOfReward = 0;
                        quantityOfReward = 35;
                        quantityText.text = "X35";
                        break;

                }

                break;

            case 4:

                switch (options)
                {

                    case 0:

                        typeOfReward = 1;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;
                    case 1:

                        typeOfReward = 0;
                        quantityOfReward = 50;
                        quantityText.text = "X50";
                        break;
                    case 2:

                        typeOfReward = 2;
                        quantityOfReward = 2;
                        quantityText.text = "X2";
                        break;
                    case 3:

                        // typeOfReward 9 pays item 8 and is the highest sprite index used, so
                        // allSprites needs at least ten entries.
                        typeOfReward = 9;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                    case 4:

                        typeOfReward = 0;
                        quantityOfReward = 60;
                        quantityText.text = "X60";
                        break;

                }

                    break;

            case 5:

                switch (options)
                {

                    case 0:

                        typeOfReward = 1;
                        quantityOfReward = 2;
                        quantityText.text = "X2";
                        break;
                    case 1:

                        typeOfReward = 0;
                        quantityOfReward = 100;
                        quantityText.text = "X100";
                        break;
                    case 2:

                        typeOfReward = 3;
                        quantityOfReward = 2;
                        quantityText.text = "X2";
                        break;
                    case 3:

                        typeOfReward = 4;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                    case 4:

                            typeOfReward = 0;
                            quantityOfReward = 80;
                            quantityText.text = "X80";
                        break;

                    case 5:

                        typeOfReward = 2;
                        quantityOfReward = 3;
                        quantityText.text = "X3";
                        break;

                    case 6:

                        typeOfReward = 9;
                        quantityOfReward = 2;
                        quantityText.text = "X2";
                        break;


                }

                break;

            case 6:

                switch (options)
                {

                    case 0:

                        typeOfReward = 1;
                        quantityOfReward = 3;
                        quantityText.text = "X3";
                        break;
                    case 1:

                        typeOfReward = 0;
                        quantityOfReward = 120;
                        quantityText.text = "X120";
                        break;
                    case 2:

                        typeOfReward = 3;
                        quantityOfReward = 3;
                        quantityText.text = "X3";
                        break;
                    case 3:

                        typeOfReward = 4;
                        quantityOfReward = 2;
                        quantityText.text = "X2";
                        break;

                    case 4:

                        typeOfReward = 0;
                        quantityOfReward = 150;
                        quantityText.text = "X150";
                        break;

                    case 5:

                        typeOfReward = 2;
                        quantityOfReward = 4;
                        quantityText.text = "X4";
                        break;

                    case 6:

                        typeOfReward = 9;
                        quantityOfReward = 3;
                        quantityText.text = "X3";
                        break;

                    case 7:

                        // Types 6 and 7 appear only on days 6 and 7 and pay items 5 and 6.
                        typeOfReward = 6;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                    case 8:

                        typeOfReward = 7;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                }

                break;

            case 7:

                switch (options)
                {

                    case 0:

                        typeOfReward = 1;
                        quantityOfReward = 4;
                        quantityText.text = "X4";
                        break;
                    case 1:

                        typeOfReward = 0;
                        quantityOfReward = 200;
                        quantityText.text = "X200";
                        break;
                    case 2:

                        typeOfReward = 5;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;
                    case 3:

                        typeOfReward = 4;
                        quantityOfReward = 3;
                        quantityText.text = "X3";
                        break;

                    case 4:

                        typeOfReward = 0;
                        quantityOfReward = 200;
                        quantityText.text = "X200";
                        break;

                    case 5:

                        typeOfReward = 2;
                        quantityOfReward = 5;
                        quantityText.text = "X5";
                        break;

                    case 6:

                        typeOfReward = 9;
                        quantityOfReward = 4;
                        quantityText.text = "X4";
                        break;

                    case 7:

                        typeOfReward = 6;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                    case 8:

                        typeOfReward = 7;
                        quantityOfReward = 1;
                        quantityText.text = "X1";
                        break;

                }

                break;


        }

        // Runs after every case, so the icon always follows typeOfReward, even when the option
        // matched no case.
        rewardImage.sprite = allSprites[typeOfReward];

    }

}
