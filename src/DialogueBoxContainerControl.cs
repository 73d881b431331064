using UnityEngine;

/// <summary>
/// The dialogue text box: shows the name plate of the girl who speaks.
/// </summary>
public class DialogueBoxContainerControl : MonoBehaviour
{
    public GameObject[] allEmisors;

    public void SelectEmisor(int girl)
    {
        for (int i = 0; i < allEmisors.Length; i++)
        {
            allEmisors[i].SetActive(i == girl);
        }
    }
}
