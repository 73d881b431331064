/*
 * Fills the level info panel for a selected level. Awake loads the language-specific labels and
 * level names file, then splits the name files into lines. SetParameters is called from a level
 * button after that button writes its PlayerPrefs. It picks names by level number, chooses enemy,
 * boss and element sprites, formats the time limit and sets the tutorial blockers.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoContainerControl : MonoBehaviour
{
    [Header("Change Langauges Info")]
    public int currentLanguage;

    private string levelNameString;
    private string timeString;
    private string scoreString;
    private string turnsToAttackString;
    private string orbsToHabilityString;
    private string dontAttackString;
    private string minutesString;
    private string secondsString;
    private string timeRealValueString;

    [Header("Enemy Info")]
    public TextAsset enemyNamesTxtArchive;
    public string[] enemyNameLines;
    public Text currentEnemyNameTxt;
    public int enemyNameLineValue;

    public Image currentEnemySprite;
    public Sprite[] allEnemySprites;
    public Sprite[] allBossSprites;

    public int elementOfEnemy;
    public Image currentElementEnemySprite;
    public Sprite[] allEnemyElementSprites;

    public int turnsToEnemyAttack;
    public Text turnsToEnemyAttackTxt;

    [Header("Level Info")]
    public TextAsset[] allLevelNames;
    public TextAsset levelNamesTxtArchive;
    public string[] levelNameLines;
    public Text currentLevelNameTxt;
    public int levelNameLineValue;

    public Text numbOfLevelTxt;
    public int useEffectivityStats;

    public Text spheresToDestroyToHabilityTxt;
    public int spheresToDestroyToHability;

    [Header("Time Info")]
    public Text timeTxt;

    [Header("Score Info")]
    public Text scoreTxt;

    [Header("Effectivity Info")]
    public SphereEffectivityContainer effectivityContainer;

    [Header("Tutorial Variables")]
    public bool thisIsSpecialMapLevelInfo;
    public GameObject blockButtons;
    public GameObject blockButtons2;
    public int askForLoad;

    private void Awake()
    {
        // ChangeLanguaje runs first because it replaces levelNamesTxtArchive. For a language
        // outside 0–3, the inspector file stays and the labels stay null, which string
        // concatenation treats as empty.
        ChangeLanguaje();

        if (enemyNamesTxtArchive != null)
        {
            // Splitting only on '\n' leaves a trailing '\r' on each line of a file with Windows
            // line endings.
            enemyNameLines = enemyNamesTxtArchive.text.Split('\n');

        }

        if (levelNamesTxtArchive != null)
        {
            levelNameLines = levelNamesTxtArchive.text.Split('\n');

        }
    }

 
    void Update()
    {
        
    }

    public void SetParameters(int levelSelected, int typeOfEnemy, int rankOfEnemy, int time, int score, int enemyMovementsToAttack, int spheresToHability)
    {
        enemyNameLineValue = levelSelected - 1;
        levelNameLineValue = levelSelected - 1;

        // Ranks below 100 use regular sprites laid out five per rank, with types starting at 1:
        // the index is typeOfEnemy + 5 * rank - 1, so type 2 at rank 1 gives 6.
        if(rankOfEnemy - 100 < 0)
        {
            currentEnemySprite.sprite = allEnemySprites[typeOfEnemy + (5 * rankOfEnemy) - 1] ;
            currentEnemySprite.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
        }
        
        // Ranks from 100 up index the boss sprites by rank - 100 at native size. Only 100 and 101
        // get a set scale; other ranks keep the current one.
        if(rankOfEnemy - 100 >= 0)
        {
            currentEnemySprite.sprite = allBossSprites[rankOfEnemy - 100];
            currentEnemySprite.SetNativeSize();
            if(rankOfEnemy- 100 == 0)
            {
                currentEnemySprite.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            }

            if(rankOfEnemy - 100 == 1)
            {
                currentEnemySprite.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
            }
        }
        
        currentEnemyNameTxt.text = enemyNameLines[enemyNameLineValue];
        currentLevelNameTxt.text = levelNameLines[levelNameLineValue];

        elementOfEnemy = typeOfEnemy;
        // Element sprites are indexed by typeOfEnemy - 1, so types start at 1.
        currentElementEnemySprite.sprite = allEnemyElementSprites[elementOfEnemy - 1];

        numbOfLevelTxt.text = levelNameString + levelSelected.ToString();

        CalculateTime(time);
        timeTxt.text = timeString + timeRealValueString;

        scoreTxt.text = scoreString + score.ToString();

        spheresToDestroyToHability = spheresToHability;
        spheresToDestroyToHabilityTxt.text = orbsToHabilityString + spheresToDestroyToHability.ToString();

        // Both flags come from PlayerPrefs rather than parameters, so the caller must store them
        // first.
        useEffectivityStats = PlayerPrefs.GetInt("UseEffectivityStats");
        effectivityContainer.SetEffectivity();

        int canAttack = PlayerPrefs.GetInt("CanEnemyAttack");
        
        if(canAttack != 0)
        {
            turnsToEnemyAttack = enemyMovementsToAttack;
            turnsToEnemyAttackTxt.text = turnsToAttackString + turnsToEnemyAttack.ToString();
        }
        else
        {
            turnsToEnemyAttackTxt.text = turnsToAttackString + dontAttackString;
        }

        // The special map panel skips the blockers. Otherwise blockButtons hides once the map 2
        // tutorial passes and is never shown here. blockButtons2 shows only for level 2, and only
        // before the map 3 tutorial passes.
        if (!thisIsSpecialMapLevelInfo)
        {
            askForLoad = PlayerPrefs.GetInt("TutorialMap2Passed");
            if (askForLoad != 0)
            {
                blockButtons.gameObject.SetActive(false);
            }

            if (levelSelected != 2)
            {
                blockButtons2.gameObject.SetActive(false);
            }
            else
            {
                askForLoad = PlayerPrefs.GetInt("TutorialMap3Passed");
                if (askForLoad != 0)
                {
                    blockButtons2.gameObject.SetActive(false);
                }
                else
                {
                    blockButtons2.gameObject.SetActive(true);
                }

            }

        }
        
    }

    public void CalculateTime(int time)
    {
        // Formats the time as two-digit minutes and seconds: 125 gives 02:05 and 600 gives 10:00.
        // At 100 minutes or more, all digits print.
        int minutes = time / 60;
        int seconds = time % 60;

        if(minutes < 10)
        {
            minutesString = "0" + minutes.ToString("0");
        }
        else
        {
            minutesString = minutes.ToString("0");
        }


        if(seconds < 10)
        {
            secondsString = "0" + seconds.ToString("0");
        }
        else
        {
            secondsString = seconds.ToString("0");
        }
        timeRealValueString = minutesString + ":" + secondsString;
    }

    public void ChangeLanguaje()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
       

        // Each language index also selects the level names file at the same index in
        // allLevelNames.
        switch(currentLanguage)
        {
            case 0:
                levelNamesTxtArchive = allLevelNames[0];
                levelNameString = "LEVEL ";
                timeString = "TIME: ";
                scoreString = "ENERGY: ";
                turnsToAttackString = "Enemy Turns: ";
                orbsToHabilityString = "Orbs For Your Skill: ";
                dontAttackString = "Doesn't attack";
                break;

            case 1:
                levelNamesTxtArchive = allLevelNames[1];
                levelNameString = "NIVEL ";
                timeString = "TIEMPO: ";
                scoreString = "ENERGÍA: ";
                turnsToAttackString = "TURNOS ENEMIGO: ";
                orbsToHabilityString = "ORBES PARA TU HABILIDAD: ";
                dontAttackString = "NO ATACA";
                break;

            case 2:
                levelNamesTxtArchive = allLevelNames[2];
                levelNameString = "レベル ";
                timeString = "時間: ";
                scoreString = "エネルギー： ";
                turnsToAttackString = "敵のシフト: ";
                orbsToHabilityString = "あなたの能力のためのオーブ: ";
                dontAttackString = "それは攻撃しない";
                break;

            case 3:
                levelNamesTxtArchive = allLevelNames[3];
                levelNameString = "NÍVEL ";
                timeString = "TEMPO: ";
                scoreString = "ENERGIA:: ";
                turnsToAttackString = "Turnos inimigos: ";
                orbsToHabilityString = "Orbs para sua habilidade: ";
                dontAttackString = "Não ataca";
                break;

        }
    }
}
