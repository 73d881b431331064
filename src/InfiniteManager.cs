/*
 * Drives endless mode on top of the GameManagerControl on the same object. Spheres are added on a
 * timer measured in game time. Each enemy has its own score target taken from initialScoreToWin.
 * When GameManagerControl's bar fills, it calls ChangeEnemy, which resets the score and advances
 * the enemy. After the last enemy a new round starts: spheres come faster and in larger batches,
 * attacks come sooner, and every score target grows by factorScoreToWin.
 */
using UnityEngine;

[RequireComponent(typeof(GameManagerControl))]
public class InfiniteManager : MonoBehaviour
{
    public GameManagerControl gmControl;

    private int currentEnemy = 1;

    [Header("Score Configuration")]
    public int totalScore;
    /// <summary>
    /// ChangeEnemy indexes this with currentEnemy − 1, so a non-empty array needs at least
    /// maxEnemies entries.
    /// </summary>
    public int[] initialScoreToWin;
    public int maxEnemies = 2;

    public int currentRound = 1;
    public float factorScoreToWin = 0.125f; //Factor de increase de score

    private int currentMovementsToAdd;
    private int currentSpheresToAdd;
    public float timeToAddSpheres;
    private float currentTimeToAddSpheres;
    private int currentMovementsToStartAttack;

    [Header("Spheres Configuration")]
    public int MinMovementsToAdd = 5;
    public int MaxMovementsToAdd = 2;
    public int MinSpheresToAdd = 4;
    public int MaxSpheresToAdd = 8;
    public float MinTimeToAddSpheres = 12f;
    public float MaxTimeToAddSpheres = 6f;
    public bool recursiveTime;

    [Header("Enemy Configuration")]
    public int MinMovementsToStartAttack = 6;
    public int MaxMovementsToStartAttack = 2;

    [Header("Difficulty Configuration")]
    public float difficultyFactor = 0.125f;

    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        gmControl = GetComponent<GameManagerControl>();

        if(initialScoreToWin.Length > 0)
        {
            gmControl.scoreToWin = initialScoreToWin[0];
        }

        currentMovementsToAdd = MinMovementsToAdd;
        currentSpheresToAdd = MinSpheresToAdd;
        currentMovementsToStartAttack = MinMovementsToStartAttack;
        timeToAddSpheres = MinTimeToAddSpheres;

        AlterGameplayObjects();
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by the same speed as the match clock, so a slower clock also slows additions.
        currentTimeToAddSpheres += gmControl.speedForDecreaseTime * Time.deltaTime;

        if(currentTimeToAddSpheres > timeToAddSpheres)
        {
            // AddSpheres trims to the board cap, skips after completion, and schedules the
            // fullness check.
            gmControl.isAddingSphere = true;
            gmControl.AddSpheres();
            gmControl.isAddingSphere = false;
            currentTimeToAddSpheres = 0f;
        }
    }

    public void ChangeEnemy()
    {
        currentEnemy++;

        if(currentEnemy > maxEnemies)
        {
            currentEnemy = 1;

            currentRound++;

            AlterGameplayParams();
            IncreaseScoreToWin();
        }

        gmControl.barToFill.FillImage(0);
        gmControl.currentScore = 0;
        // Targets are per enemy: with maxEnemies at 2, enemies 1 and 2 read indexes 0 and 1.
        gmControl.scoreToWin = initialScoreToWin.Length > 0 ? initialScoreToWin[currentEnemy - 1] : 0;
    }

    void IncreaseScoreToWin()
    {
        for(int i = 0; i < initialScoreToWin.Length; i++)
        {
            // Rounded growth. For example, 1000 at 0.125 becomes 1125, then 1266 (1125 × 0.125 =
            // 140.625, rounded to 141).
            initialScoreToWin[i] += (Mathf.RoundToInt(initialScoreToWin[i] * factorScoreToWin));
        }
    }

    void AlterGameplayParams()
    {
        currentMovementsToAdd--;
        if(currentMovementsToAdd < MaxMovementsToAdd)
        {
            currentMovementsToAdd = MaxMovementsToAdd;
        }

        currentSpheresToAdd++;
        if(currentSpheresToAdd > MaxSpheresToAdd)
        {
            currentSpheresToAdd = MaxSpheresToAdd;
        }

        // Attacks come one move sooner each round, down to the Max value. With the defaults of 6
        // and 2: 5, 4, 3, then 2.
        currentMovementsToStartAttack--;
        if(currentMovementsToStartAttack < MaxMovementsToStartAttack)
        {
            currentMovementsToStartAttack = MaxMovementsToStartAttack;
        }

        if (recursiveTime)
        {
            // With the defaults of 12, 6 and 0.125, the recursive branch gives 10.5, then 9.1875,
            // and so on. The other branch steps by 1.5: 10.5, 9, 7.5, then 6, where the clamp
            // holds it.
            timeToAddSpheres = timeToAddSpheres - (timeToAddSpheres * difficultyFactor);
        }

        else
        {
            timeToAddSpheres = timeToAddSpheres - (MinTimeToAddSpheres * difficultyFactor);
        }

        if(timeToAddSpheres < MaxTimeToAddSpheres)
        {
            timeToAddSpheres = MaxTimeToAddSpheres;
        }

        AlterGameplayObjects();
    }

    void AlterGameplayObjects()
    {
        // Pushes the round's values into GameManagerControl and restarts its move counters.
        gmControl.currentMovements = 0;
        gmControl.movementsToAddSpheres = currentMovementsToAdd;
        gmControl.currentMovementsToEnemyAttack = 0;
        gmControl.movementToActivateEnemyPower = currentMovementsToStartAttack;
        gmControl.numSpheresToAdd = currentSpheresToAdd;
    }
}
