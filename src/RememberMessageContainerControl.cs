/*
 * Shows a reminder message and the matching item sprite for a random item index, using one text
 * line per item from the asset for the saved language.
 */
using UnityEngine;
using UnityEngine.UI;

public class RememberMessageContainerControl : MonoBehaviour
{


	public TextAsset[] arrayOfArchives;
	private TextAsset actualText;
	public string[] textLines;
	public int currentLanguaje;

	public Text messageText;
	public int currentItem;
	public Sprite[] itemsSprites;
	public Image itemImage;
	public Image[] allGirlImages;

	// Start is called before the first frame update
	void Start()
    {
		// Gives 0 to 6, which indexes both textLines and itemsSprites.
		currentItem = Random.Range(0, 7);
		
		ChangeLanguaje();
		if (actualText != null)
		{
			textLines = actualText.text.Split('\n');
		}

		messageText.text = textLines[currentItem];
		itemImage.sprite = itemsSprites[currentItem];
	}

    // Update is called once per frame
    void Update()
    {
        
    }

	public void ChangeLanguaje()
	{
		currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");
		// Only languages 0 to 2 are handled. Any other value leaves actualText null, so the split
		// is skipped.
		switch (currentLanguaje)
		{
			case 0:
				actualText = arrayOfArchives[0];
				break;
			case 1:
				actualText = arrayOfArchives[1];
				break;
			case 2:
				actualText = arrayOfArchives[2];
				break;
		}
	}

}
