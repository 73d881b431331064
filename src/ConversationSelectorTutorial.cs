using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ConversationSelectorTutorial : MonoBehaviour {

    public int currentConversation;
    public GameObject[] allConversations;

    //Si es el segundo tutorial map, debo comprobar si es la primera vez que paso, si es la segunda, quito esta conversacion y los objetos que deba quitar
    public bool thisIsFirstTutorialMap;
    public List<GameObject> objectsToDisappear;

    public bool thisIsSecondTutorialMap;

    //Tutorial GameplayMap
    public bool thisIsTutorialGameplay;
    public bool canChangeTutorialGameplay;

	// Use this for initialization
	void Start () {
        // On the first map, once the second tutorial map is marked as passed (any non-zero value),
        // this selector and its listed objects are hidden.
        if (thisIsFirstTutorialMap)
        {
            int isPassed = PlayerPrefs.GetInt("TutorialMap2Passed");
            if (isPassed != 0)
            {
                this.gameObject.SetActive(false);
                for (int i = 0; i < objectsToDisappear.Count; i++)
                    objectsToDisappear[i].SetActive(false);
            }
        }

        // SelectConversation still runs when the object was deactivated just above, so the current
        // conversation is switched on either way.
        SelectConversation();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SelectConversation()
    {
        allConversations[currentConversation].gameObject.SetActive(true);
    }

    public void NextConversation() {

        // In gameplay mode the conversation does not advance here. The check uses the old flag, so
        // the call that switches into gameplay mode still advances one last time.
        if (!thisIsTutorialGameplay)
        {
            allConversations[currentConversation].gameObject.SetActive(false);
            currentConversation++;
            // There is no bounds check. Calling this while on the last conversation runs past the
            // end of allConversations.
            allConversations[currentConversation].gameObject.SetActive(true);
        }

        if (canChangeTutorialGameplay) {
            thisIsTutorialGameplay = true;
        }
            
    }

    /// <summary>
    /// Only arms the switch. The gameplay mode starts on the next NextConversation call.
    /// </summary>
    public void NextConversationByTouch()
    {
        canChangeTutorialGameplay = true;
    }
}
