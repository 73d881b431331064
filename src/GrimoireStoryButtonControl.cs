using UnityEngine;
using UnityEngine.UI;

public class GrimoireStoryButtonControl : MonoBehaviour
{
    public int storyPartValue;
    public GrimoireCanvasControl grimoireCanvas;
    public GrimoireStoryPageControl grimoireStoryPage;
    public PlaySound availableButtonSound;
    public PlaySound unavailableButtonSound;
    public Text storyPartText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Runs on every enable, so the label follows the arc chosen before the page opens. It only
    /// ever sets "???", so an unlocked label keeps whatever text it already has.
    /// </summary>
    void OnEnable(){

        SetTextDescription();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Appears the page showing that part of the story
    /// </summary>
    public void AppearStory(){

        //Reads the current arc from a PP
        int currentArc;
        currentArc = PlayerPrefs.GetInt("CurrentArc");

        string storyName;
        int unlocked;
        // Builds a key such as Arc1StoryButton3 for arc 1, part 3. SetTextDescription builds the
        // same key, and the two must stay identical.
        storyName = "Arc" + currentArc.ToString() + "StoryButton" + storyPartValue.ToString();
        //Check if this story part has been unlocked
        unlocked = PlayerPrefs.GetInt(storyName);

        //Appears the page
        if (unlocked == 1){
            // Only a stored 1 counts as unlocked. 8 is the index of the story page in the canvas's
            // allGrimoirePages.
            availableButtonSound.PlayClip();
            grimoireStoryPage.SetStoryPart(storyPartValue);
            grimoireCanvas.ChangePage(8);
        }
        else{
            unavailableButtonSound.PlayClip();

        }
    }

    /// <summary>
    /// Sets the text description depending if the story button has been unlocked or not
    /// </summary>
    private void SetTextDescription(){
        //Reads the current arc from a PP
        int currentArc;
        currentArc = PlayerPrefs.GetInt("CurrentArc");

        //Checks if the button is unlocked
        string storyName;
        int unlocked;
        storyName = "Arc" + currentArc.ToString() + "StoryButton" + storyPartValue.ToString();
        //Check if this story part has been unlocked
        unlocked = PlayerPrefs.GetInt(storyName);

        if (unlocked != 1){
            storyPartText.text = "???";
        }

    }
}
