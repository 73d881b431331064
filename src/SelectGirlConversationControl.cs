/*
 * Keeps at most one portrait visible at a time, with -1 meaning that none has been shown yet.
 */
using UnityEngine;

public class SelectGirlConversationControl : MonoBehaviour
{
    public PortraitAnimationControl[] allPosiblePortraits;
    public int currentGirlSelected = -1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeGirl(int girl, int animationToSend){
        // The previous portrait is hidden even when the same girl is chosen again; she is then
        // shown again with the new animation.
        if(currentGirlSelected >= 0){
            allPosiblePortraits[currentGirlSelected].DisappearPortrait();
        }
        currentGirlSelected = girl;
        allPosiblePortraits[currentGirlSelected].AppearPortrait(animationToSend);
    }

    /// <summary>
    /// Requires an earlier ChangeGirl call, because while the index is still -1 the array access
    /// throws.
    /// </summary>
    public void ChangeCurrentGirlAnimation(int animationToSend){
        allPosiblePortraits[currentGirlSelected].AppearPortrait(animationToSend);
    }
}
