/*
 * Advances the tutorial to its next conversation and then hides itself. This happens automatically
 * two seconds after start, or when an arrow or item action calls it.
 */
using UnityEngine;

public class SendNextTutorialDialogue : MonoBehaviour {

    public bool isWaitForActionArrow;
    public ConversationSelectorTutorial conversationTutorial;
    // Use this for initialization
    void Start () {
        if(!isWaitForActionArrow)
            Invoke("SendNextDialogue", 2f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SendNextDialogue() {
        conversationTutorial.NextConversation();
        Invoke("Disappear", 0.8f);
    }

    void Disappear() {
        this.gameObject.SetActive(false);
    }

    public void SendNextDialogueItems() {
        conversationTutorial.NextConversation();
        // Hides immediately, without the 0.8 s delay.
        Disappear();
    }

    
}
