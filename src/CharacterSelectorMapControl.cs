/*
 * Shows one character at a time from parallel lists of sprites, names and type icons, and lets the
 * player step through them with wrap-around. OnEnable loads the saved selection and the highest
 * unlocked index, then ChangeCharacterSprite(0) applies the locked or unlocked look without
 * moving. Stepping past the unlocked range shows a black silhouette and '???' and does not save
 * the choice. While the object is enabled, Update spins the highlight image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectorMapControl : MonoBehaviour
{
    public int currentCharacter;
    public int maxCharacterAvailable;
    public bool canShowCharacter;

    [Header("Character Sprites Variables")]

    public List<Sprite> allCharacterSprites;

    public Image characterImage;

    [Header("Character Names Variables")]

    public List<string> allCharacterNames;

    public Text characterNameText;

    [Header("Character Type Sprites Variables")]

    public List<Sprite> allCharacterTypeSprites;

    public Image characterTypeImage;

    [Header("Other Variables")]

    public GameObject brightImage;

    public float speedRotation;

    private bool canRotate;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (canRotate)
        {
            // The rotation is applied per frame without Time.deltaTime, so speedRotation is in
            // degrees per frame and the spin speed follows the frame rate.
            brightImage.transform.Rotate(new Vector3(0f, 0f, speedRotation));
        }

    }

    public void SetCharacterSprite(int character)
    {
        currentCharacter = character;

        // All three lists are indexed with the same value, so they must share one order and have
        // at least as many entries as allCharacterSprites.
        characterImage.sprite = allCharacterSprites[currentCharacter];

        characterNameText.text = allCharacterNames[currentCharacter];

        characterTypeImage.sprite = allCharacterTypeSprites[currentCharacter];


    }

    public void ChangeCharacterSprite(int dir)
    {

        if (dir == 1)
        {
            currentCharacter++;

            // Example with four sprites: stepping forward from index 3 wraps to 0, and stepping
            // back from 0 wraps to 3; a dir other than 1 or -1 leaves the index unchanged.
            if (currentCharacter > allCharacterSprites.Count - 1)
            {

                currentCharacter = 0;

            }

        }

        if (dir == -1)
        {
            currentCharacter--;

            if (currentCharacter < 0)
            {

                currentCharacter = allCharacterSprites.Count - 1;

            }

        }

        canShowCharacter = CheckCharacterUnlock();

        characterImage.sprite = allCharacterSprites[currentCharacter];
        characterTypeImage.sprite = allCharacterTypeSprites[currentCharacter];

        if (canShowCharacter)
        {

            characterNameText.text = allCharacterNames[currentCharacter];

            // Only unlocked characters are saved, so leaving the selector on a locked one keeps
            // the last unlocked choice stored.
            PlayerPrefs.SetInt("CharacterSelected", currentCharacter);

            // Only red, green and blue are changed, so the image keeps its alpha.
            Color imageColor = characterImage.color;
            imageColor.r = 1f;
            imageColor.g = 1f;
            imageColor.b = 1f;
            characterImage.color = imageColor;

            imageColor = characterTypeImage.color;
            imageColor.r = 1f;
            imageColor.g = 1f;
            imageColor.b = 1f;
            characterTypeImage.color = imageColor;

        }
        else
        {

            characterNameText.text = "???";

            Color imageColor = characterImage.color;
            imageColor.r = 0f;
            imageColor.g = 0f;
            imageColor.b = 0f;
            characterImage.color = imageColor;

            imageColor = characterTypeImage.color;
            imageColor.r = 0f;
            imageColor.g = 0f;
            imageColor.b = 0f;
            characterTypeImage.color = imageColor;

        }



    }

    bool CheckCharacterUnlock()
    {

        // Indices from 0 up to maxCharacterAvailable inclusive are unlocked; with
        // MaxCharacterUnlocked 2, index 3 is locked.
        if (currentCharacter > maxCharacterAvailable)
        {

            return false;

        }
        else
        {

            return true;

        }

    }

    private void OnEnable()
    {

        canRotate = true;

        currentCharacter = PlayerPrefs.GetInt("CharacterSelected");
        maxCharacterAvailable = PlayerPrefs.GetInt("MaxCharacterUnlocked");

        SetCharacterSprite(currentCharacter);

        ChangeCharacterSprite(0);


    }

    private void OnDisable()
    {

        canRotate = false;

    }

}
