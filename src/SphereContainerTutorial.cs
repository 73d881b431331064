using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Sphere container class:
/// 
///     This class has all the code necesary to manage all the
///     spheres that are active on the screen:
///     -- Setting the initial set of spheres
///     -- Setting the radius to place the spheres
///     -- Add new sphere or new spheres
///     -- Destroying adjacent spheres
///     -- Testing the game over
/// </summary>

public class SphereContainerTutorial : MonoBehaviour {

    public float radius = 2f;           		//Radius of the circumference that the spheres will be placed
    public int minimunSpheres = 5;      		//The minimun number of spheres that can appear in the scene
    public int minSpheresToDelete = 4;  		//The minimun number of same type spheres required to destroy
    public SphereTutorialControl[] allSpheres;                 		//Array with all the spheres
    public int numbOfSpheres;

    public float angleToPositionSpheres;            //Angle necesary to place each sphere
    public GameManagerTutorial gmTmp;
    private int initialValueOfClickedSphere = 0;    //Initial value of the sphere that has been clicked for

    //reorder

    public SphereTutorialControl[] allSpheresTmp;             //Same as allSpheres but, to use to reorder the spheres

    //Centro
    public SphereTutorialControl objectToCreate;
    private SphereTutorialControl newSphere;
    private Vector2 vectorToCreateSphere;
    public int positionToCreateSphere = 0;    //New position to create sphere

    //Ordering spheres
    private bool orderingSpheres = false;
    private CircularLinkedList<SphereTutorialControl> circularSphereList;
    private bool hasRemovedSpheres = false;

    //Player
    public BarFillPowersControl barPowers;

    [Header("MyType Spheres Pref")]
    public TextAsset[] arrayOfPrefs;
	public string[] typesOfPref;
    public int randomPref;
    public int numbOfPrefs;
    

    //States
    [Header("Player power States")]
    public bool waterPower = false;

    //Fxs
    [Header("Fxs")]
    public GameObject trailPref;
    public GameObject sphereDeathPref;
    public PlaySound playMoveSphere;

    private bool isGameOver = false;
    IEnumerator coroutine;

    // Use this for initialization
    void Start () {
        //I get all the spheres that are active in the scene
        this.circularSphereList = new CircularLinkedList<SphereTutorialControl>();

        // Ring order is the child order; OrderSpheres gives each sphere its slot angle from its
        // index.
        this.allSpheres = transform.GetComponentsInChildren<SphereTutorialControl>();

        this.OrderSpheres();
        this.SetCircularList();

        // Always 8 in the tutorial, whatever the inspector holds.
        this.minimunSpheres = 8; //OVERRIDE

        // Update stays idle until this runs and sets gmTmp.setInitialType.
        Invoke("SetTypeOfSpheresByPref", 0.1f);
    }

    private void SetTypeOfSpheresByPref()
    {
        // The tutorial always uses the first pref asset.
        this.randomPref = 0;
        if (this.arrayOfPrefs[randomPref] != null)
        {
            this.typesOfPref = arrayOfPrefs[randomPref].text.Split('\n');
        }

        for (int i = 0; i < this.allSpheres.Length; i++)
        {
            // Sphere i takes line i modulo the line count, so a short file repeats: 3 lines over 8
            // spheres gives types 0,1,2,0,1,2,0,1. Every line must parse as an integer, and an
            // empty line makes int.Parse throw.
            this.allSpheres[i].SetTypeOfSphereByInitial(int.Parse(typesOfPref[i%typesOfPref.Length]));
        }
        gmTmp.setInitialType = true;
    }

    /// <summary>
    /// Sets the circular list.
    /// </summary>
    private void SetCircularList()
    {
        // Rebuilt from allSpheres in order, so this must run after every reorder or the run check
        // walks a stale ring.
        this.circularSphereList.Clear();
        if (allSpheres.Length > 0)
        {
            for (int index = 0; index < this.allSpheres.Length; index++)
            {
                circularSphereList.AddLast(this.allSpheres[index]);
            }
        }
    }

