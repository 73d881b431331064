using UnityEngine;
using UnityEngine.UI;

public class SphereEffectivityControl : MonoBehaviour
{
    //indicates if current sphere is super effective or not effective, or is just normal, by change this, we will change the euler angle of the current image arrow
    public int effectivity;

    //to know what is the correspondig element of this sphere
    public int typeSphere;

    public Image arrowImage;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Codes outside 0 to 2 change only the stored value and leave the arrow as it was.
    /// </summary>
    public void SetEffectivity(int newEffectivity)
    {
        effectivity = newEffectivity;

        Color tmpColor = arrowImage.color;

        switch(effectivity)
        {
            //we have an effective atack in this sphere
            case 0:
                arrowImage.gameObject.SetActive(true);
                tmpColor.r = 0.2f;
                tmpColor.g = 0.7f;
                tmpColor.b = 1;
                arrowImage.color = tmpColor;
                // The negative y scale turns the arrow upside down, which sets the effective case
                // apart from the bad one.
                arrowImage.rectTransform.localScale = new Vector3(1.2f, -1.2f, 1.2f);
                break;

            //we have a normal atack in this sphere
            case 1:
                arrowImage.gameObject.SetActive(false);
                arrowImage.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;


            //we have a bad effectivity in this sphere
            case 2:
                arrowImage.gameObject.SetActive(true);
                tmpColor.r = 1;
                tmpColor.g = 0.7f;
                tmpColor.b = 0.2f;
                arrowImage.color = tmpColor;
                arrowImage.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
        }
    }
}
