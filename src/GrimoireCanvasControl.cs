/*
 * Shows and hides the grimoire over a black background and swaps which page is visible, keeping
 * the shown page in currentGameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrimoireCanvasControl : MonoBehaviour
{
    public List<GameObject> allGrimoirePages;
    public Animator blackBGAnimator;
    public GameObject currentGameObject;
    public GameObject grimoirePageImage;
    public GameObject closeButton;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public void Appear(){
        blackBGAnimator.gameObject.SetActive(true);
        blackBGAnimator.SetBool("isDisappear", false);
        grimoirePageImage.gameObject.SetActive(true);
        allGrimoirePages[0].gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);

        // ChangePage and Disappear hide currentGameObject, so Appear must run before them.
        currentGameObject = allGrimoirePages[0];
    }

    /// <summary>
    /// Page indexes count from the first entry of allGrimoirePages, which Appear always opens on.
    /// </summary>
    public void ChangePage(int page){
        currentGameObject.gameObject.SetActive(false);
        allGrimoirePages[page].gameObject.SetActive(true);
        currentGameObject = allGrimoirePages[page];
    }

    public void Disappear(){
        // The background object is not deactivated here; only the animator's isDisappear flag is
        // set.
        blackBGAnimator.SetBool("isDisappear", true);
        grimoirePageImage.gameObject.SetActive(false);
        currentGameObject.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
    }
}
