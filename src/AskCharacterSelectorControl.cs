/*
 * Selects the conversation for the current action, using the girl named in "CurrentGirlPhoto" and
 * the stored moment of day. SaveImageWin records a won photo as a PlayerPrefs flag set to 1.
 */
using System.Linq.Expressions;
using UnityEngine;

public class AskCharacterSelectorControl : MonoBehaviour
{
    public int momentOfDay;
    int hour;
    public int currentAction;
    public ConversationTimeContainer[] allLilithConversations;
    public ConversationTimeContainer[] allRouletteConversations;
    public string girlOwnName;
    public int numbOfPhoto;
    
     void Awake()
    {
        
        momentOfDay = PlayerPrefs.GetInt("MomentOfDay");
        girlOwnName = PlayerPrefs.GetString("CurrentGirlPhoto");
        
        // Names other than these two select no conversation.
        switch(girlOwnName)
        {
            case "Lilith":
                allLilithConversations[currentAction].SelectConversation(momentOfDay);
                break;
            case "Roulette":
                allRouletteConversations[currentAction].SelectConversation(momentOfDay);
                break;
        }
    }

    void Update()
    {

    }
     public void SaveImageWin()
    {
        girlOwnName = PlayerPrefs.GetString("CurrentGirlPhoto");
        numbOfPhoto = PlayerPrefs.GetInt("PhotoToSave");
        // Example: girl "Roulette" with photo 4 sets key "RoulettePhoto4" to 1.
        string NameForSave = girlOwnName + "Photo" +  numbOfPhoto.ToString();
        PlayerPrefs.SetInt(NameForSave,1);
    }
}
