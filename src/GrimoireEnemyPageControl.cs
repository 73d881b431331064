using UnityEngine;
using UnityEngine.UI;
 
 public class GrimoireEnemyPageControl : MonoBehaviour
{
    private int currentLanguage;
    public string[] namesLines;
    public string[] descriptionLines;
    public Sprite[] allEnemySprites;
    public TextAsset allEnemyNamesTextAsset;
    public TextAsset[] allEnemyDescriptions;
    private TextAsset currentDescriptionTextAsset;
    public Image currentEnemyImage;
    public Text currentEnemyName;
    public Text currentEnemyDescription;
    public EffectivityArrowContainerControl arrowsContainer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    /// <summary>
    /// pos indexes the sprites, the name lines and the description assets alike, so all three must
    /// list enemies in the same order.
    /// </summary>
    public void ShowEnemyDescription(int pos){
        CheckLanguage();
        currentEnemyImage.sprite = allEnemySprites[pos];
        currentEnemyImage.SetNativeSize();

        //To adjust the Benevola sprite
        if (pos != 7){
            // The sprite is set to native size first and then scaled. Index 7 uses a smaller
            // scale.
            currentEnemyImage.gameObject.transform.localScale = new Vector2(.45f, .45f);
        }else{
            currentEnemyImage.gameObject.transform.localScale = new Vector2(.35f, .35f);
        }
        

        //Sets the title of the enemy
        if(allEnemyNamesTextAsset != null){
            // One name per line. With no asset, the previous namesLines is reused. Splitting on
            // '\n' alone leaves a trailing '\r' on lines saved with CRLF endings.
            namesLines = (allEnemyNamesTextAsset.text.Split('\n'));
        }
        currentEnemyName.text = namesLines[pos];

        //Sets the description of the enemy depending on the language
        currentDescriptionTextAsset = allEnemyDescriptions[pos];
        if (currentDescriptionTextAsset != null)
        {
            descriptionLines = (currentDescriptionTextAsset.text.Split('\n'));
        }
        // Each description asset holds one line per language, indexed by CurrentLanguage.
        currentEnemyDescription.text = descriptionLines[currentLanguage];
    }

    private void CheckLanguage()
    {

        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
    }

    /// <summary>
    /// Sets up the arrows showing the power elements effectivity against the selected enemy.
    /// </summary>
    /// <param name="enemyType">Enemy type.</param>
    public void SetArrowEffectivies(int enemyType){
        arrowsContainer.SetEffectivities(enemyType);
    }
}
