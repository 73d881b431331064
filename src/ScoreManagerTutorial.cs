/*
 * Spawns a floating score popup on a canvas for points earned. It places the popup left or right
 * depending on the sign of the given position, and shows the darkness multiplier while that power
 * is active.
 */
using UnityEngine;

[RequireComponent(typeof(GameManagerTutorial))]
public class ScoreManagerTutorial : MonoBehaviour {

    public GameObject scorePrefab;
    public Transform scoreCanvas;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddScore(int quantity, Vector2 pos)
    {
        GameObject newScoreToUse = Instantiate(scorePrefab);
        newScoreToUse.GetComponent<RectTransform>().SetParent(scoreCanvas);
        Vector2 posToUse = newScoreToUse.GetComponent<RectTransform>().anchoredPosition;
        // The popup is placed at x = 135 or -135 depending on the sign of the position.
        posToUse.Set((pos.x >= 0) ? 135 : -135, 0);
        newScoreToUse.GetComponent<RectTransform>().anchoredPosition = posToUse;
        // Resets the scale after parenting, because SetParent keeps the world scale and could
        // otherwise shrink or enlarge the popup under the canvas.
        newScoreToUse.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        int score = quantity;
        if (GetComponent<GameManagerTutorial>().darknessPower)
        {
            score = quantity * GetComponent<GameManagerTutorial>().darknessPowerMultiplicator;
            // The popup receives the base amount and the multiplier separately, for example 50 and
            // 2, rather than their product.
            newScoreToUse.GetComponent<ScoreFXs>().SetDarknessScore(quantity, GetComponent<GameManagerTutorial>().darknessPowerMultiplicator);
        }
        else {
            newScoreToUse.GetComponent<ScoreFXs>().SetScore(quantity);
        }
    }
}
