using UnityEngine;

public class ChangeBlackBGControl : MonoBehaviour {

    private SpriteRenderer spriteRend;
    public Sprite[] allSprites;
	// Use this for initialization
	void Start () {
        spriteRend = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The index must be within allSprites, and Start must already have run so spriteRend is set.
    /// </summary>
    public void ChangeSprite(int spriteIndex) {
        spriteRend.sprite = allSprites[spriteIndex];
    }
}
