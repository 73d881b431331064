/*
 * Runs a boss minigame in which several buttons appear and the player must press the one marked as
 * correct. StartAttack shows the dark background animator, fills five fixed local slots and calls
 * EffectuateAttack. EffectuateAttack reads the phase and difficulty loaded in Start, spawns one
 * SecondArcBossAttackButtonControl per attack, picks the correct index and gives each button its
 * sprite. Each button reports its slot index to CompareCorrectAttackButton when pressed. A match
 * destroys every button and, half a second later, fades the background and lets the spheres move
 * again through the game manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossAttackCanvasControl : MonoBehaviour
{
    public GameObject attackButton;
    /// <summary>
    /// Local slot positions, indexed by spawn order; there are five entries, so numberOfAttacks
    /// must stay at five or below.
    /// </summary>
    List<Vector3> allPosiblePositions;

    //Attack Button Variables
    [Header("Attack Button Variables")]
    public List<SecondArcBossAttackButtonControl> allBossAttacks;

    //Difficulty Attack Variables
    [Header("Difficulty Attack Variables")]
    public bool attacksCanMove;
    public int enemyPhase;
    public int bossDificult;
    public int numberOfAttacks;

    //Select Correct Button Variables
    [Header("Select Correct Button Variables")]
    public int correctButtonPosition = 1;

    [Header("Other Variables")]
    public Animator blackBGImage;
    public GameManagerControl gmTmp;
    public PlaySound touchEffectSound;

    // Use this for initialization
    void Start() {

        // Both values come from PlayerPrefs, so they must be stored before this Start runs; a
        // missing key yields 0, which matches no case in EffectuateAttack.
        enemyPhase = PlayerPrefs.GetInt("PhaseOfEnemy");
        bossDificult = PlayerPrefs.GetInt("DifficultyOfEnemy");
    }
	
	// Update is called once per frame
	void Update () {
        
        
    }

    public void StartAttack()
    {
        allPosiblePositions = new List<Vector3>();
        allPosiblePositions.Add(new Vector3(-70, 20, 0));
        allPosiblePositions.Add(new Vector3(70, 20, 0));
        allPosiblePositions.Add(new Vector3(-70, -170, 0));
        allPosiblePositions.Add(new Vector3(70, -170, 0));
        allPosiblePositions.Add(new Vector3(0, -90, 0));

        blackBGImage.gameObject.SetActive(true);
        blackBGImage.SetBool("isDisappear", false);

        EffectuateAttack();
    }

    private void EffectuateAttack()
    {
        //Select configuration
        switch(enemyPhase)
        {
            case 1: //Segundo arco de la primera esfera (jefe primera esfera, arco dos)
                attacksCanMove = false;
                switch(bossDificult)
                {
                    case 1: numberOfAttacks = 3; break;
                    case 2: numberOfAttacks = 4; break;
                    case 3: numberOfAttacks = 5; break;
                }
                break;
            case 2: //Primer arco de la segunda esfera (jefe segunda esfera, arco 1)
                attacksCanMove = true;
                switch (bossDificult)
                {
                    case 1: numberOfAttacks = 3; break;
                    case 2: numberOfAttacks = 4; break;
                    case 3: numberOfAttacks = 5; break;
                }
                break;
            case 3: //Segundo arco de la segunda esfera (jefe segunda esfera, arco 2)
                attacksCanMove = true;
                switch (bossDificult)
                {
                    case 1: numberOfAttacks = 3; break;
                    case 2: numberOfAttacks = 4; break;
                    case 3: numberOfAttacks = 5; break;
                }
                break;
        }

        for (int i = 0; i < numberOfAttacks; i++)
        {
            
            // Each button is parented to this canvas and placed at slot i; positionInList = i is
            // the value it reports on press and the one compared with correctButtonPosition.
            GameObject attackForSpawn = Instantiate(attackButton, gameObject.transform.localPosition, transform.rotation);
            attackForSpawn.transform.SetParent(gameObject.transform);
            attackForSpawn.GetComponent<SecondArcBossAttackButtonControl>().canMove = attacksCanMove;
            attackForSpawn.GetComponent<SecondArcBossAttackButtonControl>().positionInList = i;
            attackForSpawn.GetComponent<SecondArcBossAttackButtonControl>().SetFather(GetComponent<BossAttackCanvasControl>());
            attackForSpawn.gameObject.transform.localPosition = allPosiblePositions[i];
            allBossAttacks.Add(attackForSpawn.GetComponent<SecondArcBossAttackButtonControl>());

        }

        // The correct index is drawn after spawning because its range comes from
        // allBossAttacks.Count.
        SetCorrectAttackButton();

        for (int i = 0; i < numberOfAttacks; i++)
        {
            int respectiveSprite = 0;
            // Sprite 1 marks the correct button and sprite 0 all others; with 4 buttons and
            // correctButtonPosition 2, only the third button gets sprite 1.
            if(allBossAttacks[i].positionInList == correctButtonPosition)
            {
                respectiveSprite = 1;
            }
            else
            {
                respectiveSprite = 0;
            }
            allBossAttacks[i].SetRespectiveSprite(respectiveSprite);
        }


    }

    public void SetCorrectAttackButton()
    {
        // Random.Range with int arguments excludes the upper bound, so the result is 0 to Count -
        // 1.
        correctButtonPosition = Random.Range(0, allBossAttacks.Count);
    }

    public void CompareCorrectAttackButton(int pressedPos)
    {
        // A wrong press does nothing here, so the player can keep trying.
        if(correctButtonPosition == pressedPos)
        {
            RemoveAllAttackFromList();
            // The half-second delay matches the buttons' own destroy delay before the background
            // fades.
            Invoke("UnfreezeGameplay", 0.5f);
        }
    }

    public void RemoveAttackFromList(GameObject attack) //Cuando se destruyen los botones de boton correcto y de boton incorrecto
    {
        allBossAttacks.Remove(attack.GetComponent<SecondArcBossAttackButtonControl>());
    }

    private void RemoveAllAttackFromList() //Cuando se destruyen todos los botones de ataque, para dar por terminado la pelea de jefe
    {
        // Indexing by i is valid during this loop because each button removes itself from
        // allBossAttacks only after its own 0.5 s coroutine.
        for (int i = 0; i < numberOfAttacks; i++)
        {
            allBossAttacks[i].StartDestroy();
        }
    }

    private void UnfreezeGameplay()
    {
        blackBGImage.SetBool("isDisappear", true);
        // Clearing this flag hands control of the spheres back to the game manager.
        gmTmp.blockSphereMovement = false;
    }
}
