using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RememberItemsCanvasControl : MonoBehaviour
{
	public GameObject[] allMessages;


	// Start is called before the first frame update
	void Start()
    {
		// Every message starts hidden until Appear is called.
		Disappear();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void Appear()
	{
		// The messages are shown in order, one every second of real time, so this still runs while
		// timeScale is 0.
		StartCoroutine(PlayAnimations());

	}


	IEnumerator PlayAnimations()
	{
		int messageIndex = 0;

		while (messageIndex < allMessages.Length)
		{
			// The wait comes first, so even the first message appears after a one-second delay.
			yield return new WaitForSecondsRealtime(1f);

			allMessages[messageIndex].SetActive(true);

			messageIndex++;
		}

	}

	public void Disappear()		
	{
		for (int i = 0; i < allMessages.Length; i++)
		{
			allMessages[i].SetActive(false);
		}
	}
}
