/*
 * Shows the claimed daily reward over a dark backdrop: Appear reveals both and plays the sound,
 * SetValues sets the icon and amount label, and Disappear hides both silently.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDailyRewardEarnContainer : MonoBehaviour
{

    public GameObject blackImage;

    public GameObject container;

    public Image earnRewardImage;

    public Text earnRewardQuantityText;

    public PlaySound playClip;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// DailyRewardContainer calls this after Appear, with the sprite and label its reward table
    /// chose.
    /// </summary>
    public void SetValues(Sprite rewardSprite, string quantity)
    {

        earnRewardImage.sprite = rewardSprite;

        earnRewardQuantityText.text = quantity;

    }

    public void Appear()
    {

        container.SetActive(true);

        blackImage.SetActive(true);

        playClip.PlayClip();

    }

    public void Disappear()
    {

        container.SetActive(false);

        blackImage.SetActive(false);

    }

}
