/*
 * On start, activates the first conversation if the current girl's photo numbered `numbOfPhoto`
 * has not been earned, and the second one otherwise. It also stores that number under
 * "PhotoToSave" so that a later win saves this photo.
 */
using UnityEngine;

public class AskForActionEarnedControl : MonoBehaviour
{
    public int momentOfDay;
    private int hour;
    public int currentAction;
    public GameObject[] allConversations;
    public ConversationPerHourSelector conversationContainer;
    public int numbOfPhoto;

    // Start is called before the first frame update
    private void Start()
    {
        int photoAvailableTmp = AskForImage();

        if (photoAvailableTmp == 0)
        {
            allConversations[0].SetActive(true);
        }
        else
        {
            allConversations[1].SetActive(true);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private int AskForImage()
    {
        string photoToSearchTmp = conversationContainer.girlOwnName + "Photo" + numbOfPhoto.ToString();
        // A key that was never written reads as 0, so a photo never earned counts as unavailable.
        int actionEarnedYetTmp = PlayerPrefs.GetInt(photoToSearchTmp);

        PlayerPrefs.SetInt("PhotoToSave", numbOfPhoto);

        return actionEarnedYetTmp;
    }
}
