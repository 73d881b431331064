/*
 * Posts the email and password typed into two UI input fields to a login endpoint and reacts to
 * the JSON reply. Login starts the SendLogin coroutine, which waits for the request and routes
 * failures to the AccountController on accountManager. A success code stores the returned id,
 * email and coin count in PlayerPrefs, credits the coins through gmShop and shows the synced
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginController : MonoBehaviour
{
    public GameObject accountManager;
    public GameObject correo;
    public GameObject password;
    public GameManagerShopControl gmShop;
    public string createURL = "https://game-server.example/api/login";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public void Login()
    {
        // Started by name, so renaming SendLogin would break this call without a compile error.
        StartCoroutine("SendLogin");
    }

    IEnumerator SendLogin()
    {
        WWWForm form = new WWWForm();
        // Only the email is lowercased; the password is sent exactly as typed.
        form.AddField("email", correo.GetComponent<UnityEngine.UI.InputField>().text.ToLower());
        form.AddField("password", password.GetComponent<UnityEngine.UI.InputField>().text);
        UnityEngine.Networking.UnityWebRequest download = UnityEngine.Networking.UnityWebRequest.Post(createURL, form);
        
        yield return download.SendWebRequest();
        
        if (download.isNetworkError || download.isHttpError)
        {
            accountManager.GetComponent <AccountController> ().ShowError("ERROR, NO SE PUDO CONECTAR CON EL SERVIDOR. INTÉNTALO DE NUEVO.");
        }
        else
        {
            LaravelResponse response = JsonUtility.FromJson<LaravelResponse>(download.downloadHandler.text);
            
            // Any code other than "000" is shown as a credentials error.
            if (response.codigoError != "000")
            {
                accountManager.GetComponent <AccountController> ().ShowError("ERROR, EL USUARIO Y CONTRASEÑA NO COINCIDEN. LOS CAMPOS NO PUEDEN ESTAR VACÍOS.");
            }
            else
            {
                PlayerPrefs.SetInt("Sincronizado", 1);
                PlayerPrefs.SetInt("PlayerID", response.resultado.id);
                PlayerPrefs.SetString("Email", response.resultado.email);
                PlayerPrefs.SetInt("Monedas", response.resultado.monedas);
                gmShop.EarnCoins(response.resultado.monedas);
                accountManager.GetComponent <AccountController> ().ShowSincronizado();
            }
        }
        download.Dispose();
    }
}
