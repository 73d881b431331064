/*
 * Derives the moment of day from the local clock in Awake and selects the matching conversation
 * for the current action. SaveImageWin later unlocks the photo that this action and moment map to.
 */
using UnityEngine;

public class AsksSelectorControl : MonoBehaviour
{
    public int momentOfDay;
    int hour;
    public int currentAction;
    public ConversationTimeContainer[] allConversations;
    void Awake()
    {
        hour = System.DateTime.Now.Hour;
        // Hours 0–7 give 1, 8–15 give 2 and 16–23 give 3; Hour is always 0–23, so exactly one
        // branch matches.
        if (hour >= 0 && hour < 8)
        {
            momentOfDay = 1; 
        }
        else if (hour >= 8 && hour < 16)
        {
            momentOfDay = 2; 
        }
        else if (hour >= 16 && hour < 24)
        {
            momentOfDay = 3;
        }
        allConversations[currentAction].SelectConversation(momentOfDay);
    }

    void Update()
    {

    }
    public void SaveImageWin()
    {
        // There are three photos per action. Example: action 2 at moment 3 gives "LilithPhoto9".
        string photoID = "LilithPhoto" + (currentAction * 3 + momentOfDay).ToString();
        PlayerPrefs.SetInt(photoID,1);
    }

}
