using UnityEngine;
 
 public class SymbolBehaviour : StateMachineBehaviour
{
    public ScrollLayerManager scrollLayer;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looked up on each state entry. An object tagged ScrollLayer with a ScrollLayerManager
        // must exist, or this throws.
        scrollLayer = GameObject.FindGameObjectWithTag("ScrollLayer").GetComponent<ScrollLayerManager>();
        scrollLayer.GetComponent<AudioSource>().Play();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(scrollLayer.startTime == false){
            // normalizedTime passes 1 after the state has played one full cycle, and startTime is
            // set only once.
            if(stateInfo.normalizedTime > 1f){
                scrollLayer.startTime = true;
            }
        }
   
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Color tmpColor = scrollLayer.symbol.GetComponent<UnityEngine.UI.Image>().color;
        // Leaves the symbol fully opaque on exit while keeping its RGB.
        tmpColor.a = 1.0f;
        scrollLayer.symbol.GetComponent<UnityEngine.UI.Image>().color = tmpColor;
    }
}
