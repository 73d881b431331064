using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A localized text: shows the entry of allTexts for CurrentLanguage (0 English, 1 Spanish,
/// 2 Japanese, 3 Portuguese), and again whenever the language changes.
/// </summary>
public class ApplicateChangeLanguage : MonoBehaviour
{
    public Text textToChange;
    public string[] allTexts;

    void Start()
    {
        ChangeLanguaje();
    }

    public void ChangeLanguaje()
    {
        textToChange.text = allTexts[PlayerPrefs.GetInt("CurrentLanguage")];
    }
}
