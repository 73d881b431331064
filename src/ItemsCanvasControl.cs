/*
 * Shows and hides a canvas while freezing camera drag, and on showing it toggles tutorial blockers
 * from PlayerPrefs flags. The isItemCanvas and isInventory flags pick which blocker rules apply. A
 * missing key reads 0, which counts as not passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemsCanvasControl : MonoBehaviour
{
    public CameraDragControl cameraTmp;
    public bool canSendMoveCamera;
    public bool isInventory;
    public GameObject blockButtons;
    public SendNextTutorialDialogue arrowNextTutorialConversation;

    public bool isItemCanvas;
    public GameObject[] blockLevel1Buttons;

    void Start()
    {
        Disappear();
    }

  
    void Update()
    {
        
    }

    public void Appear()
    {
        this.gameObject.SetActive(true);
        // Camera drag is always locked here, but Disappear restores it only when canSendMoveCamera
        // is set.
        cameraTmp.canMoveCamera = false;

        if(isItemCanvas)
        {
            int tutorialMap2Passed = PlayerPrefs.GetInt("TutorialMap2Passed");

            

            // The level-1 blockers are switched on until the map 2 tutorial passes; nothing here
            // switches them off.
            if(tutorialMap2Passed == 0)
            {
                for(int i = 0; i < blockLevel1Buttons.Length; i++)
                {
                    blockLevel1Buttons[i].SetActive(true);
                }
            }
            
        }

        if (isInventory)
        {
            int tutorialPassedMap3 = PlayerPrefs.GetInt("TutorialMap3Passed");
            // Inventory blockers stay off once the map 3 tutorial passes. Before that they appear
            // only on level 2, which also advances the tutorial dialogue.
            if (tutorialPassedMap3 != 0)
            {
                blockButtons.gameObject.SetActive(false);
            }
            else
            {
                int currentLevel = PlayerPrefs.GetInt("CurrentLevel");
                if (currentLevel == 2)
                {
                    blockButtons.gameObject.SetActive(true);
                    arrowNextTutorialConversation.SendNextDialogueItems();
                }
                else
                {
                    blockButtons.gameObject.SetActive(false);
                }
            }
            
        }
    }

    public void Disappear()
    {
        this.gameObject.SetActive(false);

        if(canSendMoveCamera)
        {
            cameraTmp.canMoveCamera = true;
        }
    }
}
