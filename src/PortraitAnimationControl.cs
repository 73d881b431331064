/*
 * Shows a portrait object and, unless it is flagged as temporary, sets the Animator integer
 * "NumbOfAnimation" to choose which animation plays.
 */
using UnityEngine;

public class PortraitAnimationControl : MonoBehaviour
{
    private Animator animPortrait;
    public int currentAnimation;
    public bool thisIsTmp;

    // Start is called before the first frame update
    void Start()
    {
        
        // Temporary portraits never fetch an Animator, which is why AppearPortrait also skips the
        // animator for them.
        if(!thisIsTmp){
            animPortrait = GetComponent<Animator>();
        }

        // Portraits start hidden until AppearPortrait activates them.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AppearPortrait(int numbOfAnimation){
        gameObject.SetActive(true);
        if(!thisIsTmp){
            animPortrait.SetInteger("NumbOfAnimation",numbOfAnimation);
            currentAnimation = numbOfAnimation;
        }
        
    }

    public void DisappearPortrait(){
        gameObject.SetActive(false);
    }
}
