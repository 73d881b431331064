/*
 * Fills the defeat screen's labels with the coins earned, time spent and score passed to
 * SetValues, then shows the defeat text object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefeatCanvasControl : MonoBehaviour
{
	public Text coinsEarnedText;
	public Text scoreText;
	public Text timeSpentText;
	public GameObject defeatTxt;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void SetValues(int coinsEarned, string time, float currentScore)
	{
		// Coins are shown with an X prefix, so 12 becomes "X12".
		coinsEarnedText.text = "X" + coinsEarned.ToString();
		timeSpentText.text = time;
		scoreText.text = currentScore.ToString();

		defeatTxt.SetActive(true);
	}
}
