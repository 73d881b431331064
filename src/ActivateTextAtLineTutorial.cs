/*
 * Chooses a dialogue text for the saved language and, when triggered, loads that text into the
 * shared TextBoxManagerTutorial along with its line range, portrait values and follow-up flags.
 * Start chooses the text first, because SendReloadTextBoxManager reads actualText. A first
 * dialogue sends itself one second after start; for any other dialogue, another caller must call
 * the send method.
 */
using UnityEngine.UI;
using UnityEngine;

public class ActivateTextAtLineTutorial : MonoBehaviour {

    public TextAsset[] arrayOfArchives;
    /// <summary>
    /// Only ChangeLanguaje assigns this. It stays null if the saved language is outside 0 to 2 and
    /// no valid text was chosen before.
    /// </summary>
    private TextAsset actualText;
    public int startLine;
    public int endLine;

    public TextBoxManagerTutorial textBoxManagerTmp;
    public bool destroyAfterActivate;

    //Languajes 0 -> English; 1-> Chinese; 2 -> Spanish
    public int currentLanguaje;
    public bool firstDialogue;

    //Portrait Image Variables
    public int portraitToSend;
    public int receptoToSelect;    
    public AppearPortraitImageControl portraitSendTmp;
    public bool finalActivateText;

    //Answer Variables
    public bool haveResponse;
    public int startAnswerText;

    //Change Sphere Movement
    public bool canChangeSphereMovement;
    public SphereTutorialControl sphereToChange;

    //Appear Object 
    public bool canAppearObject;
    public GameObject objectToAppear;

    //Create MiniGame
    public bool canAppearMiniGame;

    //Is last conversation
    public bool isLastConversation;

    [Header("Girls Variables")]
    public int portraitPoseToSend;
    public int portraitGirlToSend;
    public int portraitEmotionToSend;
    public bool isInvisibleGirl;
    // Use this for initialization
    void Start()
    {
        ChangeLanguaje();
        // Invoke finds the method by its name, so renaming SendReloadTextBoxManager silently stops
        // the first dialogue from opening.
        if (firstDialogue)
            Invoke("SendReloadTextBoxManager", 1f);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void SendReloadTextBoxManager() {
        textBoxManagerTmp.ReloadScript(actualText, portraitEmotionToSend, portraitGirlToSend, portraitPoseToSend);
        textBoxManagerTmp.isInvisibleGirl = isInvisibleGirl;

        //Rules for all textBoxDialogues
        textBoxManagerTmp.currentLine = startLine;
        textBoxManagerTmp.endAtLine = endLine;
        textBoxManagerTmp.EnabledTextBox();
        textBoxManagerTmp.haveResponse = haveResponse;
        textBoxManagerTmp.canChangeSphereMovement = canChangeSphereMovement;
        textBoxManagerTmp.sphereToChange = sphereToChange;
        textBoxManagerTmp.canAppearObject = canAppearObject;
        textBoxManagerTmp.objectToAppear = objectToAppear;
        textBoxManagerTmp.canAppearMiniGame = canAppearMiniGame;
        textBoxManagerTmp.isLastConversation = isLastConversation;

        // The answer set is only chosen for dialogues that have a response; otherwise
        // startAnswerText is ignored.
        if (haveResponse)
            textBoxManagerTmp.SetAnswerText(startAnswerText);

        // Destroy takes effect after the current frame, so every assignment above has already run.
        // The trigger object then disappears, so it can only fire once.
        if (destroyAfterActivate)
            Destroy(this.gameObject);

    }

    public void ChangeLanguaje() {
        //get the current language/Select the text document //Load from the PlayerPrefs
        currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");
        // GetInt returns 0 when the key was never saved, so a fresh install uses the first
        // archive.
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
            // Any other saved value keeps whichever text was chosen before.
            default:
                break;
        }
    }
}
