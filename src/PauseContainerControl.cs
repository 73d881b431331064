/*
 * Fills the pause panel's level label and level name for the saved language. Start calls
 * ChangeLanguage, which picks the level-name asset and the "Level" prefix, or a fixed label and
 * name for the infinite level. Start then splits the asset into one name per line and shows the
 * entry for the current level from GameManagerLevelControl. CleanLevelConfigurationReference
 * removes the map scene's manager object when one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseContainerControl : MonoBehaviour
{

    public int currentLanguage;
    public TextAsset[] allLevelNames;
    public TextAsset levelNamesTxtArchive;
    public string[] levelNamesString;

    public Text levelNameTxt;

    public string levelString;
    public Text levelTxt;

    public GameManagerLevelControl gmLevel;

    public bool thisIsInfiniteLevel;
    public string infiniteLevelName;


    // Start is called before the first frame update
    void Start()
    {


        // Must run before the split, which reads the asset chosen here.
        ChangeLanguage();



        if (levelNamesTxtArchive != null)
        {
            levelNamesString = levelNamesTxtArchive.text.Split('\n');
        }
        if (!thisIsInfiniteLevel)
        {
            levelNameTxt.text = levelNamesString[gmLevel.currentLevel - 1];
            levelTxt.text = levelString + gmLevel.currentLevel.ToString();
        }
        else
        {
            levelTxt.text = levelString;
            levelNameTxt.text = infiniteLevelName;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ChangeLanguage()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        // Values outside 0 to 3 keep the Inspector values of the asset and the prefix.
        switch (currentLanguage)
        {
            case 0:
                levelNamesTxtArchive = allLevelNames[0];

                levelString = "Level ";

                break;
            case 1:
                levelNamesTxtArchive = allLevelNames[1];

                levelString = "Nivel ";

                break;
            case 2:
                levelNamesTxtArchive = allLevelNames[2];

                levelString = "レベル ";
                break;

            case 3:
                levelNamesTxtArchive = allLevelNames[3];

                levelString = "Nível ";

                break;
        }


        // Runs after the first switch, so for the infinite level these strings replace the prefix
        // set above.
        if (thisIsInfiniteLevel)
        {
            switch (currentLanguage)
            {
                case 0:
                    levelString = "Infinite level";
                    infiniteLevelName = "Welcome to the infinite level";
                    break;
                case 1:
                    levelString = "Nivel infinito";
                    infiniteLevelName = "Bienvenido al nivel infinito";
                    break;
                case 2:
                    levelString = "無限レベル";
                    infiniteLevelName = "無限レベルへようこそ";
                    break;
                case 3:
                    levelString = "Nível infinito";
                    infiniteLevelName = "Bem-vindo ao nível infinito";
                    break;
            }

        }
    }



    public void CleanLevelConfigurationReference()
    {
        // Nothing happens when no active object has this tag.
        GameObject tempGameManager = GameObject.FindGameObjectWithTag("GameManagerMapScene");
        if (tempGameManager != null)
        {
            Destroy(tempGameManager);
        }
    }


}
