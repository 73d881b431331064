/*
 * Opens the platform leaderboard screen, but only when an object tagged "RankingManager" is in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RankingButton : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }

	

	public void ClickRanking()
    {
        GameObject tempRankingManager = GameObject.FindGameObjectWithTag("RankingManager");
        if (tempRankingManager != null)
        {
            PlayGamesGameCenterScript.ShowLeaderboardsUI();
        }
    }

}
