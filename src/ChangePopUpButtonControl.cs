using UnityEngine;
using UnityEngine.UI;

public class ChangePopUpButtonControl : MonoBehaviour {

	private Image buttonTmp;
	public Sprite[] arraySprites;

	// Use this for initialization

	void Awake () {
		buttonTmp = GetComponent<Image> ();

	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The index must be within arraySprites.
	/// </summary>
	public void ChangeSprite(int spriteIndex)
	{
		buttonTmp.sprite = arraySprites [spriteIndex];
	}
}
