/*
 * A confirmation panel for buying an action with coins in the house conversation. Start fills the
 * strings for the stored language, reads the coin balance and builds the message. If coins
 * suffice, YesSelected deducts the price, saves it and flags the next text as the win. It then
 * closes the options through the answer container. Short of coins, it only closes the panel.
 * NoSelected closes the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class YesBuyActionControl : MonoBehaviour
{
    public int currentCoins;
    public int actionPrice;

    public PlaySound availableButtonSound;
    public PlaySound unavailableButtonSound;
    public PlaySound buyButtonSound;
    public OptionAnswersHouseControl answerContainer;
    public TextBoxManagerHouseControl currentTextBox;

    public Text infoText;
    public int currentLanguage;
    public string[] allStrings;

    void Start()
    {
        ChangeLanguaje();
        currentCoins = PlayerPrefs.GetInt("CurrentCoins");
        currentTextBox = FindObjectOfType(typeof(TextBoxManagerHouseControl)) as TextBoxManagerHouseControl;
        // allStrings needs five entries. Example: price 50 and 120 coins in English give "The
        // action costs 50 coins.", then the balance line and the question, on three lines.
        infoText.text =  allStrings[0] + actionPrice.ToString() + allStrings[1] + "\n" + allStrings[2] + currentCoins.ToString() + allStrings[3] + "\n" + allStrings[4] ;
    }

    void Update()
    {
        
    }
    public void YesSelected()
    {
        // A balance equal to the price is enough and leaves zero coins.
        if(currentCoins >= actionPrice)
        {
            currentCoins = currentCoins - actionPrice;
            // Saved at once, so the new balance survives the scene change that DisappearOptions
            // may start.
            PlayerPrefs.SetInt("CurrentCoins",currentCoins);
            answerContainer.SetWinText();
            this.gameObject.SetActive(false);
            answerContainer.DisappearOptions();
            buyButtonSound.PlayClip();
            availableButtonSound.PlayClip();
        }
        else
        {
            this.gameObject.SetActive(false);
            unavailableButtonSound.PlayClip();
        }
    }
        public void NoSelected()
    {
        this.gameObject.SetActive(false);
        availableButtonSound.PlayClip();
    }
    public void ChangeLanguaje()
    {
        // A missing key reads as 0, which is English. Values outside 0–3 leave allStrings as set
        // in the inspector.
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        switch (currentLanguage)
        {
            case 0:
                allStrings[0] = "The action costs ";
                allStrings[1] = " coins.";
                allStrings[2] = "Yo have ";
                allStrings[3] = " coins.";
                allStrings[4] = "Do you want to buy it?";
                break;
            case 1:
                allStrings[0] = "La acción cuesta ";
                allStrings[1] = " monedas.";
                allStrings[2] = "Tienes ";
                allStrings[3] = " monedas.";
                allStrings[4] = "¿Deseas comprarla?";
                break;
            case 2:
                allStrings[0] = "アクションコスト ";
                allStrings[1] = " コイン.";
                allStrings[2] = "あなたは持っている ";
                allStrings[3] = " コイン.";
                allStrings[4] = "あなたはそれを購入したいですか？";
                break;
            case 3:
                allStrings[0] = "A ação custa ";
                allStrings[1] = " moedas.";
                allStrings[2] = "Você tem ";
                allStrings[3] = " moedas.";
                allStrings[4] = "Você quer comprá-lo?";
                break;
        }
    }
}
