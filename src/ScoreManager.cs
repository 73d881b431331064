/*
 * Shows floating score popups on a canvas and, in infinite mode, keeps the running total on
 * screen. Start finds and shows the ScoreInfinite text only when the GameManagerControl is in
 * infinite mode. Both AddScore overloads then spawn a popup, apply the darkness multiplier and add
 * the result to InfiniteManager.totalScore when that text is set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GameManagerControl))]
public class ScoreManager : MonoBehaviour {
    
    public GameObject scorePrefab;
    public Transform scoreCanvas;

    // Infinite GameMode
    public GameObject infiniteScore;    

	void Start () {
		// Looks the child up by name; if it is absent, infiniteScore keeps whatever was set in the
		// inspector.
		if (GetComponent<GameManagerControl>().infiniteMode && scoreCanvas.Find("ScoreInfinite") != null) {
			infiniteScore = scoreCanvas.Find ("ScoreInfinite").gameObject;
			infiniteScore.SetActive (true);
			infiniteScore.GetComponent<Text> ().text = "0";
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Adds the score.
    /// </summary>
    /// <param name="quantity">Quantity.</param>
    /// <param name="pos">Position.</param>
    public void AddScore(int quantity, Vector2 pos)
    {
        GameObject newScore = Instantiate(this.scorePrefab);
        newScore.GetComponent<RectTransform>().SetParent(this.scoreCanvas);
        Vector2 newPos = newScore.GetComponent<RectTransform>().anchoredPosition;
        // Only the sign of pos.x is used: the popup goes to x = 135 for x >= 0, otherwise to -135,
        // always at y = 0.
        newPos.Set(pos.x >= 0f ? 135 : -135, 0f);
        newScore.GetComponent<RectTransform>().anchoredPosition = newPos;
        // SetParent keeps world position by default, which can change local scale, so scale is set
        // back to 1.
        newScore.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        int tmpScore = quantity;
        // During darkness the total gets quantity times the multiplier, for example 10 * 2 = 20,
        // while the popup gets both numbers separately to display them.
        if (GetComponent<GameManagerControl>().darknessPower) {
            tmpScore = quantity * GetComponent<GameManagerControl>().darknessPowerMultiplicator;
            newScore.GetComponent<ScoreFXs> ().SetDarknessScore (quantity, GetComponent<GameManagerControl> ().darknessPowerMultiplicator);
        } else {
            newScore.GetComponent<ScoreFXs> ().SetScore (quantity);
        }

        // The total is only tracked when the infinite score text is set; otherwise just the popup
        // appears.
        if (infiniteScore != null) {
			GetComponent<InfiniteManager> ().totalScore += tmpScore;
			infiniteScore.GetComponent<Text> ().text = GetComponent<InfiniteManager> ().totalScore.ToString ();
		}
    }

    /// <summary>
    /// Adds the score.
    /// </summary>
    /// <param name="quantity">Quantity.</param>
    /// <param name="pos">Position.</param>
    public void AddScore(int quantity, Vector2 pos,int effectivity)
    {
        // Same steps as the two-argument overload, except that effectivity is passed on to
        // ScoreFXs.
        GameObject newScore = Instantiate(this.scorePrefab);
        newScore.GetComponent<RectTransform>().SetParent(this.scoreCanvas);
        Vector2 newPos = newScore.GetComponent<RectTransform>().anchoredPosition;
        newPos.Set(pos.x >= 0f ? 135 : -135, 0f);
        newScore.GetComponent<RectTransform>().anchoredPosition = newPos;
        newScore.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        int tmpScore = quantity;
        if (GetComponent<GameManagerControl>().darknessPower) {
            tmpScore = quantity * GetComponent<GameManagerControl>().darknessPowerMultiplicator;
            newScore.GetComponent<ScoreFXs> ().SetDarknessScore (quantity, GetComponent<GameManagerControl> ().darknessPowerMultiplicator,effectivity);
        } else {
            newScore.GetComponent<ScoreFXs> ().SetScore (quantity,effectivity);
        }

        if (infiniteScore != null) {
            GetComponent<InfiniteManager>().totalScore += tmpScore;
			infiniteScore.GetComponent<Text> ().text = GetComponent<InfiniteManager> ().totalScore.ToString ();
		}
    }
}
