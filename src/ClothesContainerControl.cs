/*
 * Runs the clothes shop browser: it keeps the selected character and cloth indexes, shows one
 * character container at a time, and tells the description, sprite and buy panels to refresh.
 * OnEnable loads the saved selection and unlock limit from PlayerPrefs, and Start then hides every
 * container and reselects. Both navigation methods wrap their index around, recheck whether the
 * character is unlocked, then update the child panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothesContainerControl : MonoBehaviour {

    public List < CharacterClothsContainerControl> allCharacterGirlsContainer;
    public CharacterClothsContainerControl currentGirlContainer;

    public int currentClothSprite;
    public int numbOfClothesPerCharacter;
    public int currentGirl;
    public int maxCharacterAvailable;

    public Text characterNameText;

    public ChangeClothDescriptionControl clothDescription;
    public ChangeSpriteClothControl clothSprite;
    public BuyClothesControl buyClothesContainer;


    void Start () {
		
		for (int i = 0; i < allCharacterGirlsContainer.Count; i++)
        {
            allCharacterGirlsContainer[i].gameObject.SetActive(false);

        }

        bool canShow = CheckCharacterUnlock();
        SelectCurrentGirl(canShow);
    }
	
	// Update is called once per frame 
	void Update () {
		
	}


    /// <summary>
    /// A dir of 1 moves forward and -1 back, wrapping around; any other value changes no index but
    /// still reselects and refreshes. With 3 containers, currentGirl 2 and dir 1 gives 0.
    /// </summary>
    public void ChangeCurrentGirlContainer(int dir)
    {
        if (dir == 1)
        {
            if(currentGirlContainer != null)
            currentGirlContainer.gameObject.SetActive(false);

            currentGirl += 1;

            if(currentGirl >= allCharacterGirlsContainer.Count)
            {
                currentGirl = 0;
            }
        }

        if(dir == -1)
        {
            if (currentGirlContainer != null)
                currentGirlContainer.gameObject.SetActive(false);

            currentGirl -= 1;

            if(currentGirl < 0)
            {
                currentGirl = allCharacterGirlsContainer.Count-1;
            }
        }

        bool canShow = CheckCharacterUnlock();
        SelectCurrentGirl(canShow);
        // ChangeClothes runs after SelectCurrentGirl so it acts on the newly chosen container;
        // currentClothSprite is not reset, so the new character shows the same cloth index.
        currentGirlContainer.ChangeClothes();

        buyClothesContainer.CheckCurrentClothState();

    }

    /// <summary>
    /// Wraps currentClothSprite within 0 to numbOfClothesPerCharacter - 1; with 5 clothes, index 0
    /// and dir -1 gives 4.
    /// </summary>
    public void ChangeCurrentCloth(int dir)
    {

        if (dir == 1)
        {
            currentClothSprite += 1;

            if (currentClothSprite >=numbOfClothesPerCharacter)
            {
                currentClothSprite = 0;
            }
        }

        if (dir == -1)
        {
            currentClothSprite -= 1;

            if (currentClothSprite < 0)
            {
                currentClothSprite = numbOfClothesPerCharacter - 1 ;
            }
        }

        bool canShow = CheckCharacterUnlock();

        // Unlike character navigation, this does not reselect the container, so the character's
        // tint and name stay as they are.
        currentGirlContainer.ChangeClothes();
        UpdateClothDescription(canShow);

        UpdateClothSprite(canShow);

        buyClothesContainer.CheckCurrentClothState();
    }

    void SelectCurrentGirl(bool canShow)
    {
        // The chosen container is activated without hiding any other, so callers hide the previous
        // one first.
        currentGirlContainer = allCharacterGirlsContainer[currentGirl];
        currentGirlContainer.gameObject.SetActive(true);
        currentGirlContainer.SetCharacterState(canShow);

        if(canShow)
        characterNameText.text = currentGirlContainer.characterName;
        else
        characterNameText.text = "???";


        UpdateClothDescription(canShow);
        UpdateClothSprite(canShow);

    }

    public void UpdateClothDescription(bool canShow)
    {
        clothDescription.UpdateDescriptionText(canShow);
    }

    public void UpdateClothSprite(bool canShow)
    {
        clothSprite.UpdateClothSprite(canShow);
    }

    /// <summary>
    /// Characters are unlocked up to and including maxCharacterAvailable; with a maximum of 1,
    /// index 1 is shown and index 2 appears as "???".
    /// </summary>
    bool CheckCharacterUnlock()
    {
        if(currentGirl > maxCharacterAvailable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the saved selection is shown first and Start then hides
        // all containers and reselects. A saved index beyond the list would throw.
        // The character left shown when the panel closed is hidden first, otherwise two
        // containers stay active.
        if (currentGirlContainer != null)
            currentGirlContainer.gameObject.SetActive(false);

        currentGirl = PlayerPrefs.GetInt("CharacterSelected");
        maxCharacterAvailable = PlayerPrefs.GetInt("MaxCharacterUnlocked");
        bool canShow = CheckCharacterUnlock();

        SelectCurrentGirl(canShow);

    }




}
