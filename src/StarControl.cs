/*
 * UI star that hides itself in Awake; Appear shows it again, and FillStar also sets its image fill
 * to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarControl : MonoBehaviour
{
    Image starImage;

    void Awake()
    {
        starImage = GetComponent<Image>();

        gameObject.SetActive(false);
    }

    void Update()
    {
        
    }

    public void FillStar()
    {
        gameObject.SetActive(true);
        starImage.fillAmount = 1;
    }

    public void Appear()
    {
        gameObject.SetActive(true);
    }
}
