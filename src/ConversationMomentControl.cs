using UnityEngine;

public class ConversationMomentControl : MonoBehaviour
{
    public int momentOfConversation;
    public GameObject[] allConversations;

    // Start is called before the first frame update
    void Start()
    {
        // An unset ConversationMoment reads as 0, opening the first conversation. The value must
        // index allConversations.
        momentOfConversation = PlayerPrefs.GetInt("ConversationMoment");
        SelectConversation();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SelectConversation(){
        allConversations[momentOfConversation].gameObject.SetActive(true);
    }
}
