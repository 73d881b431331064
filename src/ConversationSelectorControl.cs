using UnityEngine;

public class ConversationSelectorControl : MonoBehaviour
{


    public int currentLevel;
    public GameObject[] allConversations;

    public bool thisIsSpecialMap;

    // Start is called before the first frame update
    void Start()
    {
        if(!thisIsSpecialMap){
          // Saved levels count from 1, so level 3 selects allConversations[2]. The saved value
          // must be at least 1.
          currentLevel = PlayerPrefs.GetInt("CurrentLevel")-1;
        }else{
          currentLevel = PlayerPrefs.GetInt("CurrentSpecialLevel")-1;
        }
        

        SelectConversation();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SelectConversation(){
        allConversations[currentLevel].gameObject.SetActive(true);
    }
}
