using UnityEngine;
using UnityEngine.UI;

public class FillBarControl : MonoBehaviour
{
    Image barImage;
    public float actualFill;

    // Start is called before the first frame update
    void Start()
    {
        barImage = GetComponent<Image>();
        barImage.fillAmount = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Image fill runs from 0 to 1; the bar starts empty in Start.
    /// </summary>
    public void FillImage(float fillAmount)
    {
        actualFill = fillAmount;
        barImage.fillAmount = actualFill;
    }
}
