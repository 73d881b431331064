/*
 * Runs in Awake, before any Start. It reads the saved moment of day and girl name, then activates
 * the conversation for that moment within the current action's set for that girl. SaveImageWin
 * later marks as earned the photo chosen by AskForActionEarnedControl.
 */
using UnityEngine;

public class ConversationPerHourSelector : MonoBehaviour
{
    public int momentOfDay;
    private int hour;

    public int currentAction;
    public ConversationTimeContainer[] allLilithConversations;
    public ConversationTimeContainer[] allRouletteConversations;

    public string girlOwnName;
    public int numbOfPhoto;

    private void Awake()
    {
        // DoorHouseControl writes this as 1 to 3, and SelectConversation subtracts one to get an
        // index.
        momentOfDay = PlayerPrefs.GetInt("MomentOfDay");
        girlOwnName = PlayerPrefs.GetString("CurrentGirlPhoto");

        // Any other name activates no conversation.
        switch (girlOwnName)
        {
            case "Lilith":
                allLilithConversations[currentAction].SelectConversation(momentOfDay);
                break;

            case "Roulette":
                allRouletteConversations[currentAction].SelectConversation(momentOfDay);
                break;
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SaveImageWin()
    {
        girlOwnName = PlayerPrefs.GetString("CurrentGirlPhoto");
        numbOfPhoto = PlayerPrefs.GetInt("PhotoToSave");
        string photoToSearchTmp = girlOwnName + "Photo" + numbOfPhoto.ToString();
        // For example, "Lilith" with photo 2 writes 1 to "LilithPhoto2", the same key that
        // PhotoControl and AskForActionEarnedControl read.
        PlayerPrefs.SetInt(photoToSearchTmp, 1);
    }
}
