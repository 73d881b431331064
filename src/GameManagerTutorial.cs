/*
 * Runs one tutorial puzzle level. It counts down a level timer shown as mm:ss, counts player moves
 * to add spheres and to trigger enemy attacks, and adds score into a fill bar. The level ends in
 * game over, a win screen or a mini-game. isGameOver and isComplete are the shared stop flags:
 * UpdateTime halts on either, and AddSpheres does nothing once the level is complete.
 * PowerManagerTutorial sets power flags such as plantPower, waterPower and darknessPower, and this
 * class reads them to change sphere adding, enemy attacks and scoring. Several steps run through
 * Invoke by method name, so those methods must keep their names.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameManagerTutorial : MonoBehaviour {

    //Set from the level chosen before
    [Header("Game Over Condition")]
    public int numMaxSpheres = 18;
    public float timeForLevel;
    [Header("Other Parameters")]
    public int movementsToAddSpheres;
    public int currentMovements;
    public SphereContainerTutorial sphereContainer;
    public int numSpheresToAdd = 1;
    /// <summary>
    /// Seconds of level time lost per real second. PowerManagerTutorial lowers it during the fire
    /// power and sets it back to 1 afterwards.
    /// </summary>
    public float speedForDecreaseTime;
    public Text timeTxt;

    /// <summary>
    /// Recomputed on every timer refresh and used only for formatting.
    /// </summary>
    int minutes;
    int seconds;

    public bool isGameOver;
    public bool isAddingSphere;
    public bool setInitialType;

    [Header("Win Parameters")]
    public GameObject winCanvas;
    public GameObject miniGameCanvas;
    public bool isComplete;
    int numbOfStarts;
    /// <summary>
    /// Copy of the starting time, taken in Start before the countdown changes timeForLevel.
    /// </summary>
    float initialTimeForLevel;
    public StarsContainerControl starsContainer;
    public Text timeFinishTxt;

    //Enemy attack variables
    [Header("Enemy Attack Variables")]
    public int movementToActivateEnemyPower;
    public int currentMovementsToEnemyAttack;
    public EnemyControl enemyTmp;
    public GameObject enemyMovementsInfoContainer;
    public Text enemyMovementsToAttackTxt;
    /// <summary>
    /// Moves only count toward an enemy attack when this is 0 and canEnemyAttackLevel is 1.
    /// </summary>
    public int canEnemyAttack;

    //Score Variables
    [Header("Score Variables")]
	public FillBarControl barToFill;
    public float scoreToWin;
    public float currentScore;
    public Text currentScoreTxt;
    public float multiplyItemScore;
    int[] effectiveTypes;
    int[] normalTypes;
    int[] ineffectiveTypes;
    /// <summary>
    /// Start sets this to 0, which makes IncreaseScore ignore its effectivity argument.
    /// </summary>
    int useEffectivityStats;

    // Power States
    [Header("Player power States")]        
    public bool firePower;
    public bool plantPower;
    public bool waterPower;
    public bool lightPower;
    public bool darknessPower;
    public int darknessPowerMultiplicator;

    //Stars Variables
    [Header("Stars Variables")]
    public string currentLevelStars;
    public int starsEarned;
    public int coinsToEarn;

    public WinCanvasControl winCanvasCode;

    //Game Over Variables
    [Header("Game Over Variables")]
    public int restOneTypeOfSphere;
    public int sphereToRest;
    public int canEnemyAttackLevel;
    public EnemyContainerControl enemyContainer;

    //Chibi
    [Header("Chibi Variables")]
    public GameChibiControl chibiCharacter;

    //Maps
    public int typeOfMap;

    //CanMove
    public bool canMoveSpheres;

    public ConversationSelectorTutorial conversationTutorial;

    //Game Over Matches
    public int tempNumSpheresToAdd;
    
	// Use this for initialization
	void Start () {
        winCanvas.SetActive(false);
        currentScoreTxt.text = currentScore.ToString();
        initialTimeForLevel = timeForLevel;

        // The enemy counter shows when the level allows attacks and no item has blocked them, the
        // case where UpdateMovementsToEnemyAttack counts.
        if (canEnemyAttack == 0 && canEnemyAttackLevel == 1)
        {
            enemyMovementsInfoContainer.SetActive(true);
            enemyMovementsToAttackTxt.text = (movementToActivateEnemyPower - currentMovementsToEnemyAttack).ToString();
        }
        else {
            enemyMovementsInfoContainer.SetActive(false);
        }

        useEffectivityStats = 0;

        SetInitialTime();
	}	

	// Update is called once per frame
	void Update () {
        //work while the game level is not complete
        UpdateTime();

        //work while the game is still in progress
        if (timeForLevel <= 0 && !isGameOver)
        {
            // Once game over is flagged, UpdateTime stops counting, so the time stays at 0.
            timeForLevel = 0;
            isGameOver = true;
        }
	}

    //Called when a player touched 2 of the diferent elemental spheres
    public void AddOneMovementDetection() {
        currentMovements++;

        // This only sets a flag; the sphere is added later, when CheckToAddSphere runs.
        if (currentMovements >= movementsToAddSpheres)
        {
            isAddingSphere = true;
        }

        UpdateMovementsToEnemyAttack();
    }

    void UpdateMovementsToEnemyAttack() {
        if (canEnemyAttack == 0 && canEnemyAttackLevel == 0)
        {
        }
        //por si luego quiero que el enemigo también ataque en el nivel2, pues se hace todo igual
        if (canEnemyAttack == 0 && canEnemyAttackLevel == 1)
        {
            currentMovementsToEnemyAttack++;
            enemyMovementsToAttackTxt.text = (movementToActivateEnemyPower - currentMovementsToEnemyAttack).ToString();

            // On the attack move the remaining count would be 0, so the label shows the full count
            // for the next cycle instead; CheckToActivateEnemyHability resets the counter right
            // after. Example: with 5 moves per attack, the fifth move shows 5 rather than 0.
            if (movementToActivateEnemyPower - currentMovementsToEnemyAttack == 0)
            {
                enemyMovementsToAttackTxt.text = movementToActivateEnemyPower.ToString();
            }

            if (currentMovementsToEnemyAttack >= movementToActivateEnemyPower)
            {
                CheckToActivateEnemyHability();
            }
        }
    }

    public void CheckToActivateEnemyHability() {
        // While the water power is on, the attack is skipped but the counter below still resets,
        // so that cycle is lost rather than delayed.
        if (!waterPower)
        {
            enemyTmp.Attack();
            enemyTmp.ShowEnemy();
        }
        currentMovementsToEnemyAttack = 0;
    }

    //Called after checkItems()
    public void CheckToAddSphere() {
        if (isAddingSphere)
        {     
            currentMovements = 0;
            // Plant power blocks the new spheres, but the move counter and flag are still reset,
            // so those moves are spent.
            if (!plantPower)
            {
                AddSpheres();
            }

            isAddingSphere = false;
        }
    }

    //Game Over condition (Called after sphereContainer.AddNewSphere())
    public void CheckNumSpheres() {
        // Runs half a second after AddSpheres. Reaching the maximum ends the game and leaves the
        // clamped count in place; otherwise the requested count is restored.
        if (sphereContainer.numbOfSpheres >= numMaxSpheres)
        {
            isGameOver = true;
        }
        else {
            numSpheresToAdd = tempNumSpheresToAdd;
        }
    }

    public void AddSpheres()
    {
        if (isComplete)
        {
            return;
        }

        // Saves the requested count before clamping so that CheckNumSpheres can restore it.
        tempNumSpheresToAdd = numSpheresToAdd;
        
        // Example: with a maximum of 18, 16 spheres present and 3 requested, this adds 18 - 16 = 2
        // and keeps 3 in tempNumSpheresToAdd.
        if(sphereContainer.numbOfSpheres + numSpheresToAdd > numMaxSpheres)
        {
            numSpheresToAdd = numMaxSpheres - sphereContainer.numbOfSpheres;
        }
        for (int i = 0; i < numSpheresToAdd; i++)
        {
            sphereContainer.AddNewSphere();
        }

        // The check runs by name 0.5 s later, so renaming CheckNumSpheres breaks it without any
        // error.
        Invoke("CheckNumSpheres", 0.5f);
    }

    //Called when only 1 type of sphere
    public void ButtonAddOneMovementDetection()
    {     
        // Used when only one sphere type remains: if the board is not full, more spheres are
        // added; if it is full, the game ends.
        if (sphereContainer.numbOfSpheres < numMaxSpheres)
            AddSpheres();

        else
            isGameOver = true;
    }

    void SetInitialTime()
    {
        // The cast applies to timeForLevel before the division, so both lines use integer math.
        // Example: 125.7 becomes 125, giving 2 minutes and 5 seconds, shown as "02:05".
        minutes = (int)timeForLevel / 60;
        seconds = (int)timeForLevel % 60;
        string stringMinutes;
        // Pads values below 10 to two digits; larger values print unchanged, so 100 minutes shows
        // as "100".
        if (minutes < 10)
        {
            stringMinutes = "0" + minutes.ToString("0");
        }
        else
        {
            stringMinutes = minutes.ToString("0");
        }

        string stringSeconds;
        if (seconds < 10)
        {
            stringSeconds = "0" + seconds.ToString("0");
        }
        else
        {
            stringSeconds = seconds.ToString("0");
        }

        timeTxt.text = stringMinutes + ":" + stringSeconds;
    }

    void UpdateTime()
    {
        if (!isGameOver && !isComplete)
        {
            // Scaled by speedForDecreaseTime, so a value of 0.5 halves how fast the timer drains.
            timeForLevel = timeForLevel - (speedForDecreaseTime * Time.deltaTime);

            minutes = (int)timeForLevel / 60;
            seconds = (int)timeForLevel % 60;
            string stringMinutes;
            if (minutes < 10)
            {
                stringMinutes = "0" + minutes.ToString("0");
            }
            else {
                stringMinutes = minutes.ToString("0");
            }

            string stringSeconds;
            if (seconds < 10)
            {
                stringSeconds = "0" + seconds.ToString("0");
            }
            else {
                stringSeconds = seconds.ToString("0");
            }

            timeTxt.text = stringMinutes + ":" + stringSeconds;
        }
    }

    //Called when game is complete (when the player complete the score)
    public void LevelComplete() {

        //Level complete logic
        isComplete = true;

        //Win Canvas
        winCanvas.SetActive(true);
        miniGameCanvas.SetActive(false);

        //Apply logic for coins, stars, time passed
        //Coins for win
        int coinsEarned = 0;

        // Adds coinsEarned to the saved coin total; a missing key reads as 0.
        int currentCoins = PlayerPrefs.GetInt("CurrentCoins");
        PlayerPrefs.SetInt("CurrentCoins", (currentCoins + coinsEarned));

		// The tutorial awards three stars and a fixed "00:00" finish time whatever timeForLevel
		// holds.
		starsContainer.FillStars(3);
        string timeFinished;
        timeFinished = "00" + ":" + "00";

        //initialize score values of the winCanvasControl
        winCanvasCode.SetValues(coinsEarned, timeFinished, currentScore);

        chibiCharacter.ChangeAnimation("isWin", true);
        chibiCharacter.Move(new Vector3(0, 4.7f, 0.0f));
    }

    //Power Ups logic functions
    public void ApplicateFireEffect() {
        // The fire item takes 10 seconds off the level time directly.
        timeForLevel = timeForLevel - 10;
    }
    
	//Increment score count from an amount of destroyed spheres
	public float IncreaseScore(int spheresDestroyed, int effectivity)
	{
		// Each destroyed sphere is worth 50 points before multipliers.
		float addScore = spheresDestroyed * 50;

        float multiply = 0;

        switch (effectivity) {
            //In this case, Effective == 0
            case 0:
                multiply = 0.5f;
                break;
            //In this case, normal == 1
            case 1:
                multiply = 1;
                break;
            //In this case, innefective == 2
            case 2:
                multiply = 2;
                break;
        }

        // Overrides the effectivity choice above, including values outside 0 to 2, which would
        // leave multiply at 0.
        if (useEffectivityStats == 0)
        {
            multiply = 1;
        }

        // Example: 3 spheres with darknessPowerMultiplicator 2 give 150 × 1 × 2 = 300.
        // PowerManagerTutorial clears darknessPower when it zeroes the multiplier, so a zero
        // multiplier is never applied here.
        if (darknessPower)
        {
            multiply *= darknessPowerMultiplicator;
        }

        currentScore = currentScore + (addScore * multiply);
        currentScoreTxt.text = currentScore.ToString();

        // Fraction of the win target; for example, 300 of 1000 fills 0.3 of the bar. The fraction
        // can go above 1 once the target is passed.
        float percentaje = currentScore / scoreToWin;
        barToFill.FillImage(percentaje);

        // Returns only the points added by this call, not the running total.
        return addScore * multiply;
    }

    void ShowMiniGame() {
        chibiCharacter.SetCharacterSelected();
        chibiCharacter.Move(new Vector3(-1.2f, 4.7f, 0));
        enemyContainer.gameObject.SetActive(false);
        miniGameCanvas.SetActive(true);
    }

    void DestroySpheres() {
        sphereContainer.GameOver();
    }

    public void LaunchMiniGame()
    {
        // Marking the level complete stops the timer and blocks AddSpheres. The spheres are
        // cleared at 1.5 s and the mini-game opens at 3 s.
        isComplete = true;
        Invoke("DestroySpheres", 1.5f);
        Invoke("ShowMiniGame", 3.0f);
    }

    //Function to add a new score
    public void AddScore(int newScore, Vector2 pos) {
        // Requires a ScoreManagerTutorial on the same GameObject.
        GetComponent<ScoreManagerTutorial>().AddScore(newScore, pos);
    }

    //Function for gameOver
    public void GameOverMiniGame()
    {
        miniGameCanvas.SetActive(false);
        isGameOver = true;
    }

    public void ApplyWaterPower() {
        sphereContainer.ApplyWaterPower();
    }

    public void ChibiTakeDamage() {
        enemyTmp.ShowAttackFX();
    }
}
