/*
 * Drives one level button on the map. Start hides or labels the button, sets its animator state
 * from the unlock progress held by GameManagerMapControl, and fills its stars from PlayerPrefs. A
 * press runs CheckForAvailable, which applies tutorial gates and unlock rules and calls
 * VariablesSaved when the level may start. That method opens the item canvas, writes this button's
 * inspector values to PlayerPrefs and fills the shared level info panel. typeOfLevel 0 uses the
 * normal level count, 1 uses star and cloth requirements, and a levelToLoad equal to levelInfinite
 * takes its own path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonControl : MonoBehaviour
{
    public int levelToLoad;
    public Text levelIndicator;
    public LoadingControl chargeLevel;
    public PlaySound availableSound;
    public PlaySound unavailableSound;
    private Image buttonTmp;
    public GameManagerMapControl gmMap;
    private Animator levelButtonAnimator;

    [Header("Enemy Variables")]
    public int rankOfEnemy;
    public int phaseOfEnemy;
    public int difficultyOfEnemy;
    public int typeOfEnemy;
    public int enemyMovementsForPower;
    public int enemyCanAttack;

    [Header("Win Request Variables")]
    public int scoreToWin;
    public float timeForReachLevel;

    [Header("Stars Variables")]
    public string starsPref;
    public int starsEarned;
    public StarsContainerControl starsContainer;

    [Header("Coins To Earn Variables")]
    public int coinsLevel;
 
    [Header("Habilities Variables")]
    public int numbOfSpheresToPower;
    
    [Header("Efectivity Variables")]
    public int useEffectivityStats;

    [Header("Conversation Variables")]
    public int spriteOfConversation;
    public int spriteOfConversationAfterGameplay;
    public int haveInitialConversation;
    public int haveFinalConversation;

    [Header("Minigame Variables")]
    public float timeForMinigame;
    public List<GameObject> miniGameSymbolList;

    public LevelInfoContainerControl levelInfo;

    public ItemsCanvasControl itemCanvas;

    [Header("Special World variables")]
    public int typeOfLevel;
    public int numbOfNecesaryStars;
    public bool requiredCloth;
    public int characterRequiredClothIndex;
    public string characterRequiredCloth;
    public int whichClothRequired;
    public RequirementsSpecialLevelPopUp popUpRequierements;

    [Header("Tutorial Variables")]
    public ConversationSelectorTutorial tutorialConversation;
    public int askForLoad;
    public GameObject[] objectsOfLevel2ToAppear;
    public LoadingControl chargeTutorialLevel;
    
    [Header("Unlock Player Prefs Variables")]
    public bool canUnlockPlayerPrefs;
    public List<string> prefsToUnlock;

    [Header("Gameplay variables")]
    public int numSpheresToAdd = 2;
    public int movementToAddSpheres = 2;
    /// <summary>
    /// A levelToLoad equal to this value marks the infinite-mode button.
    /// </summary>
    private int levelInfinite = 777;

    void Start()
    {
        levelButtonAnimator = this.GetComponent<Animator>();
        if(levelToLoad == levelInfinite)
        {
            // The stored value plus one is the highest level reached, and the button hides below
            // 3; for example, a stored 1 gives 2 and hides it.
            int maxLevelReached = PlayerPrefs.GetInt("MaxLevelAvailable") + 1;

            if(maxLevelReached < 3)
            {
                this.gameObject.SetActive(false);
            }
   
        }
        
        // The infinite button stops here, before its label, image, appearance and stars are set.
        if(levelToLoad == levelInfinite)
        {
            return;
        }
        
        levelIndicator.text = levelToLoad.ToString();
       buttonTmp = this.GetComponent<Image>();
        SetButtonAppearance();
        
        // Normal and special levels read different star keys; any other typeOfLevel shows no
        // stars.
        if(typeOfLevel == 0)
        {
            FillStars();
        }

        if(typeOfLevel == 1)
        {
            FillSpecialStars();
        }
    }

    void Update()
    {
        
    }

    public void CheckForAvailable()
    {
        // Level 1 does nothing until the map 1 tutorial passes. It ignores presses while
        // TutorialMap2Passed is 1, map 3 is not passed and the normal maximum is exactly 2. While
        // map 2 is not passed, it advances the tutorial conversation and then continues to the
        // normal unlock check below.
        if(levelToLoad == 1)
        {
            int tutorialMap1Passed = PlayerPrefs.GetInt("TutorialMap1Passed");

            if(tutorialMap1Passed == 0)
            {
                return;
            }

            askForLoad = PlayerPrefs.GetInt("TutorialMap2Passed");
            int tutorialMap3Passed = PlayerPrefs.GetInt("TutorialMap3Passed");
            if (askForLoad == 1 && tutorialMap3Passed == 0 && gmMap.maxLevelAvailableNormal == 2)
            {
                return;
            }

            if(askForLoad == 0)
            {
                tutorialConversation.NextConversation();
            }
        }

        // Level 2 is blocked until the map 2 tutorial passes. After that, while map 3 is not
        // passed and level 2 has been reached, its extra objects are shown before the unlock
        // check.
        if (levelToLoad == 2)
        {
            int tutorialMap2Passed = PlayerPrefs.GetInt("TutorialMap2Passed");

            if(tutorialMap2Passed != 0)
            {
                int tutorialMap3Passed = PlayerPrefs.GetInt("TutorialMap3Passed");
                if (tutorialMap3Passed == 0 && gmMap.maxLevelAvailableNormal >= 2)
                {
                    for(int i = 0; i < objectsOfLevel2ToAppear.Length; i++)
                    {
                        objectsOfLevel2ToAppear[i].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                return;
            }
            
        }

        // The infinite branch stores its effectivity flag and stops and destroys the object named
        // BGMusic. It then loads the tutorial scene while TutorialInfinitePassed is 0, and the
        // regular scene otherwise. It does not return, so the typeOfLevel checks below still run.
        if(levelToLoad == levelInfinite)
        {
            PlayerPrefs.SetInt("UseEffectivityStats", useEffectivityStats);
            availableSound.PlayClip();
            GameObject.Find("BGMusic").GetComponent<AudioSource>().Stop();
            DestroyImmediate(GameObject.Find("BGMusic"));
            int tutorialPlayed = PlayerPrefs.GetInt("TutorialInfinitePassed");
            if (tutorialPlayed == 0)
            {
                chargeTutorialLevel.ActivateLoadingCanvas();
            }
            else
            {
                chargeLevel.ActivateLoadingCanvas();
            }
            
        }

        if(typeOfLevel == 0)
        {
            // A normal level starts when the normal maximum is at least its number; for example, a
            // maximum of 5 with level 6 plays the unavailable sound.
            if (gmMap.maxLevelAvailableNormal >= levelToLoad)
            {
                VariablesSaved();
            }

            else if (gmMap.maxLevelAvailableNormal < levelToLoad)
            {
                unavailableSound.PlayClip();
            }

           
        }

        if(typeOfLevel == 1)
        {
            // A special level needs enough total stars and, when requiredCloth is set, the key
            // <character>Cloth<n> equal to 1. Failing either plays the unavailable sound and fills
            // the requirements popup, which gets cloth details only when a cloth is required.
            if(gmMap.allStartsEarned >= numbOfNecesaryStars)
            {
                if (requiredCloth)
                {
                    string prefName = characterRequiredCloth + "Cloth" + whichClothRequired.ToString();
                    int clothOn = PlayerPrefs.GetInt(prefName);
                    if(clothOn == 1)
                    {
                        VariablesSaved();
                        // On success, the required cloth number is also written to
                        // <character>ClothEquiped.
                        string equipClothpref = characterRequiredCloth + "ClothEquiped";
                        PlayerPrefs.SetInt(equipClothpref, whichClothRequired);
                    }
                    else
                    {
                        unavailableSound.PlayClip();
                        popUpRequierements.SetRequeriments(numbOfNecesaryStars, requiredCloth, whichClothRequired, characterRequiredClothIndex);
                    }
                }
                else if (!requiredCloth)
                {
                    VariablesSaved();
                }

            }
            else if(gmMap.allStartsEarned < numbOfNecesaryStars)
            {
                if (requiredCloth)
                {
                    unavailableSound.PlayClip();
                    popUpRequierements.SetRequeriments(numbOfNecesaryStars, requiredCloth, whichClothRequired, characterRequiredClothIndex);

                }
                else if (!requiredCloth)
                {
                    unavailableSound.PlayClip();
                    popUpRequierements.SetRequeriments(numbOfNecesaryStars, requiredCloth);

                }
            }
        }  
    }

    private void VariablesSaved()
    {
        // The item canvas opens before any key is written; the prefsToUnlock keys are set next.
        itemCanvas.Appear();
        UnlockPlayerPrefs();
       

            // Normal and special levels record their number under separate keys.
            if(typeOfLevel == 0)
            {
                PlayerPrefs.SetInt("CurrentLevel", levelToLoad);
            }
            else if(typeOfLevel == 1)
            {
                PlayerPrefs.SetInt("CurrentSpecialLevel", levelToLoad);
            }

            PlayerPrefs.Save();

            availableSound.PlayClip();
            PlayerPrefs.SetFloat("TimeForLevel", timeForReachLevel);
            PlayerPrefs.SetInt("RankOfEnemy", rankOfEnemy);
            PlayerPrefs.SetInt("PhaseOfEnemy", phaseOfEnemy);
            PlayerPrefs.SetInt("DifficultyOfEnemy", difficultyOfEnemy);
            PlayerPrefs.SetInt("TypeOfEnemy", typeOfEnemy);
            PlayerPrefs.SetInt("ScoreToWin", scoreToWin);
            // ConversationMoment is reset to 0 on every level start.
            PlayerPrefs.SetInt("ConversationMoment", 0);
            PlayerPrefs.SetInt("EnemyMovements", enemyMovementsForPower);
            PlayerPrefs.SetInt("SpheresToPower", numbOfSpheresToPower);
            PlayerPrefs.SetInt("UseEffectivityStats", useEffectivityStats);
            PlayerPrefs.SetInt("CoinsLevel", coinsLevel);
            PlayerPrefs.SetInt("CanEnemyAttack", enemyCanAttack);
            PlayerPrefs.SetInt("SpriteConversation", spriteOfConversation);
            PlayerPrefs.SetInt("SpriteConversationAfterGameplay", spriteOfConversationAfterGameplay);
            PlayerPrefs.SetFloat("TimeForMiniGame", timeForMinigame);
            PlayerPrefs.SetInt("HaveInitialConversation", haveInitialConversation);
            PlayerPrefs.SetInt("HaveFinalConversation", haveFinalConversation);
            PlayerPrefs.SetInt("NumSpheresToAdd", numSpheresToAdd);
            PlayerPrefs.SetInt("MovementToAddSpheres", movementToAddSpheres);
            PlayerPrefs.SetInt("TypeOfMap", gmMap.typeOfMap);
        // gmMap receives this button's list instance itself, not a copy.
        gmMap.miniGameSymbolList = miniGameSymbolList;
            // The time limit is truncated to whole seconds for the panel, so 90.7 shows as 90. By
            // this point UseEffectivityStats and CanEnemyAttack are already written, and the panel
            // reads them back.
            levelInfo.SetParameters(levelToLoad, typeOfEnemy, rankOfEnemy, (int)timeForReachLevel, scoreToWin, enemyMovementsForPower, numbOfSpheresToPower);
          

    }


    public void SetButtonAppearance()
    {


        Color color = buttonTmp.color;

        // Locked buttons get no trigger and keep the animator's default state. The unlock rules
        // match those in CheckForAvailable, without the popup.
        if(typeOfLevel == 0)
        {
            if (gmMap.maxLevelAvailableNormal >= levelToLoad)
            {
                levelButtonAnimator.SetTrigger("isActive");
            }

            else if (gmMap.maxLevelAvailableNormal < levelToLoad)
            {
            }

            buttonTmp.color = color;

        }

        if (typeOfLevel == 1)
        {
            if(gmMap.allStartsEarned >= numbOfNecesaryStars)
            {
                if(!requiredCloth)
                {
                    levelButtonAnimator.SetTrigger("isActive");
                }
                else
                {
                    string prefName = characterRequiredCloth + "Cloth" + whichClothRequired.ToString();
                    int clothOn = PlayerPrefs.GetInt(prefName);
                    if(clothOn == 1)
                    {
                        levelButtonAnimator.SetTrigger("isActive");
                    }
                    else
                    {
                    }
                }
                
            }
            else if(gmMap.allStartsEarned < numbOfNecesaryStars)
            {
            }
            buttonTmp.color = color;
        }
    }

    public void FillStars()
    {
        // A level with no saved key reads 0 stars.
        starsPref = "Level" + levelToLoad.ToString() + "Stars";
        starsEarned = PlayerPrefs.GetInt(starsPref);
        starsContainer.FillStars(starsEarned);
    }

    public void FillSpecialStars()
    {
        starsPref = "SpecialLevel" + levelToLoad.ToString() + "Stars";
        starsEarned = PlayerPrefs.GetInt(starsPref);
        starsContainer.FillStars(starsEarned);
    }

    private void UnlockPlayerPrefs()
    {
        // Each listed key is set to 1 when the level starts.
        for(int i = 0; i < prefsToUnlock.Count; i++)
        {
            PlayerPrefs.SetInt(prefsToUnlock[i], 1);
        }
    }
}
