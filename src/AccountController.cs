using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The account panel of the shop: shows the login's error, or that the account is synced.
/// </summary>
public class AccountController : MonoBehaviour
{
    public GameObject loginForm;
    public GameObject syncedPanel;
    public Text errorText;
    public Text emailText;

    void Start()
    {
        if (PlayerPrefs.GetInt("Sincronizado") == 1)
        {
            ShowSincronizado();
        }
    }

    public void ShowError(string message)
    {
        errorText.gameObject.SetActive(true);
        errorText.text = message;
    }

    public void ShowSincronizado()
    {
        errorText.gameObject.SetActive(false);
        loginForm.SetActive(false);
        syncedPanel.SetActive(true);
        emailText.text = PlayerPrefs.GetString("Email");
    }
}
