using UnityEngine;

public class ActivateTextAtLine : MonoBehaviour
{
    // Objeto de texto donde estan todas las lineas para dialogos de los personajes
    public TextAsset[] arrayOfArchives;
    private TextAsset actualText;
    //Numero de fila donde inicia el fragmento de dialogo que se quiere mostar
    public int startLine;
    //Numero de fila donde termina el fragmento de dialogo que se quiere mostar
    public int endLine;
    public TextBoxManagerControl textBoxManagerTmp;
    //Bool para destruir el objeto
    public bool destroyAfterActivate;

    public int currentLanguaje;
    //Definir si el dialogo a activar es el primero de la escena
    public bool firstDialogue;

    public int portraitToSend;
    public int receptoToSelect;
    public AppearPortraitImageControl portraitSendTmp;

    public bool finalActivateText;

    public bool haveResponse;
    public int startAnswerText;

    // Start is called before the first frame update
    void Start()
    {
        ChangeLanguaje();

        if(firstDialogue){
            // Runs after a one-second delay. The call is made by method name, so renaming
            // SendReloadTextBoxManager silently stops the first dialogue.
            Invoke("SendReloadTextBoxManager", 1.0f);
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The line range is set after ReloadScript and before the box is enabled. With
    /// destroyAfterActivate set, this object removes itself, so it fires only once.
    /// </summary>
    public void SendReloadTextBoxManager(){
        textBoxManagerTmp.ReloadScript(actualText, portraitToSend, receptoToSelect);

        textBoxManagerTmp.currentLine = startLine;
        textBoxManagerTmp.endAtLine = endLine;
        
        textBoxManagerTmp.EnabledTextBox();
        textBoxManagerTmp.haveResponse = haveResponse;
        if(haveResponse){
            textBoxManagerTmp.SetAnswerText(startAnswerText);
        }
        
        if(destroyAfterActivate){
            Destroy(gameObject);
        }
    }

    public void ChangeLanguaje(){

        // An unset key reads as 0, so the first file is the default. Any value outside 0–2 leaves
        // actualText as it was.
        currentLanguaje = PlayerPrefs.GetInt("CurrentLanguage");

        switch(currentLanguaje){
            case 0:
                actualText = arrayOfArchives[0];
                break;
            case 1:
                actualText = arrayOfArchives[1];
                break;
            case 2:
                actualText = arrayOfArchives[2];
                break;
        }

    }
}
