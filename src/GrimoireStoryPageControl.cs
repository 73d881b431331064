using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
 public class GrimoireStoryPageControl : MonoBehaviour
{
    public TextAsset currentStoriesTitles;
    public string[] storyTitles;
    public List<Text> allStoryTitlesTexts;
    public int currentArc;
    public GrimoireStoryPartControl currentStoryPage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the text of the story titles
    /// </summary>
    /// <param name="titlesTextAsset">TextAsset with the stories.</param>
    /// <param name="arc">Arc pressed.</param>
    public void SetStoriesTitles(TextAsset titlesTextAsset, int arc){
        currentArc = arc;
        currentStoriesTitles = titlesTextAsset;

        if (currentStoriesTitles != null){

            // One title per line. A null asset keeps the previous titles.
            storyTitles = (currentStoriesTitles.text.Split('\n'));
        }

        // The loop runs over the title lines, so the asset must not have more lines than
        // allStoryTitlesTexts has entries. A trailing newline adds an empty last line.
        for (int i = 0; i < storyTitles.Length; i++){

            allStoryTitlesTexts[i].text = storyTitles[i];
        }
    }

    /// <summary>
    /// currentStory is 1-based, and SelectStoryArc subtracts one.
    /// </summary>
    public void SetStoryPart(int currentStory){
        currentStoryPage.SelectStoryArc(currentArc, currentStory);
    }   
}
