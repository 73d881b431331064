using UnityEngine;

/// <summary>
/// A girl's portrait in a conversation: appears at a pose with an emotion, as
/// PortraitAnimationControl does with its animation.
/// </summary>
public class ConversationPortraitControl : MonoBehaviour
{
    private Animator animPortrait;
    public int currentPose;
    public int currentEmotion;

    void Awake()
    {
        animPortrait = GetComponent<Animator>();
    }

    public void AppearPortrait(int pose, int emotion)
    {
        gameObject.SetActive(true);
        animPortrait.SetInteger("NumbOfPose", pose);
        animPortrait.SetInteger("NumbOfAnimation", emotion);
        currentPose = pose;
        currentEmotion = emotion;
    }

    public void DisappearPortrait()
    {
        gameObject.SetActive(false);
    }
}
