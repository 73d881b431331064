using UnityEngine;
using UnityEngine.UI;

public class WinCanvasControl : MonoBehaviour
{
	public Text coinsEarnedText;
	public Text scoreText;
	public Text timeSpentText;

	/// <summary>
	/// The coin count gets an "X" prefix, as on the defeat canvas.
	/// </summary>
	public void SetValues(int coinsEarned, string time, float currentScore)
	{
		coinsEarnedText.text = "X" + coinsEarned.ToString();
		timeSpentText.text = time;
		scoreText.text = currentScore.ToString();
	}
}
