using UnityEngine;
using UnityEngine.UI;

public class AppearPortraitImageControl : MonoBehaviour
{


    private Image portraitImage;
    
    public Sprite[] allPortraits;

    /// <summary>
    /// The Image is cached and then the object hides itself. numberOfPortrait must index
    /// allPortraits.
    /// </summary>
    private void Awake() {
        portraitImage = GetComponent<Image>();
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AppearPortrait(int numberOfPortrait){
        gameObject.SetActive(true);
        portraitImage.sprite = allPortraits[numberOfPortrait];
    }

    public void DisappearPortrait(){
        gameObject.SetActive(false);
    }
}
