/*
 * Shows one part of a grimoire story arc as pages: each line of the chosen text asset is a page,
 * paired with a sprite whose index moves with the page. SelectStoryArc picks the text and sprites
 * for an arc and story. ChangePage then steps through them, and CheckArrowsActive shows or hides
 * the page arrows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrimoireStoryPartControl : MonoBehaviour
{
    [Header("Text Assets variables")]
    public List<TextAsset> arc1Stories;
    public List<TextAsset> arc2Stories;
    public TextAsset currentArcTextAsset;


    [Header("Show Text variables")]
    public string[] storyLines;
    public int currentArc;
    public int currentStorySelected;
    public int numbOfStoryPages;
    public int currentPage;
    public int numbOfLanguages;
    public Text storyText;

    [Header("Show Image variables")]
    public List<Sprite> arc1StoryImages;
    public List<Sprite> arc2StoryImages;
    //Start positions
    public List<int> arc1StoryImagesStartPositions;
    public List<int> arc2StoryImagesStartPositions;

    //Current sprites 
    public List<Sprite> currentArcStorySprites;

    public int startSpritePosition;
    public int currentImagePosition;
    public Image storyImage;


    [Header("Arrow variables")]
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject leftArrowChangePageContainer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Selects the story arc textAsset
    /// </summary>
    /// <param name="currentArc">Current arc.</param>
    /// <param name="currentStory">Current story.</param>
    public void SelectStoryArc(int currentArc, int currentStory){
        // Cleared first so sprites of an earlier arc are not left ahead of the new ones.
        currentArcStorySprites.Clear();

        currentStorySelected = currentStory;
        this.currentArc = currentArc;
        currentPage = 0;

        switch(currentArc){

            case 1:
                // Texts are stored per story with one asset per language: with 2 languages, story
                // 3 in language 1 uses index (3 - 1) * 2 + 1 = 5.
                currentArcTextAsset = arc1Stories[((currentStory - 1) * numbOfLanguages) + PlayerPrefs.GetInt("CurrentLanguage")];

                //Sets up the story images
                for (int i = 0; i < arc1StoryImages.Count; i++){

                    currentArcStorySprites.Add(arc1StoryImages[i]);
                }
                // Story numbers start at 1, so story 1 reads the first start position.
                startSpritePosition = arc1StoryImagesStartPositions[(currentStory - 1)];
                break;

            case 2:
                currentArcTextAsset = arc2Stories[((currentStory - 1) * numbOfLanguages) + PlayerPrefs.GetInt("CurrentLanguage")];

                //Sets up the story images
                for (int i = 0; i < arc2StoryImages.Count; i++)
                {

                    currentArcStorySprites.Add(arc2StoryImages[i]);
                }
                startSpritePosition = arc2StoryImagesStartPositions[(currentStory - 1)];
                break;
        }

        currentImagePosition = startSpritePosition;

        //Changes the image
        storyImage.sprite = currentArcStorySprites[currentImagePosition];

        if (currentArcTextAsset != null)
        {
            storyLines = (currentArcTextAsset.text.Split('\n'));
        }
        // Each line is one page, so numbOfStoryPages bounds currentPage in ChangePage and
        // CheckArrowsActive.
        numbOfStoryPages = storyLines.Length;
        
        
        //Checks the arrow availability
        CheckArrowsActive();

        // Direction 0 moves nothing, so this only shows page 0 with its start sprite.
        ChangePage(0);
    }

    public void ChangePage(int direction){
        
        // The sprite index moves with the page, so it stays at startSpritePosition + currentPage:
        // a start of 4 on page 2 shows sprite 6.
        if(direction == 1 && currentPage < numbOfStoryPages - 1){
            currentPage = currentPage + 1;
            currentImagePosition = currentImagePosition + 1;
        }

        // Steps past the first or last page are ignored, leaving the page and sprite as they are.
        if(direction == -1 && currentPage > 0){
            currentPage = currentPage - 1;
            currentImagePosition = currentImagePosition - 1;
        }
        CheckArrowsActive();

        //Changes the image
        storyImage.sprite = currentArcStorySprites[currentImagePosition];

        //Changes the text
        storyText.text = storyLines[currentPage];
    }

    /// <summary>
    /// Checks the arrow availability 
    /// </summary>
    private void CheckArrowsActive(){
        // The right arrow shows while a later page exists.
        if(currentPage < numbOfStoryPages - 1){
            rightArrow.SetActive(true);
        }else{

            rightArrow.SetActive(false);
        }

        // On the first page the left arrow gives way to leftArrowChangePageContainer, and on later
        // pages the reverse.
        if(currentPage > 0){
            
            leftArrow.SetActive(true);
            leftArrowChangePageContainer.SetActive(false);
        }else{

            leftArrow.SetActive(false);
            leftArrowChangePageContainer.SetActive(true);
        }

    }
}