    public void GameOver()
    {
        // Runs only once, even if called again.
        if (this.isGameOver) { return; }
        this.isGameOver = true;
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            this.allSpheres[index].StartDestroy();
        }
    }

    /// <summary>
    /// Addings the new spheres.
    /// </summary>
    /// <param name="quantity">Quantity.</param>
    private void AddNewSpheres(int quantity)
    {
        gmTmp.isAddingSphere = true;
        if (quantity > 0)
        {
            // Adds a single sphere per call, whatever the quantity. The Update cycle adds the
            // rest: each sphere triggers a reorder, a check, then another add after 0.5 s. Going
            // from 5 to 8 spheres takes three cycles.
            this.AddNewSphere().factorSpeed = 1.5f;
            // isAddingSphere stays true until the ring reaches minimunSpheres.
            if (this.minimunSpheres <= this.numbOfSpheres)
            {
                gmTmp.isAddingSphere = false;
            }
        }
    }

    public bool IsAnySphereMoving()
    {
        bool response = false;
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            if (this.allSpheres[index].isMoving)
            {
                response = true;
            }
        }
        return response;
    }
	
    // Update is called once per frame
    void Update () {
        if (this.isGameOver) { return; }
        if (!gmTmp.setInitialType) {return; }
        if (this.orderingSpheres && !this.IsAnySphereMoving())
        {
            // Cleared first so that one check runs per settle of the ring.
            this.orderingSpheres = false;
            this.hasRemovedSpheres = false;
            // A pending water power replaces the run check for this pass.
            if (this.waterPower)
            {
                Debug.Log("CheckWaterCenterSpherers");
                this.CheckWaterCenterSpheres();
            } else {
                this.CheckAdjacentSpheres();
            }
            // Refilling waits until a pass removes nothing. The check that removes spheres sets this
            // flag.
            if (!this.hasRemovedSpheres)
            {
                StartCoroutine(this.AddSpheresInvoke());
            }
        }
    }

    /// <summary>
    /// Adds the spheres invoke.
    /// </summary>
    private IEnumerator AddSpheresInvoke()
    {
        yield return new WaitForSeconds(0.5f);
        if (this.minimunSpheres > this.numbOfSpheres)
        {
            this.AddNewSpheres(this.minimunSpheres - this.numbOfSpheres);
        }
    }

    /// <summary>
    /// Checks the water center spheres when the water power is activated.
    /// </summary>
    private void CheckWaterCenterSpheres()
    {
        List<SphereTutorialControl> spheresNotToRemove = new List<SphereTutorialControl>();
        List<SphereTutorialControl> spheresToRemove = new List<SphereTutorialControl>();
        int addScoreFactor = 0;

        foreach (SphereTutorialControl sphere in this.allSpheres)
        {
            //I check if the sphere is not water
            if (sphere.typeOfSphere != MyType.Sphere.Water)
            {
                //I save all the spheres that are not water spheres
                spheresNotToRemove.Add(sphere);
            }
            else {
                //In other case, I destroy the spheres that are from the water type
                spheresToRemove.Add(sphere);
            }
        }

        //Assigning the spheres that aren't water type
        this.allSpheres = spheresNotToRemove.ToArray();
        this.numbOfSpheres = this.allSpheres.Length;

        // The score counts the spheres that stay, not the water spheres removed; with none left
        // there is nothing to score.
        if (spheresNotToRemove.Count > 0)
        {
            int points = (int)gmTmp.IncreaseScore(spheresNotToRemove.Count, spheresNotToRemove[0].effectivityPower);

            // The popup appears at the middle kept sphere, for example index 3 of 7.
            SphereTutorialControl sphereScore = spheresNotToRemove[Mathf.FloorToInt(spheresNotToRemove.Count / 2)];
            gmTmp.AddScore(points, sphereScore.transform.localPosition);
        }

        foreach(SphereTutorialControl sphereToRemove in spheresToRemove)
        {
            sphereToRemove.StartDestroy();
        }

        this.OrderSpheres();
        this.SetCircularList();
        this.hasRemovedSpheres = true;
        // Cleared so the next settled pass goes back to the run check.
        this.waterPower = false;
    }

    /// <summary>
    /// Checks the adjacent spheres.
    /// </summary>
    private void CheckAdjacentSpheres()
    {
        Node<SphereTutorialControl> initialHead = circularSphereList.Head;
        Node<SphereTutorialControl> head = initialHead;
        List<SphereTutorialControl> spheresToRemoveTmp = null;
        int count = 0;

        // Rings of fewer than 3 spheres are never checked.
        if (this.numbOfSpheres < 3) { return; }
        //If the counter of the spheres that are the same reaches the minimum, the spheres should be destroyed
        do {
            SphereTutorialControl sphere = head.Value;
            SphereTutorialControl nextSphere = head.Next.Value;
            count = 0;
            // Extends a run of equal types along the circular list, so a run can wrap past the
            // head.
            if (sphere.typeOfSphere == nextSphere.typeOfSphere)
            {
                count++;
                Node<SphereTutorialControl> tempHead = head;
                Node<SphereTutorialControl> currentNode = head.Next;
                spheresToRemoveTmp = new List<SphereTutorialControl>();
                spheresToRemoveTmp.Add(sphere);
                spheresToRemoveTmp.Add(nextSphere);
                SphereTutorialControl currentSphere = null;
                SphereTutorialControl followingSphere = null;
                do {
                    count++;
                    currentSphere = currentNode.Value;
                    followingSphere = currentNode.Next.Value;
                    if (currentSphere.typeOfSphere == followingSphere.typeOfSphere)
                    {
                        spheresToRemoveTmp.Add(followingSphere);
                        currentNode = currentNode.Next;
                    }
                    else {
                        break;
                    }
                    // Stops a ring of one colour from looping forever.
                    if(spheresToRemoveTmp.Count >= this.numbOfSpheres)
                    {
                        break;
                    }

                } while (nextSphere.typeOfSphere == followingSphere.typeOfSphere);
            }
            head = head.Next;
            // Stops at the first run reaching minSpheresToDelete; otherwise it stops after one
            // full turn of the ring.
            if (count >= minSpheresToDelete) { break; }
            if (initialHead == head) { break; }
        } while (head.Next != null);

        if(spheresToRemoveTmp != null) {
            // Only the last run found is kept, and it is removed only if it is long enough.
            if(spheresToRemoveTmp.Count >= this.minSpheresToDelete)
            {
                SphereTutorialControl[] spheresToNotRemove = new SphereTutorialControl[allSpheres.Length - spheresToRemoveTmp.Count];
                int index = 0;
                foreach(SphereTutorialControl spereInAll in allSpheres)
                {
                    bool hadRemoved = false;
                    foreach(SphereTutorialControl sphereToRemove in spheresToRemoveTmp)
                    {
                        // Matched by reference, so the kept array holds exactly the spheres
                        // outside the run.
                        if(spereInAll == sphereToRemove)
                        {
                            hadRemoved = true;
                        }
                    }
                    if(!hadRemoved)
                    {
                        spheresToNotRemove[index] = spereInAll;
                        index++;
                    }
                }

                //Asignar las esferas que empiezan
                this.allSpheres = spheresToNotRemove;
                this.numbOfSpheres = this.allSpheres.Length;

                int points = (int)gmTmp.IncreaseScore(spheresToRemoveTmp.Count, spheresToRemoveTmp[0].effectivityPower);

                SphereTutorialControl sphereScore = spheresToRemoveTmp[Mathf.FloorToInt(spheresToRemoveTmp.Count / 2)];
                gmTmp.AddScore(points, sphereScore.transform.localPosition);

                // The bar for that colour fills by the number of spheres removed, for example 5
                // for a run of 5.
                barPowers.FillBar((int)spheresToRemoveTmp[0].typeOfSphere, spheresToRemoveTmp.Count);
                foreach (SphereTutorialControl sphereToRemove in spheresToRemoveTmp)
                {
                    sphereToRemove.StartDestroy();
                }
                this.hasRemovedSpheres = true;
            }
        }
    }

    /// <summary>
    /// Applies the sphere destruction.
    /// </summary>
    public void ApplySphereDestruction()
    {
        this.OrderSpheres();
        this.SetCircularList();
        this.hasRemovedSpheres = true;
    }

    /// <summary>
    /// Orders the spheres.
    /// </summary>
    private void OrderSpheres()
    {
        //Set the radius and the angle to set the spheres in the container
        this.numbOfSpheres = this.allSpheres.Length;
        // Radius stays 0.86 up to 8 spheres and then grows by 0.11 per sphere: 10 spheres give
        // 1.1. The angle is 360 / n, so 8 spheres sit 45° apart.
        if (this.numbOfSpheres <= 8){
            this.radius = 0.86f;
        }
        else if (this.numbOfSpheres > 8){
            this.radius = this.numbOfSpheres * 0.11f;
        }
        this.angleToPositionSpheres = 360f / this.numbOfSpheres;
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            this.allSpheres[index].angleInCircumference = this.angleToPositionSpheres * index;
            this.allSpheres[index].currentRadiusCircumference = this.radius;
            // References are set again on every sphere so that newly added ones get them too.
            this.allSpheres[index].gmTmp = this.gmTmp;
            this.allSpheres[index].sphereContainer = this;
            this.allSpheres[index].ResetSpherePosition();
        }
        // Makes Update run a check once the spheres stop moving.
        this.orderingSpheres = true;
    }

    /// <summary>
    /// Orders the spheres after movement.
    /// </summary>
    public void OrderSpheresAfterMovement(float positionToStart)
    {
        // Moves the clicked sphere from initialValueOfClickedSphere to finalCuadrant and shifts
        // the spheres between them by one. Slot positions are truncated to int.
        int finalCuadrant = (int)positionToStart;
        this.allSpheresTmp = new SphereTutorialControl[this.allSpheres.Length];
        // Start in the lower half: with n 8, start 1 and end 4, the new order is
        // a0,a2,a3,a4,a1,a5,a6,a7.
        if (this.initialValueOfClickedSphere >= 0 && this.initialValueOfClickedSphere < this.numbOfSpheres / 2)
        {
            for (int index = 0; index < this.initialValueOfClickedSphere; index++)
            {
                this.allSpheresTmp[index] = this.allSpheres[index];
            }
            for (int index = finalCuadrant + 1; index < this.numbOfSpheres; index++)
            {
                this.allSpheresTmp[index] = this.allSpheres[index];
            }
            for (int index = this.initialValueOfClickedSphere; index < finalCuadrant; index++)
            {
                this.allSpheresTmp[index] = this.allSpheres[index + 1];
            }
            this.allSpheresTmp[finalCuadrant] = allSpheres[this.initialValueOfClickedSphere];
        }
        // Start in the upper half: with n 8, start 6 and end 2, the new order is
        // a0,a1,a6,a2,a3,a4,a5,a7. When the start equals n / 2, every slot from 1 up to the start
        // is shifted instead.
        if (this.initialValueOfClickedSphere >= this.numbOfSpheres / 2 && this.initialValueOfClickedSphere <= this.numbOfSpheres)
        {
            for (int index = 0; index <= finalCuadrant; index++)
            {
                this.allSpheresTmp[index] = this.allSpheres[index];
            }
            for (int index = this.initialValueOfClickedSphere + 1; index < this.numbOfSpheres; index++)
            {
                this.allSpheresTmp[index] = this.allSpheres[index];
            }
            if (this.initialValueOfClickedSphere == Mathf.FloorToInt(this.numbOfSpheres / 2))
            {
                for (int index = this.initialValueOfClickedSphere; index > 0; index--)
                {
                    this.allSpheresTmp[index] = this.allSpheres[index - 1];
                }
            }
            else
            {
                for (int index = this.initialValueOfClickedSphere; index > finalCuadrant; index--)
                {
                    this.allSpheresTmp[index] = this.allSpheres[index - 1];
                }
            }
            this.allSpheresTmp[finalCuadrant] = allSpheres[this.initialValueOfClickedSphere];
        }
        // Slots not written by either branch stay null, and ResetSpheresValues skips null slots.
        this.allSpheres = this.allSpheresTmp;
        this.ResetSpheresValues();

        this.orderingSpheres = true;
    }

    /// <summary>
    /// Sets the index of the initial value of clicked sphere.
    /// </summary>
    /// <param name="positionInitial">Position initial.</param>
    public void SetInitialValueOfClickedSphere(float positionInitial)
    {
        this.initialValueOfClickedSphere = (int)positionInitial;
    }

    /// <summary>
    /// Adds the new sphere.
    /// </summary>
    public SphereTutorialControl AddNewSphere()
    {
        // The integer Range excludes its maximum, so the new sphere never goes after the last
        // slot; with no spheres it returns 0.
        this.positionToCreateSphere = UnityEngine.Random.Range (0, this.numbOfSpheres);
        SphereTutorialControl newSphere = CreateNewSphere(this.positionToCreateSphere);
        this.numbOfSpheres += 1;
        this.allSpheresTmp = new SphereTutorialControl[this.numbOfSpheres];
        // With 5 spheres and slot 2, the old 0–1 stay in place, the old 2–4 move to 3–5, and the
        // new sphere takes slot 2.
        for (int index = 0; index < this.positionToCreateSphere; index++)
        {
            this.allSpheresTmp[index] = allSpheres[index];
        }
        for (int index = this.positionToCreateSphere + 1; index < this.numbOfSpheres; index++)
        {
            this.allSpheresTmp[index] = allSpheres[index - 1];
        }
        // newSphere is the field set by CreateNewSphere and holds the same object as the local.
        this.allSpheresTmp[this.positionToCreateSphere] = this.newSphere;
        this.allSpheres = this.allSpheresTmp;
        // Gives the new sphere its ring slot, so it moves in from where it was spawned.
        this.OrderSpheres();
        this.ResetSpheresValues();
        newSphere.AddTrailFXs();
        return newSphere;
    }

    /// <summary>
    /// Creates the new sphere.
    /// </summary>
    /// <returns>The new sphere created.</returns>
    /// <param name="positionToCreateSphere">Position to create sphere.</param>
    public SphereTutorialControl CreateNewSphere(int positionToCreateSphere)
    {
        // Spawns outside the ring, 2 units beyond the radius, using the angle from before the
        // count grows: with 8 spheres, slot 2 is at 90° and radius 2.86, giving (0, 2.86).
        float x = Mathf.Cos(this.angleToPositionSpheres * positionToCreateSphere * Mathf.Deg2Rad) * (this.radius + 2);
        float y = Mathf.Sin(this.angleToPositionSpheres * positionToCreateSphere * Mathf.Deg2Rad) * (this.radius + 2);
        this.vectorToCreateSphere = new Vector2(x, y);
        this.newSphere = Instantiate(this.objectToCreate,this.vectorToCreateSphere, this.transform.rotation);
        this.newSphere.transform.parent = this.gameObject.transform;
        return this.newSphere;
    }

    /// <summary>
    /// Spheres to affect.
    /// </summary>
    /// <param name="affect">Affect.</param>
    /// <param name="typeOfEffect">Type of effect.</param>
    public void SphereToAffect(int affect, int typeOfEffect)
    {
        int i = 0, randomIndex = 0;
        //If the sphere doesnt have previous effect on it, the sphere is affected
        if (!this.allSpheres[affect].haveEnemyEffect)
        {
            this.allSpheres[affect].InstantiateEffect(typeOfEffect);
            i = 4;
        }
        //If the sphere is affect by the enemy, we will try to affect 
        //some of the spheres. If the omitted spheres has the same
        //affection, we will try 3 times to find another sphere
        else if (this.allSpheres[affect].haveEnemyEffect)
        {
            // Up to three random retries when the chosen sphere already has an effect; if all
            // three hit affected spheres, nothing is affected. Setting i to 4 ends the loop.
            while (i < 3)
            {
                randomIndex = Random.Range(0, this.numbOfSpheres);
                if (!this.allSpheres[randomIndex].haveEnemyEffect)
                {
                    this.allSpheres[randomIndex].InstantiateEffect(typeOfEffect);
                    i = 4;
                }
                else if (this.allSpheres[randomIndex].haveEnemyEffect)
                {
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Resets the spheres values.
    /// </summary>
    private void ResetSpheresValues()
    {
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            if (this.allSpheres[index] != null)
            {
                this.allSpheres[index].angleInCircumference = this.angleToPositionSpheres * index;
                this.allSpheres[index].ResetSpherePosition();
            }
        }
        this.SetCircularList();
    }

    /// <summary>
    /// Affects all spheres.
    /// </summary>
    /// <param name="typeOfEffect">Type of effect.</param>
    public void AffectAllSpheres(int typeOfEffect)
    {
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            if (!this.allSpheres[index].haveEnemyEffect)
            {
                this.allSpheres[index].InstantiateEffect(typeOfEffect);
            }
        }
    }

    /// <summary>
    /// Applies the water power.
    /// </summary>
    public void ApplyWaterPower()
    {
        for (int index = 0; index < this.numbOfSpheres; index++)
        {
            // The flags are set only when at least one water sphere exists; with none, the next
            // pass is a normal run check.
            if (this.allSpheres[index].typeOfSphere == MyType.Sphere.Water)
            {
                this.allSpheres[index].MoveSphereToCenter();
                this.orderingSpheres = true;
                waterPower = true;
            }
        }
    }

    /// <summary>
    /// Gets a random set of spheres that have a diferent type than the given one 
    /// </summary>
    /// <param name="excludeSphere">Type of sphere that is excluded from the random selection</param>
    /// <param name="quantity">Quantity of spheres that have to returned</param>
    /// <returns>Returns the list with the desired spheres</returns>
    public List<SphereTutorialControl> GetRandomSpheresExceptType(MyType.Sphere excludeSphere, int quantity)
    {
        List<int> spheresIndexToChoose = new List<int>();
        List<SphereTutorialControl> response = new List<SphereTutorialControl>();
        //We check if the quantity asked is not overpased
        if(quantity >= this.numbOfSpheres) {
            quantity = this.numbOfSpheres - 1;
        }
        for (int index = 0; index < allSpheres.Length; index++)
        {
            if(this.allSpheres[index].typeOfSphere != excludeSphere)
            {
                spheresIndexToChoose.Add(index);
            }
        }
        //We shuffle the list so we have a completly random list
        spheresIndexToChoose = Utils.Shuffle(spheresIndexToChoose);

        //We get the quantity asked from the shuffle list and put it in the response
        for(int index = 0; index < spheresIndexToChoose.Count; index++)
        {
            if(index < quantity)
            {
                // Returns fewer than asked when fewer spheres of the other types exist.
                response.Add(this.allSpheres[spheresIndexToChoose[index]]);
            }
        }

        return response;
    }

    public void FinalizeLightPower()
    {
        // Triggers a run check once the converted spheres settle.
        this.orderingSpheres = true;
    }

    public void PlayMoveSphereSound()
    {
        this.playMoveSphere.PlayClip();
    }

    public void ApplicatePlantEffect()
    {
        int randomIndex = Random.Range(0, this.allSpheres.Length);
        this.allSpheres[randomIndex].AffectByPlantAttack();
    }
}
