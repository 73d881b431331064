using UnityEngine;

/// <summary>
/// Holds one conversation object per time slot.
/// </summary>
public class ConversationTimeContainer : MonoBehaviour
{
    public GameObject[] allConversations;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SelectConversation(int posConversation)
    {
        // Slot 1..3 maps to index 0..2.
        allConversations[posConversation - 1].SetActive(true);
    }
}
