/*
 * Runs the roulette boss minigame: buttons appear in fixed slots and the player must press them
 * all, in numbered order for some phases. StartAttack resets the turn to 1, fills five slots,
 * shows the dark background and calls EffectuateAttack. EffectuateAttack reads the phase and
 * difficulty loaded in Start, spawns the buttons and, in ordered mode, deals each one a distinct
 * number. Buttons call IncreaseCurrentTurn on each accepted press and RemoveAttackFromList as they
 * are destroyed. Once every button has been accepted, the background fades and sphere movement is
 * unblocked.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouletteAttackCanvasControl : MonoBehaviour
{
    public GameObject attackButton;
    List<Vector3> allPosiblePositions;

    //Attack Button Variables
    [Header("Attack Button Variables")]
    public List<RouletteAttackButtonControl> allRouleteAttacks;

    //Numerate Attack Variables
    [Header("Numerate Attack Variables")]
    public bool attacksHaveOrder;
    /// <summary>
    /// Numbers not yet given to a button; filled with 1 to numberOfAttacks and emptied as they are
    /// dealt out.
    /// </summary>
    List<int> numbOrdersList;
    
    //Difficulty Attack Variables
    [Header("Difficulty Attack Variables")]
    public bool attacksCanMove;
    public int enemyPhase;
    public int bossDificult;
    public int numberOfAttacks;

    [Header("Other Variables")]
    public Animator blackBGImage;
    public GameManagerControl gmTmp;
    public PlaySound touchEffectSound;
    /// <summary>
    /// The number the next accepted button must carry; it starts at 1 to match the first order
    /// number.
    /// </summary>
    public int currentTurn = 1;

    // Use this for initialization
    void Start() {

        enemyPhase = PlayerPrefs.GetInt("PhaseOfEnemy");
        bossDificult = PlayerPrefs.GetInt("DifficultyOfEnemy");
    }
	
	// Update is called once per frame
	void Update () {
        
        
    }

    public void StartAttack()
    {
        // Reset so that a repeated attack counts from 1 again.
        currentTurn = 1;
        allPosiblePositions = new List<Vector3>();
        allPosiblePositions.Add(new Vector3(-70, 20, 0));
        allPosiblePositions.Add(new Vector3(70, 20, 0));
        allPosiblePositions.Add(new Vector3(-70, -170, 0));
        allPosiblePositions.Add(new Vector3(70, -170, 0));
        allPosiblePositions.Add(new Vector3(0, -90, 0));

        numbOrdersList = new List<int>();

        blackBGImage.gameObject.SetActive(true);
        blackBGImage.SetBool("isDisappear", false);

        EffectuateAttack();
    }

    private void EffectuateAttack()
    {
        //Select configuration
        switch(enemyPhase)
        {
            case 1: //Pure Flames
                attacksHaveOrder = true;
                attacksCanMove = false;
                switch(bossDificult)
                {
                    case 1: numberOfAttacks = 3; break;
                    case 2: numberOfAttacks = 4; break;
                    case 3: numberOfAttacks = 5; break;
                }
                break;
            case 2: //Arsonist
                attacksHaveOrder = false;
                attacksCanMove = true;
                switch (bossDificult)
                {
                    case 1: numberOfAttacks = 3; break;
                    case 2: numberOfAttacks = 4; break;
                    case 3: numberOfAttacks = 5; break;
                }
                break;
            case 3: //Flame Elemental
                attacksHaveOrder = true;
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
            if(attacksHaveOrder)
            {
                // Orders are 1-based so they line up with currentTurn.
                numbOrdersList.Add(i + 1);
            }
            
            GameObject attackForSpawn = Instantiate(attackButton, gameObject.transform.localPosition, transform.rotation);
            attackForSpawn.transform.SetParent(gameObject.transform);
            attackForSpawn.GetComponent<RouletteAttackButtonControl>().canMove = attacksCanMove;
            attackForSpawn.GetComponent<RouletteAttackButtonControl>().SetFather(GetComponent<RouletteAttackCanvasControl>());
            // Slot i comes from five fixed positions, so numberOfAttacks must not exceed five.
            attackForSpawn.gameObject.transform.localPosition = allPosiblePositions[i];
            allRouleteAttacks.Add(attackForSpawn.GetComponent<RouletteAttackButtonControl>());

        }

        

        if(attacksHaveOrder)
        {
            // Deals the numbers like a shuffle, each pass giving a random remaining number to the
            // next button; with {1,2,3} and draws of index 1, 1, 0, the buttons get 2, 3 and 1.
            int posForRouleteAttack = 0;
            // The body runs before the test, so this relies on the list holding at least one
            // number.
            do
            {
                int numbSelected = Random.Range(0, numbOrdersList.Count);

                allRouleteAttacks[posForRouleteAttack].SetOrderlValues(numbOrdersList[numbSelected]);
    
                posForRouleteAttack++;

                // Remove deletes by value; the numbers are distinct, so exactly the one just dealt
                // is removed.
                numbOrdersList.Remove(numbOrdersList[numbSelected]);
            } while (numbOrdersList.Count > 0);

            
        } //Set order on each attack
    }

    public void IncreaseCurrentTurn()
    {
        currentTurn += 1;
        // After numberOfAttacks accepted presses currentTurn is numberOfAttacks + 1, for example 4
        // after three buttons, which ends the minigame.
        if (currentTurn > numberOfAttacks)
        {
            blackBGImage.SetBool("isDisappear", true);
            gmTmp.blockSphereMovement = false;
        }
    }

    public void RemoveAttackFromList(GameObject attack)
    {
        allRouleteAttacks.Remove(attack.GetComponent<RouletteAttackButtonControl>());
    }
}
