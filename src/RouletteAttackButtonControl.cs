/*
 * One pressable button in the roulette boss minigame, spawned and registered by
 * RouletteAttackCanvasControl through SetFather. When canMove is set it drifts one unit per frame
 * on each axis and bounces between minPosition and maxPosition, and SetOrderlValues shows its
 * order number. A press goes through CheckCurrentTurn, which checks the parent canvas's turn. An
 * accepted press advances the turn, plays the touch sound and destroys the button after half a
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteAttackButtonControl : MonoBehaviour {

    private RouletteAttackCanvasControl fatherCanvas;
    
    //Movement Variables
    [Header("Movement Variables")]
    public int xDirectionMovement;
    public int yDirectionMovement;
    public Vector3 maxPosition;
    public Vector3 minPosition;
    List<int> initialDirections;

    //Order Variables
    public int orderOfAttack;
    [Header("Order Variables")]
    public bool canMove;

    //FXs Variables
    [Header("FXs Variables")]
    public GameObject soundFX;
    public GameObject deathBurstFX;
    Image imageControl;
    
    [Header("Other Variables")]
    public Text orderText;

    // Use this for initialization
    void Start() {

        imageControl = GetComponent<Image>();
        ChooseInitialDirections();
    }
	
	// Update is called once per frame
	void Update () {

        if(canMove)
        {
            Movement();
        }
	}

    private void Movement()
    {
        // Moves one local unit per frame on each axis, so the speed depends on frame rate.
        transform.localPosition = new Vector3(transform.localPosition.x + xDirectionMovement, transform.localPosition.y + yDirectionMovement, transform.position.z);

        // The direction flips only once a bound has been passed, so the button can overshoot by
        // one unit before turning back.
        if (transform.localPosition.x > maxPosition.x || transform.localPosition.x < minPosition.x)
        {
            xDirectionMovement *= -1;
        }

        if (transform.localPosition.y > maxPosition.y || transform.localPosition.y < minPosition.y)
        {
            yDirectionMovement *= -1;
        }
    }

    private void ChooseInitialDirections()
    {
        initialDirections = new List<int>();
        initialDirections.Add(1);
        initialDirections.Add(-1);

        // Random.Range(0, 2) yields 0 or 1, choosing +1 or -1 for each axis independently.
        int rndDirectionX = Random.Range(0, 2);
        int rndDirectionY = Random.Range(0, 2);

        xDirectionMovement = initialDirections[rndDirectionX] ;
        yDirectionMovement = initialDirections[rndDirectionY] ;
    }

    public void SetOrderlValues(int order)
    {
        orderOfAttack = order;
        orderText.text = orderOfAttack.ToString();
    }

    public void SetFather(RouletteAttackCanvasControl canvas)
    {
        fatherCanvas = canvas;
    }

    public void CheckCurrentTurn()
    {
        // In ordered mode only the button whose number equals currentTurn is accepted; other
        // presses are ignored.
        if (fatherCanvas.currentTurn == orderOfAttack && fatherCanvas.attacksHaveOrder)
        {
            fatherCanvas.IncreaseCurrentTurn();
            fatherCanvas.touchEffectSound.PlayClip();
            StartDestroy();
        }

        // In unordered mode any press counts as the next turn.
        if(!fatherCanvas.attacksHaveOrder)
        {
            fatherCanvas.touchEffectSound.PlayClip();
            fatherCanvas.IncreaseCurrentTurn();
            StartDestroy();
        }
    }

    public void StartDestroy()
    {
        // The image and number are hidden at once so the button looks gone during the half-second
        // wait before it is destroyed.
        imageControl.enabled = false;
        orderText.enabled = false;
        StartCoroutine(EffectuateDestroy());
    }

    private IEnumerator EffectuateDestroy()
    {
        yield return new WaitForSeconds(0.5f); //Duracion del FX
        // Removing from the parent's list before Destroy keeps destroyed buttons out of that list.
        fatherCanvas.RemoveAttackFromList(gameObject);
        Destroy(gameObject);
    }

    private IEnumerator EffectuateDestroy(GameObject fx)
    {
        yield return new WaitForSeconds(0.5f); //Duracion del FX
        Destroy(fx);
        Destroy(gameObject);
    }
}
