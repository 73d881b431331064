/*
 * Runs one match: a clock shown as mm:ss, a move counter that adds spheres and triggers enemy
 * attacks, a score that fills a bar toward scoreToWin, and the win or loss that ends it. In level
 * mode the clock counts down from timeForLevel, and reaching zero ends the game. In infinite mode
 * it counts up from zero, and sphere additions and enemy changes come from InfiniteManager.
 * AddOneMovementDetection counts a move and raises isAddingSphere; CheckToAddSphere consumes that
 * flag through AddSpheres, which calls CheckNumSpheres half a second later to detect a full board.
 * Level values are written into the public fields by GameManagerLevelControl or InfiniteManager.
 * Coins, stars, unlocked levels and the loss count are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerControl : MonoBehaviour
{
    public bool infiniteMode;
    public InfiniteManager infiniteManager;
    [Header("Game Over Condition")]
    public int numMaxSpheres = 18;
    public int sphereEffectivity;
    public float timeForLevel;
    [Header("Other Parameters")]
    public int movementsToAddSpheres;
    /// <summary>
    /// AddSpheres may lower numSpheresToAdd so it fits the cap. tempNumSpheresToAdd keeps the
    /// requested count so CheckNumSpheres can restore it.
    /// </summary>
    public int numSpheresToAdd = 1, currentMovements = 0;
    public SphereContainerControl sphereContainer;
    /// <summary>
    /// Game seconds per real second. It also scales InfiniteManager's sphere timer.
    /// </summary>
    public float speedForDecreaseTime;
    public Text timeTxt;
    int minutes, seconds;
    public bool isGameOver;
    /// <summary>
    /// Raised when enough moves have been made. It is cleared by CheckToAddSphere, or by Update
    /// after 5 seconds.
    /// </summary>
    public bool isAddingSphere;    
    public float timerForFixBug;
    public bool setInitialType = false;
    [Header("Win Parameters")]
    public GameObject winCanvas;
    public GameObject miniGameCanvas;
    public bool isComplete;
    int numbOfStarts;
    float initialTimeForLevel;    
    public StarsContainerControl starsContainer;
    public Text timeFinishTxt;
    [Header("Enemy Attack Variables")]
    public int movementToActivateEnemyPower;
    public int currentMovementsToEnemyAttack;
    public EnemyControl enemyTmp;
    public EnemyContainerControl enemyContainer;
    public int typeOfEnemy;
    public Animator lightEffect;
    public GameObject enemyMovementsInfoContainer;
    public Text enemyMovementsToAttackTxt;
    /// <summary>
    /// A nonzero value turns off the move countdown to enemy attacks; canEnemyAttackLevel must be 1
    /// for the countdown to run at all.
    /// </summary>
    public int canEnemyAttack = 0;
    public RouletteAttackCanvasControl roulleteAttackCanvas;
    public bool blockSphereMovement;
    public BossAttackCanvasControl bossAttackCanvas;
    public int tempNumSpheresToAdd;
    [Header("Score Variables")]
    public FillBarControl barToFill;
    public float scoreToWin;
    public float currentScore;
    public Text currentScoreTxt;
    public float multiplyItemScore;
    int[] effectiveTypes, normalTypes, ineffectiveTypes;
    public int useEffectivityStats;
    [Header("Player power States")]
    public bool firePower;
    public bool plantPower;
    public bool waterPower;
    public bool lightPower;
    public bool darknessPower;
    /// <summary>
    /// Extra score factor used only while darknessPower is set.
    /// </summary>
    public int darknessPowerMultiplicator;
    [Header("Stars Variables")]
    public string currentLevelStars;
    public int starsEarned;
    public int coinsToEarn;
    public WinCanvasControl winCanvasCode;
    [Header("Game Over Variables")]
    public DefeatCanvasControl defeatCanvas;
    public bool waitForEquipedItems;
    public int restOneTypeOfSphere;
    public int sphereToRest;
    public int canEnemyAttackLevel = 0;
    public GameObject rememberItems;
    public int timesToSeeRemember;
    /// <summary>
    /// Losses since the reminder was last shown, persisted under "LostTimes".
    /// </summary>
    int lostTimes;
    [Header("Chibi Variables")]
    public GameChibiControl chibiCharacter;
    public int typeOfMap;
    // Start is called before the first frame update
    void Start()
    {
        lostTimes = PlayerPrefs.GetInt("LostTimes");

        winCanvas.SetActive(false);
        defeatCanvas.gameObject.SetActive(false);
        currentScoreTxt.text = currentScore.ToString();
        // Infinite mode counts elapsed time from zero. initialTimeForLevel keeps the start value
        // for star rating and elapsed-time display.
        timeForLevel = infiniteMode ? 0 : timeForLevel;
        initialTimeForLevel = timeForLevel;

        if(infiniteMode)
        {
            infiniteManager = GetComponent<InfiniteManager>();
            enemyTmp.ChangeEnemy(1);
            enemyContainer.ChangeEnemy(-1);
            chibiCharacter.SetCharacterSelected();
        }
        else
        {
            // Outside infinite mode an InfiniteManager on this object is disabled, so its Update
            // stops adding spheres on a timer.
            infiniteManager = GetComponent<InfiniteManager>();
            if(infiniteManager != null) infiniteManager.enabled = false;
        }

        if(!infiniteMode)
        {
            typeOfEnemy = PlayerPrefs.GetInt("TypeOfEnemy");
            enemyContainer.ChangeEnemy(typeOfEnemy);

            // The remaining-moves label is shown only when the level enables enemy attacks and no
            // item has turned them off.
            if (canEnemyAttack == 0 && canEnemyAttackLevel == 1)
            {
                enemyMovementsInfoContainer.SetActive(true);
                enemyMovementsToAttackTxt.text = (movementToActivateEnemyPower - currentMovementsToEnemyAttack).ToString();
            }
            else if(canEnemyAttack != 0 || canEnemyAttackLevel == 0)
            {
                enemyMovementsInfoContainer.SetActive(false);
            }
        }
        
        useEffectivityStats = PlayerPrefs.GetInt("UseEffectivityStats");

        // Draws the starting time once, so the label is right before the first Update.
        SetInitialTime();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();

        if(isAddingSphere)
        {
            // Uses real frame time. If no CheckToAddSphere consumes the flag within 5 seconds, the
            // pending addition is dropped.
            timerForFixBug += 1 * Time.deltaTime;
            if(timerForFixBug >= 5)
            {
                timerForFixBug = 0f;
                isAddingSphere = false;
            }
        }

        if(!isAddingSphere)
        {
            timerForFixBug = 0f;
        }

        if(!infiniteMode)
        {
            // The isGameOver guard makes GameOver run once rather than every frame after time
            // reaches zero.
            if(timeForLevel <= 0f && !isGameOver)
            {
                timeForLevel = 0f;
                isGameOver = true;
                GameOver();
            }
        }
    }

    public void AddOneMovementDetection()
    {
        // Infinite mode ignores moves, because InfiniteManager adds spheres on a timer instead.
        if(!infiniteMode)
        {
            currentMovements++;

            // For example, with movementsToAddSpheres at 2, the second move raises the flag. The
            // counter is reset only in CheckToAddSphere.
            if(currentMovements >= movementsToAddSpheres)
            {
                isAddingSphere = true;
                
            }

            UpdateMovementsToEnemyAttack();
        }
    }

    void UpdateMovementsToEnemyAttack()
    {
        if (canEnemyAttack == 0 && canEnemyAttackLevel == 0)
        {
        }

        if (canEnemyAttack == 0 && canEnemyAttackLevel == 1)
        {
            currentMovementsToEnemyAttack++;
            enemyMovementsToAttackTxt.text = (movementToActivateEnemyPower - currentMovementsToEnemyAttack).ToString();

            // At zero remaining, the label shows the full count again, since the attack below
            // restarts the counter. With 5, the label reads 4, 3, 2, 1, 5.
            if(movementToActivateEnemyPower - currentMovementsToEnemyAttack == 0)
            {

                enemyMovementsToAttackTxt.text = movementToActivateEnemyPower.ToString();
            }

            if (currentMovementsToEnemyAttack >= movementToActivateEnemyPower)
            {
                CheckToActivateEnemyHability();
            }
        }
    }

    public void CheckToActivateEnemyHability()
    {

        // Water power cancels the attack, but the counter still restarts below.
        if (!waterPower)
        {
            enemyTmp.Attack();
            enemyTmp.ShowEnemy();
        }
        else
        {
            
        }

        currentMovementsToEnemyAttack = 0;
    }

    public void CheckToAddSphere()
    {
        if(isAddingSphere)
        {
            currentMovements = 0;
            // Plant power skips this addition, while the counter and flag are reset anyway.
            if (!plantPower)
            {
                AddSpheres();
            }
            else
            {
            }

            isAddingSphere = false;
        }
    }

    public void CheckNumSpheres()
    {
        // A full board ends the game. In level mode waitForEquipedItems is also set, which keeps
        // UpdateTime from moving the clock.
        if (sphereContainer.numbOfSpheres >= numMaxSpheres)
        {
            if(infiniteMode)
            {
                isGameOver = true;
                GameOver();
            }
            else
            {
                isGameOver = true;
                GameOver();
                waitForEquipedItems = true;
            }
        }
        else
        {
            // Board not full: restores the count AddSpheres may have trimmed.
            numSpheresToAdd = tempNumSpheresToAdd;
        }
    }

    public void AddSpheres()
    {
        if(!isComplete)
        {
            tempNumSpheresToAdd = numSpheresToAdd;
            // Trims to fit. With 16 spheres, a cap of 18 and 3 to add, only 2 are added, and
            // tempNumSpheresToAdd keeps 3.
            if(sphereContainer.numbOfSpheres + numSpheresToAdd > numMaxSpheres)
            {
                numSpheresToAdd = numMaxSpheres - sphereContainer.numbOfSpheres;
            }
            for(int i = 0; i < numSpheresToAdd; i++)
            {
                sphereContainer.AddNewSphere();                
            }

            // Checks fullness half a second later by method name.
            Invoke("CheckNumSpheres", 0.5f);
        }
    }

    public void ButtonAddOneMovementDetection()
    {
        // Adds spheres while there is room; when the board is already full, it ends the game
        // instead.
        if (sphereContainer.numbOfSpheres < numMaxSpheres)
        {
            AddSpheres();
        }
        else
        {
            waitForEquipedItems = true;
            isGameOver = true;
            GameOver();
        }
    }

    void SetInitialTime()
    {
        // The cast applies before the division. For example, 125.7 seconds gives 125, so 2 minutes
        // and 5 seconds, shown as "02:05".
        minutes = (int)timeForLevel / 60;
        seconds = (int)timeForLevel % 60;
        string minutesTxt, secondsTxt;

        if (minutes < 10)
        {
            minutesTxt = "0" + minutes.ToString("0");
        }
        else
        {
            minutesTxt = minutes.ToString("0");
        }

        if (seconds < 10)
        {
            secondsTxt = "0" + seconds.ToString("0");
        }
        else
        {
            secondsTxt = seconds.ToString("0");
        }

        timeTxt.text = minutesTxt + ":" + secondsTxt;
    }

    void UpdateTime()
    {
        // The clock freezes on game over, on completion, and while waitForEquipedItems is set.
        if(!isGameOver && !isComplete && !waitForEquipedItems)
        {
            if(infiniteMode)
            {
                timeForLevel += speedForDecreaseTime * Time.deltaTime;
            }
            else
            {
                timeForLevel -= speedForDecreaseTime * Time.deltaTime;
            }

            minutes = (int)timeForLevel / 60;
            seconds = (int)timeForLevel % 60;
            string minutesTxt, secondsTxt;

            if (minutes < 10)
            {
                minutesTxt = "0" + minutes.ToString("0");
            }
            else
            {
                minutesTxt = minutes.ToString("0");
            }

            if (seconds < 10)
            {
                secondsTxt = "0" + seconds.ToString("0");
            }
            else
            {
                secondsTxt = seconds.ToString("0");
            }

            timeTxt.text = minutesTxt + ":" + secondsTxt;
        }
    }

    void ShowGameOver()
    {
        float minutes, seconds;
        if(infiniteMode)
        {
            // Infinite mode shows time survived. Level mode shows elapsed time, initial minus
            // remaining: 100 and 37.6 give 62, so "01:02".
            minutes = (int)timeForLevel / 60;
            seconds = (int)timeForLevel % 60;
        }
        else
        {
            minutes = (int)(initialTimeForLevel - timeForLevel) / 60;
            seconds = (int)(initialTimeForLevel - timeForLevel) % 60;
        }
        
        string minutesTxt, secondsTxt;

        if (minutes < 10)
        {
            minutesTxt = "0" + minutes.ToString("0");
        }
        else
        {
            minutesTxt = minutes.ToString("0");
        }

        if (seconds < 10)
        {
            secondsTxt = "0" + seconds.ToString("0");
        }
        else
        {
            secondsTxt = seconds.ToString("0");
        }
        string timeTxt = minutesTxt + ":" + secondsTxt;

        if(infiniteMode)
        {
            // Infinite mode reports InfiniteManager's totalScore and posts it to a RankingManager
            // when an object with that tag exists.
            defeatCanvas.SetValues(0, timeTxt, GetComponent<InfiniteManager>().totalScore);

            GameObject rankingManager = GameObject.FindGameObjectWithTag("RankingManager");

            if(rankingManager != null)
            {
                rankingManager.GetComponent<RankingManager>().PostScore(GetComponent<InfiniteManager>().totalScore);
            }
        }
        else
        {
            defeatCanvas.SetValues(0, timeTxt, currentScore);
        }

        
        defeatCanvas.gameObject.SetActive(true);
       

        if (!infiniteMode)
        {
            // In level mode, every timesToSeeRemember losses show rememberItems once and reset the
            // persisted count.
            lostTimes++;
            PlayerPrefs.SetInt("LostTimes", lostTimes);

            if (lostTimes >= timesToSeeRemember)
            {
                rememberItems.SetActive(true);
                lostTimes = 0;
                PlayerPrefs.SetInt("LostTimes", lostTimes);
            }
        }
    }

    public void GameOver(bool isMiniGame = false)
    {
        // Spheres are removed after 1.5 seconds and the defeat screen appears after 3. A mini-game
        // loss shows the defeat screen at once.
        Invoke("DestroySpheres", 1.5f);        

        if (!isMiniGame)
        {
            Invoke("ShowGameOver", 3f);
        }
        else
        {

            ShowGameOver();
        }
    }

    public void LevelComplete()
    {
        isComplete = true;
        winCanvas.SetActive(true);
        if (miniGameCanvas != null) miniGameCanvas.SetActive(false);

        // Stars depend on the time left. At least two thirds of the start gives 3, at least one
        // third gives 2, and less gives 1. With 90 seconds: 60 or more gives 3, 30 to 60 gives 2,
        // under 30 gives 1.
        if (timeForLevel >= initialTimeForLevel)
        {
            numbOfStarts = 3;
        }

        if(timeForLevel <= initialTimeForLevel && timeForLevel >= (initialTimeForLevel*2f) / 3f)
        {
            numbOfStarts = 3;
        }

        if (timeForLevel < (initialTimeForLevel * 2f) / 3f && timeForLevel >= (initialTimeForLevel * 1f) / 3f)
        {
            numbOfStarts = 2;
        }

        if (timeForLevel < (initialTimeForLevel * 1f) / 3f)
        {
            numbOfStarts = 1;
        }

        // Coins are paid per star above the saved best, with at least one unit. With a best of 1,
        // a result of 3 and coinsToEarn of 10, the player gets 20. Repeating at the same stars
        // gives 10.
        int pointsToAdd = numbOfStarts - starsEarned;
        if (pointsToAdd <= 0) pointsToAdd = 1;

        int coinsEarned = coinsToEarn * pointsToAdd;

        int currentCoins = PlayerPrefs.GetInt("CurrentCoins");
        PlayerPrefs.SetInt("CurrentCoins", currentCoins + coinsEarned);
        starsContainer.FillStars(numbOfStarts);

        // The star record is saved only when it improves.
        if (numbOfStarts > starsEarned)
        {
            PlayerPrefs.SetInt(currentLevelStars, numbOfStarts);
        }
        // A win opens the next level of its kind: the saved max is the highest level won.
        string maxLevelPref = typeOfMap == 0 ? "MaxLevelAvailable" : "MaxSpecialLevelAvailable";
        int levelWon = PlayerPrefs.GetInt(typeOfMap == 0 ? "CurrentLevel" : "CurrentSpecialLevel");
        if (levelWon > PlayerPrefs.GetInt(maxLevelPref)) PlayerPrefs.SetInt(maxLevelPref, levelWon);

        float minutes, seconds;        
        // Shows elapsed time, initial minus remaining, in the same mm:ss form as the defeat
        // screen.
        minutes = (int)(initialTimeForLevel - timeForLevel) / 60;
        seconds = (int)(initialTimeForLevel - timeForLevel) % 60;        

        string minutesTxt, secondsTxt;

        if (minutes < 10)
        {
            minutesTxt = "0" + minutes.ToString("0");
        }
        else
        {
            minutesTxt = minutes.ToString("0");
        }

        if (seconds < 10)
        {
            secondsTxt = "0" + seconds.ToString("0");
        }
        else
        {
            secondsTxt = seconds.ToString("0");
        }
        string timeTxt = minutesTxt + ":" + secondsTxt;

        winCanvasCode.SetValues(coinsEarned, timeTxt, currentScore);

        chibiCharacter.ChangeAnimation("isWin", true);
        chibiCharacter.Move(new Vector3(0, 4.7f, 0));
    }

    public void ApplicateFireEffect()
    {
        // Removes 10 seconds from the clock; in infinite mode it lowers the elapsed count instead.
        timeForLevel -= 10f;
    }

    public void ApplicateLightEffect()
    {        
        // The animator sequence runs appear, then disappear 2 seconds later, then both bools are
        // reset 1 second after that.
        lightEffect.SetBool("isAppear", true);
        Invoke("DisappearLightEffect", 2f);
    }

    public void ApplicateRouletteAttack()
    {
        // Sphere movement is blocked 0.2 seconds later. The attack canvas gets a
        // GameManagerControl from this object to call back.
        Invoke("BlockMovement", 0.2f);

        roulleteAttackCanvas.gmTmp = this.gameObject.GetComponent<GameManagerControl>();
        roulleteAttackCanvas.StartAttack();
    }

    public void ApplicateSecondArcBossttack()
    {
        // Same pattern as the roulette attack: movement is blocked after 0.2 seconds and the boss
        // canvas gets a reference back.
        Invoke("BlockMovement", 0.2f);

        bossAttackCanvas.gmTmp = this.gameObject.GetComponent<GameManagerControl>();
        bossAttackCanvas.StartAttack();
    }

    void BlockMovement()
    {
        blockSphereMovement = true;
    }

    void DisappearLightEffect()
    {
        lightEffect.SetBool("isDisappear", true);
        Invoke("IdleLightEffect", 1f);
    }

    void IdleLightEffect()
    {
        lightEffect.SetBool("isAppear", false);
        lightEffect.SetBool("isDisappear", false);
    }

    /// <summary>
    /// Pays 50 points per sphere, times an effectivity factor (0 gives 0.5, 1 gives 1, 2 gives 2,
    /// any other value gives 0), times the darkness factor and multiplyItemScore. For example, 4
    /// spheres at effectivity 2 with multiplyItemScore 1.5 give 200 × 2 × 1.5 = 600, which is
    /// returned.
    /// </summary>
    public float IncreaseScore(int spheresDestroyed, int effectivity)
    {
        float scoreProgress;
        float baseScore = spheresDestroyed * 50;
        float multiply = 0;

        switch(effectivity)
        {
            case 0:
                multiply = 0.5f;
                break;
            case 1:
                multiply = 1f;
                break;
            case 2:
                multiply = 2f;
                break;
        }

        // This override comes before the darkness factor, so darkness still multiplies when
        // effectivity is off.
        if (useEffectivityStats == 0) multiply = 1f;
        if (darknessPower) multiply *= darknessPowerMultiplicator;

        currentScore += (baseScore * multiply) * multiplyItemScore;
        currentScoreTxt.text = currentScore.ToString();
        // Progress toward the target as a fraction. The bar's actualFill, not this value, decides
        // the outcome below.
        scoreProgress = currentScore / scoreToWin;

        barToFill.FillImage(scoreProgress);

        // A full bar moves endless mode to the next enemy; in level mode it starts the mini-game
        // if the level has one, otherwise the level is won; either only once, as a chain of clears
        // can score again after it.
        if(barToFill.actualFill >= 1f)
        {
            if(infiniteMode)
            {
                ChangeEnemy();
            }
            else if (!isComplete)
            {
                if (miniGameCanvas != null)
                {
                    // After a game over, a full bar does not open the mini-game.
                    if(!isGameOver)
                    {
                        LaunchMiniGame();
                    }                    
                }
                else
                {
                    LevelComplete();
                }
            }
        }

        sphereEffectivity = effectivity;

        return baseScore * multiply * multiplyItemScore;
    }

    void ShowMiniGame()
    {
        chibiCharacter.SetCharacterSelected();
        chibiCharacter.Move(new Vector3(-1.2f, 4.7f, 0));
        enemyContainer.gameObject.SetActive(false);
        miniGameCanvas.SetActive(true);
    }

    void DestroySpheres()
    {
        sphereContainer.GameOver();
    }

    void LaunchMiniGame()
    {
        // Setting isComplete stops the clock and keeps later clears from launching again. The
        // timing matches GameOver: spheres go at 1.5 seconds and the mini-game appears at 3.
        isComplete = true;
        Invoke("DestroySpheres", 1.5f);
        Invoke("ShowMiniGame", 3f);
    }

    void ChangeEnemy()
    {
        // Unity's object truth test: false when no InfiniteManager was found.
        if(infiniteManager)
        {
            infiniteManager.ChangeEnemy();
        }
    }

    public void AddScore(int newScore, Vector2 pos)
    {
        // Both overloads forward to the ScoreManager on this object.
        GetComponent<ScoreManager>().AddScore(newScore, pos);
    }

    public void AddScore(int newScore, Vector2 pos, int sphereEffectivity)
    {
        GetComponent<ScoreManager>().AddScore(newScore, pos, sphereEffectivity);
    }

    public void ApplyWaterPower()
    {
        sphereContainer.ApplyWaterPower();
    }
    
    public void GameOverMiniGame()
    {
        // A loss inside the mini-game. Passing true shows the defeat screen without the usual
        // delay.
        chibiCharacter.Move(new Vector3(0, 4.7f, 0));
        chibiCharacter.ChangeAnimation("isLose", true);
        miniGameCanvas.SetActive(false);
        isGameOver = true;
        GameOver(true);
    }

    public void ChibiTakeDamage()
    {
        enemyTmp.ShowAttackFX();
    }
}
