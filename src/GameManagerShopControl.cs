/*
 * Switches between the shop's pop-ups and their tab buttons, and adds earned coins to the saved
 * "CurrentCoins" total. Start opens pop-up 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerShopControl : MonoBehaviour {

    public int currenPopUp;

    public GameObject[] arrayOfPopUps;

    public ChangePopUpButtonControl[] arrayOfButtons;

    public int currentCoins;
    public Text currentCoinsTxt;


    void Start () {

        SetPopUp(2);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetPopUp(int buttonSelected)
    {
        // Only the first three pop-ups and buttons are handled: the selected one is shown with
        // button sprite 1, the others hidden with sprite 0.
        for(int i= 0; i< 3; i++)
        {
            if (i == buttonSelected)
            {
                arrayOfPopUps[i].SetActive(true);
                arrayOfButtons[i].ChangeSprite(1);
            }
            else
            {
                arrayOfPopUps[i].SetActive(false);
                arrayOfButtons[i].ChangeSprite(0);
            }
        }
        currenPopUp = buttonSelected;

    }

    public void EarnCoins(int coinsToSave)
    {
        // The total is reread before adding, so 10 saved plus 5 stores 15 and shows "X15".
        currentCoins = PlayerPrefs.GetInt("CurrentCoins");
        currentCoins += coinsToSave;

        PlayerPrefs.SetInt("CurrentCoins", currentCoins);

        currentCoinsTxt.text = "X"+ currentCoins.ToString();

    }



}
