/*
 * Turns one effectivity arrow red and downward, green and upward, or hidden, from a value of -1, 1
 * or 0.
 */
using UnityEngine;
 using UnityEngine.UI;
 
 public class EffectivityArrowControl : MonoBehaviour
{
     /// <summary>
     /// Size of the arrow's vertical scale; it is negated for -1 to flip the arrow downward.
     /// </summary>
     public float scaleValue;
     private Image _img;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Changes the appereance of the arrow.
    /// </summary>
    /// <param name="effectivity">Effectivity.</param>
    public void ChangeAppereance(int effectivity){
        
        // Any value other than -1, 0 or 1 leaves the arrow active with its look unchanged.
        gameObject.SetActive(true);
        _img = GetComponent<Image>();

        // Both colours start as copies of the current colour so its alpha is kept.
        Color RedColor = _img.color;
        Color GreenColor = _img.color;
        RedColor.r = 1;
        RedColor.g = 0;
        RedColor.b = 0;
        
        GreenColor.r = 0;
        GreenColor.g = 1;
        GreenColor.b = 0;

        if(effectivity == 0){
            gameObject.SetActive(false);
        }

        if(effectivity == -1){
            _img.color = RedColor;
            transform.localPosition = new Vector3(transform.localPosition.x, -150f, transform.localPosition.z);
            transform.localScale = new Vector3(transform.localScale.x, -scaleValue, transform.localScale.z);
        }
        if(effectivity == 1){
            _img.color = GreenColor;
            transform.localPosition = new Vector3(transform.localPosition.x, -148, transform.localPosition.z);
            transform.localScale = new Vector3(transform.localScale.x, scaleValue, transform.localScale.z);

        }
    }
}
