using UnityEngine;

public class ChangeLanguageControl : MonoBehaviour
{
    public int languageValue;
    public ApplicateChangeLanguage[] changeLanguages;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SaveLanguageValue(){
        // Saved under CurrentLanguage, the key ActivateTextAtLine reads to pick its text file.
        PlayerPrefs.SetInt("CurrentLanguage", languageValue);

        for (int i = 0; i < changeLanguages.Length; i++)
        {
            changeLanguages[i].ChangeLanguaje();
        }
    }
}
