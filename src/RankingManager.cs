/*
 * Exposes the most recently started instance through a static property and forwards score posts
 * and the leaderboard display to PlayGamesGameCenterScript.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour {
    
    public static RankingManager Instance { get; private set; }
    void Start () {
        // Assigned in Start, so Instance is not set by this object before its first frame.
        Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PostScore(long newScore)
    {
        PlayGamesGameCenterScript.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", newScore);

    }

    public void ShowLeaderboards()
    {
        PlayGamesGameCenterScript.ShowLeaderboardsUI();
    }
}
