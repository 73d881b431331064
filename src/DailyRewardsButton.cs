using UnityEngine;

public class DailyRewardsButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        CheckAvailable();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckAvailable()
    {

        // Stored value is 0-based; the reward button hides until the player reaches at least level
        // 3 in 1-based terms.
        int maxLevelAvailable = PlayerPrefs.GetInt("MaxLevelAvailable") + 1;

        if (maxLevelAvailable < 3)
        {

            this.gameObject.SetActive(false);

        }

    }

}
