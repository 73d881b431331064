using System.Collections.Generic;
using UnityEngine;

public class GrimoireArcButtonControl : MonoBehaviour
{
    public List<TextAsset> allStoriesTitles;
    private TextAsset storiesTitlesToSend;
    public GrimoireStoryPageControl storyTitlesPage; 
    /// <summary>
    /// GrimoireStoryButtonControl reads this arc back from the CurrentArc preference, not from this
    /// field.
    /// </summary>
    public int currentArc;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sends the titles to the grimoire story selection page.
    /// </summary>
    public void SendStoryTitles(){
        // CurrentLanguage indexes allStoriesTitles, so the list needs one asset per language in
        // language order. A missing key reads as 0.
        int currentLanguage;

        //Checks the current language
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");

        //Sets the current arc in level manager
        PlayerPrefs.SetInt("CurrentArc", currentArc);

        //Sends the story titles to the grimoire selection page
        storiesTitlesToSend = allStoriesTitles[currentLanguage];
        storyTitlesPage.SetStoriesTitles(storiesTitlesToSend, currentArc);
    }
}
