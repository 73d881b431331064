using UnityEngine;
 
 public class SphereBehaviour : StateMachineBehaviour
{
    public SphereControl sphereControl;
    /// <summary>
    /// Static, so the flag is shared by every sphere. Entering this state on any sphere resets it
    /// to false for all of them.
    /// </summary>
    public static bool startDeath;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        sphereControl = animator.gameObject.GetComponent<SphereControl>();
        startDeath = false;
    }
}
