/*
 * Drives a battle enemy. Start reads the enemy type and rank from PlayerPrefs, ChangeEnemy swaps
 * the UI Image sprite, and ShowEnemy hands the type to EnemyFX. Attack picks an attack by rank
 * first, with ranks 100 and 101 mapped to the two boss attacks, and otherwise by type 1 to 5. Each
 * attack picks random sphere indices and forwards them to SphereContainerControl, while the dark
 * attack affects every sphere at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyControl : MonoBehaviour
{
    //Vars
    public int typeOfEnemy;
    public int rankOfEnemy;
    public SphereContainerControl spheresContainerTmp;
    public int sphereToAffect;
    public Sprite[] allEnemySprites;
    private Image spriteSource;
    public GameManagerLevelControl gmLevel;
    public Animator enemyAttackAnimator;
    public EnemyFX enemyFX;

    // Start is called before the first frame update
    void Start()
    {
        typeOfEnemy = PlayerPrefs.GetInt("TypeOfEnemy"); //maximo 5
        rankOfEnemy = PlayerPrefs.GetInt("RankOfEnemy");
        print("Rango Enemigo: " + rankOfEnemy);
        spriteSource = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeEnemy(int newEnemy)
    {
        typeOfEnemy = newEnemy;
        // Types start at 1, so type 1 uses sprite 0.
        spriteSource.sprite = allEnemySprites[typeOfEnemy - 1];
    }

    public void ShowEnemy()
    {
        
        if(enemyFX != null)
        {
            // The same offset maps type 1 to the first MyType.Enemy value.
            enemyFX.StartEnemy((MyType.Enemy)(typeOfEnemy-1));
        }
    }

    public void Attack()
    {
        // Boss ranks take priority over the type, so a rank 100 or 101 enemy never uses its
        // elemental attack.
        switch(rankOfEnemy)
        {
            case (100): AttackRouletteBoss(); break;

            case (101): AttackSecondArcBoss(); break;

            default:
                // Types outside 1 to 5 perform no attack.
                switch(typeOfEnemy)
                {
                    case 1: AttackFire();   break;
                    case 2: AttackWater(); break;
                    case 3: AttackPlant(); break;
                    case 4: AttackLight(); break;
                    case 5: AttackDark(); break;
                }
                break;
        }
    }

    public void ShowAttackFX()
    {
        switch(typeOfEnemy)
        {
            case 1: 
                if(enemyAttackAnimator != null)
                {
                    enemyAttackAnimator.SetTrigger("FireAttack");
                }
                break;
            case 2: 
                if(enemyAttackAnimator != null)
                {
                    enemyAttackAnimator.SetTrigger("WaterAttack");
                }
                break;
            case 3: 
                if(enemyAttackAnimator != null)
                {
                    enemyAttackAnimator.SetTrigger("PlantAttack");
                }
                break;
            // Type 4 sets no attack animation trigger.
            case 4: break;
            case 5: 
                if(enemyAttackAnimator != null)
                {
                    enemyAttackAnimator.SetTrigger("DarknessAttack");
                }
                break;
        }
    }


    public void AttackFire()
    {

        // The loop runs rankOfEnemy + 1 times because of <=, so a rank 2 fire enemy hits three
        // random spheres, possibly the same one more than once.
        for (int i = 0; i <= rankOfEnemy; i++)
        {
            // Random.Range with int bounds excludes the maximum, giving 0 to numbOfSpheres - 1.
            sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
            spheresContainerTmp.SphereToAffect(sphereToAffect, 0, 0);
        }
    }

    public void AttackWater()
    {
        sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
        spheresContainerTmp.SphereToAffect(sphereToAffect, 1, 0);
    }

    public void AttackPlant()
    {
        sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
        spheresContainerTmp.SphereToAffect(sphereToAffect, 2, 0);
    }

    public void AttackLight()
    {
        sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
        spheresContainerTmp.SphereToAffect(sphereToAffect, 3, 0);
    }

    //Cambia sus esferas de lugar
    public void AttackRouletteBoss()
    {
        sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
        // The last argument carries the boss rank, 100 or 101, where regular attacks pass 0.
        spheresContainerTmp.SphereToAffect(sphereToAffect, 0, 100);
    }

    //Secuencia de presionar botones
    public void AttackSecondArcBoss()
    {
        sphereToAffect = Random.Range(0, spheresContainerTmp.numbOfSpheres);
        spheresContainerTmp.SphereToAffect(sphereToAffect, 0, 101);
    }

    public void AttackDark()
    {
        // Dark passes effect 4 to every sphere instead of choosing one.
        spheresContainerTmp.AffectAllSpheres(4);
    }
}
