/*
 * Prepares a level before play by reading its settings and the player's equipped items from
 * PlayerPrefs and writing them into GameManagerControl and the power bar. SetLevelValues reads
 * each ItemN key and then sets it to 0, so an equipped item applies to one level start. Start
 * copies the results into gmTmp and loads the star record for the map type. It also reads the
 * level number from "CurrentLevel" or "CurrentSpecialLevel", depending on "TypeOfMap".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerLevelControl : MonoBehaviour
{
    float timeForLevel;
    public float defaultTimeForLevel = 100f;
    public int currentLevel;
    public int scoreToWin;
    public int enemyMovementsForPower;
    public int canEnemyAttack;
    public int numSpheresToAdd = 2;
    public int movementToAddSpheres = 2;
    public int numbOfSpheresToPowerToRest;
    public BarFillPowersControl barFillPowerContainer;
    public int beginActivatePower;
    public float multiplyScore;
    public int restOneTypeSphere;
    public int canEnemyAttackLevel = 0;
    public int sphereToRest;
    public float timeForMinigame;
    public CircleManager miniGame;
    public GameManagerControl gmTmp;
    [Header("Stars Variables")]
    public string currentLevelStars;
    public int starsEarned;
    public int coinsForLevel;
    public int typeOfMap;
    // Start is called before the first frame update
    void Start()
    {
        // GetFloat returns 0 for a missing key, so without a stored level time nothing is applied
        // and gmTmp keeps its inspector values.
        if (PlayerPrefs.GetFloat("TimeForLevel") > 0f)
        {
            SetLevelValues();

            gmTmp.timeForLevel = timeForLevel;
            gmTmp.scoreToWin = scoreToWin;
            gmTmp.movementToActivateEnemyPower = enemyMovementsForPower;
            gmTmp.canEnemyAttack = canEnemyAttack;
            gmTmp.multiplyItemScore = multiplyScore;
            barFillPowerContainer.numbOfSpheresToPower = numbOfSpheresToPowerToRest;
            gmTmp.restOneTypeOfSphere = restOneTypeSphere;
            gmTmp.canEnemyAttackLevel = canEnemyAttackLevel;
            gmTmp.numSpheresToAdd = numSpheresToAdd;
            gmTmp.movementsToAddSpheres = movementToAddSpheres;
            gmTmp.typeOfMap = typeOfMap;

            if(beginActivatePower != 0)
            {
                // Integer Random.Range excludes the upper bound, so this picks one of the five
                // power types, 0 to 4, to start with a filled bar.
                int randomPower = Random.Range(0, 5);

                barFillPowerContainer.FillBar(randomPower, barFillPowerContainer.numbOfSpheresToPower);
            }

            gmTmp.coinsToEarn = coinsForLevel;

            if(miniGame != null)
            {
                // SetLevelValues has already turned a stored 0 into 30 seconds.
                miniGame.initialTime = timeForMinigame;
            }

            // Map type 0 uses normal-level star keys, and type 1 uses special-level keys.
            if(typeOfMap == 0)
            {
                CheckStars();
            }
            
            if(typeOfMap == 1)
            {
                CheckSpecialStars();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetLevelValues()
    {
        typeOfMap = PlayerPrefs.GetInt("TypeOfMap");
        canEnemyAttackLevel = PlayerPrefs.GetInt("CanEnemyAttack");

        float time = PlayerPrefs.GetFloat("TimeForLevel");
        timeForLevel = time > 0f ? time : defaultTimeForLevel;
        // Item1 adds 10 seconds per unit. For example, 90 with 2 units gives 110.
        timeForLevel = timeForLevel + (PlayerPrefs.GetInt("Item1Equiped") * 10);
        PlayerPrefs.SetInt("Item1Equiped", 0);
        if(typeOfMap == 0)
        {
            currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        }
        if(typeOfMap == 1)
        {
            currentLevel = PlayerPrefs.GetInt("CurrentSpecialLevel");
        }
        

        numbOfSpheresToPowerToRest = PlayerPrefs.GetInt("SpheresToPower");
        // Item2 lowers the spheres needed to charge a power, but never below 4. For example, 6
        // minus 3 gives 3, which is raised to 4.
        numbOfSpheresToPowerToRest = numbOfSpheresToPowerToRest - PlayerPrefs.GetInt("Item2Equiped");
        if (numbOfSpheresToPowerToRest < 4)
        {
            numbOfSpheresToPowerToRest = 4;
        }
        PlayerPrefs.SetInt("Item2Equiped", 0);

        beginActivatePower = PlayerPrefs.GetInt("Item3Equiped");
        PlayerPrefs.SetInt("Item3Equiped", 0);

        scoreToWin = PlayerPrefs.GetInt("ScoreToWin");

        restOneTypeSphere = PlayerPrefs.GetInt("Item4Equiped");
        PlayerPrefs.SetInt("Item4Equiped", 0);
        // Written straight into gmTmp: the sphere type one below the enemy's type.
        gmTmp.sphereToRest = gmTmp.enemyTmp.typeOfEnemy - 1;

        // Item5 adds half a point of multiplier per unit. For example, 1 unit gives 1.5.
        multiplyScore = 1 + (PlayerPrefs.GetInt("Item5Equiped") * 0.5f);
        PlayerPrefs.SetInt("Item5Equiped", 0);

        enemyMovementsForPower = PlayerPrefs.GetInt("EnemyMovements");
        // Item6 gives extra moves before the enemy attacks.
        enemyMovementsForPower = enemyMovementsForPower + PlayerPrefs.GetInt("Item6Equiped");
        PlayerPrefs.SetInt("Item6Equiped", 0);

        // A nonzero Item7 turns off GameManagerControl's move countdown to enemy attacks.
        canEnemyAttack = PlayerPrefs.GetInt("Item7Equiped");
        PlayerPrefs.SetInt("Item7Equiped", 0);

        timeForMinigame = PlayerPrefs.GetFloat("TimeForMiniGame");
        // A stored time of 0 means the mini-game's 30 seconds; each Item8 adds 3 seconds to them.
        if (timeForMinigame == 0) timeForMinigame = 30f;
        // For example, a stored 0 with 2 units of Item8 gives 30 + 6 = 36 seconds.
        timeForMinigame = timeForMinigame + (PlayerPrefs.GetInt("Item8Equiped") * 3);
        PlayerPrefs.SetInt("Item8Equiped", 0);

        coinsForLevel = PlayerPrefs.GetInt("CoinsLevel");

        numSpheresToAdd = PlayerPrefs.GetInt("NumSpheresToAdd");
        movementToAddSpheres = PlayerPrefs.GetInt("MovementToAddSpheres");

        GameObject mapManager = GameObject.FindGameObjectWithTag("GameManagerMapScene");

        // The mini-game uses the map scene's symbol list only when that manager still exists and
        // the list is non-empty; otherwise it keeps its own.
        if(mapManager != null)
        {
            if(this.gmTmp.miniGameCanvas != null)
            {
                if (mapManager.GetComponent<GameManagerMapControl>().miniGameSymbolList.Count > 0)
                {
                    this.gmTmp.miniGameCanvas.GetComponent<CircleManager>().scrollLayerManager.symbolKeyList = mapManager.GetComponent<GameManagerMapControl>().miniGameSymbolList;
                }
            }
        }
    }

    public void CheckStars()
    {      
        // Builds a key such as "Level7Stars". A missing key reads as 0 stars. gmTmp uses the same
        // key to save a better result.
        currentLevelStars = "Level" + currentLevel.ToString() + "Stars";        
        starsEarned = PlayerPrefs.GetInt(currentLevelStars);
        gmTmp.starsEarned = starsEarned;
        gmTmp.currentLevelStars = currentLevelStars;
    }

    public void CheckSpecialStars()
    {
        currentLevelStars = "SpecialLevel" + currentLevel.ToString() + "Stars";
        starsEarned = PlayerPrefs.GetInt(currentLevelStars);
        gmTmp.starsEarned = starsEarned;
        gmTmp.currentLevelStars = currentLevelStars;
    }
}
