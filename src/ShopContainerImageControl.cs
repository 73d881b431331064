using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopContainerImageControl : MonoBehaviour {

    public List<Sprite> allBGSprites;
    Image bgImage;

	// Use this for initialization
	void Start () {
        bgImage = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ChangeBGImage(int img)
    {
        // Fetched again here because OnEnable of other objects can call this before Start has run.
        bgImage = GetComponent<Image>();
        bgImage.sprite = allBGSprites[img];
    }
}
