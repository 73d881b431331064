/*
 * Fills and shows a pop-up with the stars, and optionally a cloth, needed for a special level, and
 * stops camera dragging while it is open. Each SetRequeriments overload sets the text, places its
 * containers at fixed positions from positionsPosibilities and turns the overlay objects on.
 * Disappear hides them all and frees the camera; Start calls it so the pop-up begins hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class RequirementsSpecialLevelPopUp : MonoBehaviour
{
    public bool haveRequiredCloth;

    //cloth to show in the UI
    public Sprite[] allLilithClothesSprites;
    public Sprite[] allRouletteClothesSprites;

    /// <summary>
    /// Index into the sprite array picked by the character code; it must be below that array's
    /// length.
    /// </summary>
    public int currentCloth;
    public Image currentClothImage;

    public int requiredStars;
    public Text starsRequiredText;


    /// <summary>
    /// Index 0 places the stars alone; indexes 1 and 2 place the stars and the cloth when both are
    /// shown.
    /// </summary>
    public Vector3[] positionsPosibilities;

    public GameObject starsContainer;
    public GameObject clothesContainer;
    public GameObject blackImage;

    public GameObject yesButton;

    public GameObject othersContainer;

    public CameraDragControl cameraTmp;

    // Start is called before the first frame update
    void Start()
    {
        Disappear();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stars-only form: the clothes container is not touched, so it stays hidden only if Disappear
    /// ran before.
    /// </summary>
    public void SetRequeriments(int stars, bool requiredCloth)
    {
        requiredStars = stars;
        starsRequiredText.text = "X" + requiredStars.ToString();

        haveRequiredCloth = requiredCloth;

        starsContainer.transform.localPosition = positionsPosibilities[0];

        starsContainer.gameObject.SetActive(true);
        blackImage.gameObject.SetActive(true);
        yesButton.gameObject.SetActive(true);
        othersContainer.gameObject.SetActive(true);


        cameraTmp.canMoveCamera = false;

    }

    public void SetRequeriments(int stars, bool requiredCloth, int cloth, int characterCloth)
    {
        requiredStars = stars;
        starsRequiredText.text = "X" + requiredStars.ToString();

        haveRequiredCloth = requiredCloth;

        currentCloth = cloth;

        // Code 1 picks from the Lilith sprites and 2 from the Roulette sprites; any other code
        // leaves the previous sprite shown.
        switch(characterCloth)
        {
            //LILITH
            case 1:
                currentClothImage.sprite = allLilithClothesSprites[currentCloth];
                break;

            //ROULETTE
            case 2:
                currentClothImage.sprite = allRouletteClothesSprites[currentCloth];
                break;
        }

        starsContainer.transform.localPosition = positionsPosibilities[1];
        clothesContainer.transform.localPosition = positionsPosibilities[2];

        starsContainer.gameObject.SetActive(true);
        clothesContainer.gameObject.SetActive(true);
        blackImage.gameObject.SetActive(true);

        yesButton.gameObject.SetActive(true);
        othersContainer.gameObject.SetActive(true);

        cameraTmp.canMoveCamera = false;

    }

    public void Disappear()
    {
        starsContainer.gameObject.SetActive(false);
        clothesContainer.gameObject.SetActive(false);
        blackImage.gameObject.SetActive(false);

        yesButton.gameObject.SetActive(false);
        othersContainer.gameObject.SetActive(false);

        cameraTmp.canMoveCamera = true;
    }
}
