/*
 * One button in the correct-button boss minigame, spawned by BossAttackCanvasControl, which sets
 * canMove, the positionInList slot index, the parent and the sprite. When allowed it drifts one
 * unit per frame per axis and bounces between minPosition and maxPosition from a random starting
 * direction. A press reports positionInList to the parent through CheckCorrectButton. When the
 * parent ends the round it calls StartDestroy, which hides the image and then removes and destroys
 * the button half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecondArcBossAttackButtonControl : MonoBehaviour {

    private BossAttackCanvasControl fatherCanvas;
    
    //Movement Variables
    [Header("Movement Variables")]
    public int xDirectionMovement;
    public int yDirectionMovement;
    public Vector3 maxPosition;
    public Vector3 minPosition;
    List<int> initialDirections;

    //Order Variables
    [Header("Order Variables")]
    public bool canMove;

    //Position In List Variables
    [Header("Position In List Variables")]
    public int positionInList;
    public List<Sprite> allPosibleSprites;

    //FXs Variables
    [Header("FXs Variables")]
    public GameObject soundFX;
    public GameObject deathBurstFX;
    Image imageControl;
    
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
        // One local unit per frame on each axis; the direction flips only after a bound has been
        // passed, so a one-unit overshoot is possible.
        transform.localPosition = new Vector3(transform.localPosition.x + xDirectionMovement, transform.localPosition.y + yDirectionMovement, transform.position.z);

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

        // Random.Range(0, 2) yields 0 or 1, picking +1 or -1 per axis.
        int rndDirectionX = Random.Range(0, 2);
        int rndDirectionY = Random.Range(0, 2);

        xDirectionMovement = initialDirections[rndDirectionX] ;
        yDirectionMovement = initialDirections[rndDirectionY] ;
    }

    public void SetFather(BossAttackCanvasControl canvas)
    {
        fatherCanvas = canvas;
    }

    public void CheckCorrectButton()
    {
        // The parent decides whether this is the correct button; nothing changes here on a wrong
        // press.
        fatherCanvas.CompareCorrectAttackButton(positionInList);
    }

    public void SetRespectiveSprite(int spriteIndex)
    {
        // The Image is fetched here as well because the parent calls this right after Instantiate,
        // before this component's Start has run.
        imageControl = GetComponent<Image>();
        // Index 1 is the correct-button sprite and 0 the normal one, so the list needs at least
        // two sprites.
        imageControl.sprite = allPosibleSprites[spriteIndex];

    }

    public void StartDestroy()
    {
        imageControl.enabled = false;
        StartCoroutine(EffectuateDestroy());
    }

    private IEnumerator EffectuateDestroy()
    {
        yield return new WaitForSeconds(0.5f); //Duracion del FX
        // Removal waits for the delay, which lets the parent keep indexing its list while it
        // starts destroying every button.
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
