/*
 * Enlarged photo viewer. SetVisible shows or hides the image and its close button according to
 * `isVisible`. Start hides it, PhotoControl opens it and ClosSelectedImage hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoSelectedControl : MonoBehaviour
{
    private Image selectedImage;
    public bool isVisible;
    public GameObject closeImage;

    // Start is called before the first frame update
    private void Start()
    {
        selectedImage = GetComponent<Image>();
        isVisible = false;
        SetVisible();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetImage(Sprite selectedSprite)
    {
        selectedImage.sprite = selectedSprite;
    }

    public void SetVisible()
    {
        Color tmpColor = selectedImage.color;

        if (isVisible)
        {
            tmpColor.r = 1f;
            tmpColor.g = 1f;
            tmpColor.b = 1f;
            tmpColor.a = 1f;
            // Turning raycastTarget off when hidden stops the invisible image from catching clicks
            // meant for the thumbnails beneath it.
            selectedImage.raycastTarget = true;
            closeImage.SetActive(true);
        }
        else if (!isVisible)
        {
            tmpColor.r = 0f;
            tmpColor.g = 0f;
            tmpColor.b = 0f;
            tmpColor.a = 0f;
            selectedImage.raycastTarget = false;
            closeImage.SetActive(false);
        }

        selectedImage.color = tmpColor;
    }

    public void ClosSelectedImage()
    {
        isVisible = false;
        SetVisible();
    }
}
