/*
 * Sets up the level map. In Awake it restores normal time, unblocks the map buttons once the first
 * tutorial is passed on the normal map, loads level progress and refreshes the coin and roulette
 * labels. Start clears the equipped flags of items 1 to 8 and totals all stars. UpdateCoins and
 * UpdateIntents are the refresh points that the reward and shop scripts call after changing stored
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerMapControl : MonoBehaviour
{

    public int currentLevelNormal;
    public int maxLevelAvailableNormal;

    public int currentLevelSpecial;
    public int maxLevelAvailableSpecial;

    public List<GameObject> miniGameSymbolList;

    public int currentCoins;

    public Text coinsTxt;

    public int currentRouletteIntens;

    public Text rouletteIntentsTxt;

    public int allStartsEarned;

    public Text allStarsTxt;

    public int typeOfMap;

    public RouletteContainerControl rouletteContainer;

    public BuyContainerMapControl coinsForBuy;

    public bool thisIsSpecialMapManager;

    public int askForLoad;

    public GameObject blockButtons;

    private void Awake()
    {
        // Forces normal speed on entering the map, whatever value the time scale had before.
        Time.timeScale = 1;

        if (!thisIsSpecialMapManager)
        {

            askForLoad = PlayerPrefs.GetInt("TutorialMap1Passed");

            if (askForLoad != 0)
            {

                blockButtons.gameObject.SetActive(false);

            }

        }

        currentLevelNormal = PlayerPrefs.GetInt("CurrentLevel");

        // One is added to the stored value, so a missing key, which reads as 0, gives 1.
        maxLevelAvailableNormal = PlayerPrefs.GetInt("MaxLevelAvailable") + 1;

        currentLevelSpecial = PlayerPrefs.GetInt("CurrentSpecialLevel");

        maxLevelAvailableSpecial = PlayerPrefs.GetInt("MaxSpecialLevelAvailable") + 1;

        UpdateCoins();

        UpdateIntents();


    }

    // Start is called before the first frame update
    void Start()
    {

        for (int i = 1; i <= 8; i++)
        {

            string itemName = "Item" + i.ToString() + "Equiped";

            // Equipped flags are cleared each time the map starts, so items equipped earlier do
            // not carry over.
            PlayerPrefs.SetInt(itemName, 0);

        }

        CalculateAllStars();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ResetLevel()
    {

        PlayerPrefs.SetInt("CurrentLevel", 0);
        PlayerPrefs.SetInt("MaxLevelAvailable", 0);

    }

    public void UpdateCoins()
    {

        currentCoins = PlayerPrefs.GetInt("CurrentCoins");

        coinsTxt.text = "X" + currentCoins.ToString();

        // Also refreshes the buy pop-up's cached coin count, so a purchase checks against the
        // latest total.
        coinsForBuy.GetNumbOfCoins();

    }

    public void UpdateIntents()
    {

        currentRouletteIntens = PlayerPrefs.GetInt("RouletteIntents");

        // The label adds rouletteContainer.freeDayIntent to the stored count, so it can show more
        // than RouletteIntents holds.
        rouletteIntentsTxt.text = "X" + (currentRouletteIntens + rouletteContainer.freeDayIntent).ToString();

    }

    void CalculateStars()
    {

        // Example: MaxLevelAvailable 4 gives maxLevelAvailableNormal 5, so keys Level1Stars to
        // Level6Stars are read; missing keys add 0.
        for (int i = 1; i <= maxLevelAvailableNormal+1; i++)
        {

            string levelStarsName = "Level" + i.ToString() + "Stars";

            allStartsEarned = allStartsEarned + PlayerPrefs.GetInt(levelStarsName);

        }

        allStarsTxt.text = "X" + allStartsEarned.ToString();

    }

    void CalculateSpecialStars()
    {

        for (int i = 1; i <= maxLevelAvailableSpecial + 1; i++)
        {

            string levelStarsName = "SpecialLevel" + i.ToString() + "Stars";

            // Adds onto the total from CalculateStars without resetting it, so after
            // CalculateAllStars the label shows normal and special stars combined.
            allStartsEarned = allStartsEarned + PlayerPrefs.GetInt(levelStarsName);

        }

        allStarsTxt.text = "X" + allStartsEarned.ToString();

    }

    void CalculateAllStars()
    {

        CalculateStars();

        CalculateSpecialStars();

    }

}
