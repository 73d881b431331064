/*
 * Lays out the container's child spheres evenly on a ring, keeps them in allSpheres and in a
 * circular linked list rebuilt in the same order, and removes runs of neighbouring spheres of one
 * type. Start places the children and, 0.1 s later, types them from a randomly chosen text asset.
 * A click reports the sphere's old and new slots so OrderSpheresAfterMovement can shift the array.
 * Moves set orderingSpheres; Update waits until no sphere is moving, runs one match check or the
 * water removal, and if nothing was removed schedules a refill toward minimunSpheres.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SphereContainerControl : MonoBehaviour
{
    /// <summary>
    /// Overwritten by OrderSpheres on every layout: 0.86 for up to 8 spheres, otherwise 0.11 per
    /// sphere, so 12 spheres give 1.32.
    /// </summary>
    public float radius = 2f;
    /// <summary>
    /// Ring order: the sphere at index i is placed at angle i * angleToPositionSpheres, and the
    /// linked list is rebuilt from this order.
    /// </summary>
    public SphereControl[] allSpheres;
    /// <summary>
    /// Kept equal to allSpheres.Length by OrderSpheres and the removal methods; most loops are
    /// bounded by this count rather than the array length.
    /// </summary>
    public int numbOfSpheres;
    /// <summary>
    /// Degrees between neighbouring slots, 360 divided by the count; 8 spheres give 45.
    /// </summary>
    public float angleToPositionSpheres;
    public GameManagerControl gmTmp;
    /// <summary>
    /// Replaced in Start by the starting count, so refills aim to restore the opening number of
    /// spheres.
    /// </summary>
    public int minimunSpheres = 5;

    /// <summary>
    /// Slot the clicked sphere held before its move; SetInitialValueOfClickedSphere must set it
    /// before OrderSpheresAfterMovement reads it.
    /// </summary>
    int initialValueOfClickedSphere;

    public SphereControl[] allSpheresTmp;
    public SphereControl objectToCreate;
    SphereControl newSphere;
    Vector2 vectorToCreateSphere;
    public int positionToCreateSphere;

    /// <summary>
    /// Set whenever positions change; Update clears it only once every sphere has stopped, so each
    /// settle triggers one check.
    /// </summary>
    private bool orderingSpheres;

    /// <summary>
    /// Because the list wraps, CheckAdjacentSpheres treats the last and first slots as neighbours.
    /// </summary>
    CircularLinkedList<SphereControl> circularSphereList;

    public int minSpheresToDelete = 4;

    /// <summary>
    /// Set when a check removes spheres; Update schedules a refill only when it is still false
    /// after the check.
    /// </summary>
    private bool hasRemovedSpheres;

    public BarFillPowersControl barPowers;

    [Header("MyType Spheres Pref")]
    public TextAsset[] arrayOfPrefs;
    public string[] typesOfPref;
    public int randomPref;

    /// <summary>
    /// Exclusive upper bound of the random index into arrayOfPrefs, so it must not exceed that
    /// array's length.
    /// </summary>
    public int numbOfPrefs;

    /// <summary>
    /// When set, the next settle runs CheckWaterCenterSpheres instead of the adjacency check; that
    /// method clears it again.
    /// </summary>
    [Header("Player power States")]
    public bool waterPower;

    [Header("Fxs")]
    public GameObject trailPref;
    public GameObject sphereDeathPref;

    public PlaySound playMoveSphere;

    /// <summary>
    /// Once set, GameOver does nothing further and Update stops all checks.
    /// </summary>
    private bool isGameOver;

    private IEnumerator coroutine;

    void Start()
    {
        circularSphereList = new CircularLinkedList<SphereControl>();
        // The order GetComponentsInChildren returns becomes the initial ring order.
        allSpheres = GetComponentsInChildren<SphereControl>();
        // OrderSpheres sets numbOfSpheres, so it must run before minimunSpheres is copied from it
        // below.
        OrderSpheres();
        SetCircularList();

        // The minimo inicial de Esferas é igual as esferas iniciais
        minimunSpheres = numbOfSpheres;

        // Until this delayed call finishes, Update returns early, because it waits for
        // gmTmp.setInitialType, which SetTypeOfSpheresByPref sets at its end.
        Invoke("SetTypeOfSpheresByPref", 0.1f);
    }

    void SetTypeOfSpheresByPref()
    {
        // Integer Random.Range excludes its upper bound, so the pick lies in 0 to numbOfPrefs - 1.
        randomPref = UnityEngine.Random.Range(0, numbOfPrefs);

        // If the chosen asset is null, typesOfPref keeps whatever it held before.
        if (arrayOfPrefs[randomPref] != null)
        {
            // 0 = Fogo
            // 1 = Água
            // 2 = Planta
            // 3 = Luz
            // 4 = Escuridão

            typesOfPref = arrayOfPrefs[randomPref].text.Split('\n');
        }

        for (int i = 0; i < allSpheres.Length; i++)
        {
            allSpheres[i].SetTypeOfSphereByInitial(int.Parse(typesOfPref[i % typesOfPref.Length]));
        }

        gmTmp.setInitialType = true;
    }

    void SetCircularList()
    {
        // Cleared first so the list mirrors the current array rather than growing on every call.
        circularSphereList.Clear();

        if (allSpheres.Length > 0)
        {
            for (int i = 0; i < allSpheres.Length; i++)
            {
                circularSphereList.AddLast(allSpheres[i]);
            }
        }
    }

    public void GameOver()
    {
        if (isGameOver) { return; }

        isGameOver = true;

        // StartDestroy hides each sphere and plays its burst; the array itself is left unchanged.
        for (int i = 0; i < numbOfSpheres; i++)
        {
            allSpheres[i].StartDestroy();
        }
    }

    void AddNewSpheres(int quantity)
    {
        // While true, SphereControl ignores clicks; it stays true until the count reaches
        // minimunSpheres.
        gmTmp.isAddingSphere = true;

        // Only one sphere is added per call whatever quantity is; AddNewSphere calls OrderSpheres,
        // whose settle leads back through Update and AddSpheresInvoke to add the next. With a
        // minimum of 7 and a count of 5 this takes two rounds.
        if (quantity > 0)
        {
            // Adiciona a primeira esfera
            var firstNewSphere = AddNewSphere();

            // Divides smoothTime in MoveSphere, so the new sphere arrives faster; SphereControl
            // resets the factor to 1 on arrival.
            firstNewSphere.factorSpeed = 1.5f;

            if (minimunSpheres <= numbOfSpheres)
            {
                gmTmp.isAddingSphere = false;
            }
        }
    }

    public bool IsAnySphereMoving()
    {
        bool anySphereMoving = false;

        // Scans every sphere without stopping early; true if any is still easing toward its
        // target.
        for (int i = 0; i < numbOfSpheres; i++)
        {
            if (allSpheres[i].isMoving)
            {
                anySphereMoving = true;
            }
        }

        return anySphereMoving;
    }

    private void Update()
    {
        if (isGameOver) { return; }
        if (!gmTmp.setInitialType) { return; }

        if (orderingSpheres && !IsAnySphereMoving())
        {
            orderingSpheres = false;
            // Reset before the check so it reflects only this check.
            hasRemovedSpheres = false;

            if (waterPower)
            {
                Debug.Log("CheckWaterCenterSpherers");
                CheckWaterCenterSpheres();
            }
            else
            {
                CheckAdjacentSpheres();
            }

            // After a removal the refill is skipped here; OrderSpheres, called by
            // CheckWaterCenterSpheres or ApplySphereDestruction, sets orderingSpheres again, so a
            // later settle checks once more and refills only if that check removes nothing.
            if (!hasRemovedSpheres)
            {
                StartCoroutine(AddSpheresInvoke());
            }
        }
    }

    IEnumerator AddSpheresInvoke()
    {
        // Waits 0.5 s, then tests the condition again, since the count or the completion flag may
        // have changed meanwhile.
        yield return new WaitForSeconds(0.5f);

        if (minimunSpheres > numbOfSpheres && !gmTmp.isComplete)
        {
            AddNewSpheres(minimunSpheres - numbOfSpheres);
        }
    }

    void CheckWaterCenterSpheres()
    {
        List<SphereControl> newListOfSpheres = new List<SphereControl>();
        List<SphereControl> destroyListOfSpheres = new List<SphereControl>();

        // Splits the array into non-Water spheres, which stay, and Water spheres, which are
        // destroyed.
        foreach (var item in allSpheres)
        {
            if (item.typeOfSphere != MyType.Sphere.Water)
            {
                newListOfSpheres.Add(item);
            }
            else
            {
                destroyListOfSpheres.Add(item);
            }
        }

        allSpheres = newListOfSpheres.ToArray();
        numbOfSpheres = allSpheres.Length;

        // When every sphere was Water, none remains to score.
        if (newListOfSpheres.Count > 0)
        {
            // Scores by the number of spheres that remain and the first remaining sphere's
            // effectivityPower.
            var points = gmTmp.IncreaseScore(newListOfSpheres.Count, newListOfSpheres[0].effectivityPower);

            // With 7 remaining, index 3 gives the popup position; Count / 2 is already integer
            // division.
            SphereControl sphereCenterToRemove = newListOfSpheres[Mathf.FloorToInt(newListOfSpheres.Count / 2)];
            gmTmp.AddScore((int)points, sphereCenterToRemove.transform.localPosition);
        }

        foreach (SphereControl thisSphereControl in destroyListOfSpheres)
        {
            thisSphereControl.StartDestroy();
        }

        // Closes the gaps and sets orderingSpheres; since waterPower is cleared below, the
        // following settle runs the adjacency check.
        OrderSpheres();
        SetCircularList();
        hasRemovedSpheres = true;

        waterPower = false;
    }

    /// <summary>
    /// Walks the ring once from Head; at each sphere that matches its successor it collects the run
    /// forward through the circular links, so a run spanning the last and first slots is found when
    /// the walk reaches its start. The walk ends at the first long enough run or after one full
    /// lap, and only the last run collected is considered for removal. With minimum 4 and types A A
    /// B B B B C, the A pair gives a list of 2, then slots 2–5 give a list of 4 and the walk stops.
    /// </summary>
    void CheckAdjacentSpheres()
    {
        Node<SphereControl> currentNode = circularSphereList.Head;
        Node<SphereControl> startNode = currentNode;

        List<SphereControl> totalSpheresWithSameType = null;

        int sameTypeCount = 0;
        // Fewer than three spheres are never checked.
        if (numbOfSpheres < 3)
        {
            return;
        }

        do
        {
            SphereControl sphere = currentNode.Value;
            SphereControl sphereNext = currentNode.Next.Value;

            sameTypeCount = 0;

            if (sphere.typeOfSphere == sphereNext.typeOfSphere)
            {
                sameTypeCount++;

                //Encontrar range de esferas com mesmo pontos e adicionar elas na lista
                Node<SphereControl> nextSphere = currentNode;
                Node<SphereControl> nextNodeSphere = currentNode.Next;

                // A new list per match, so the variable ends up holding only the latest run.
                totalSpheresWithSameType = new List<SphereControl>();
                totalSpheresWithSameType.Add(sphere);
                totalSpheresWithSameType.Add(sphereNext);

                SphereControl currentSpehre = null;
                SphereControl nextSphereToVerify = null;

                do
                {
                    sameTypeCount++;

                    currentSpehre = nextNodeSphere.Value;
                    nextSphereToVerify = nextNodeSphere.Next.Value;

                    // Each step compares the newest member with the node after it and extends the
                    // run on a match.
                    if (currentSpehre.typeOfSphere == nextSphereToVerify.typeOfSphere)
                    {
                        totalSpheresWithSameType.Add(nextSphereToVerify);
                        nextNodeSphere = nextNodeSphere.Next;
                    }
                    else
                    {
                        break;
                    }

                    // Stops the inner scan once the run holds every sphere, when all share a type;
                    // otherwise it would circle the ring forever.
                    if (totalSpheresWithSameType.Count >= numbOfSpheres)
                    {
                        break;
                    }
                }
                while (sphereNext.typeOfSphere == nextSphereToVerify.typeOfSphere);
            }

            currentNode = currentNode.Next;

            // sameTypeCount is one higher than the run length. For example, with
            // minSpheresToDelete 4, a run of 3 gives a count of 4 and ends the scan, but the Count
            // check below rejects it.
            if (sameTypeCount >= minSpheresToDelete)
            {
                break;
            }

            // One full lap without a long enough run ends the walk.
            if (startNode == currentNode)
            {
                break;
            }
        }
        while (currentNode.Next != null);

        // Still null when no two neighbours share a type.
        if (totalSpheresWithSameType != null)
        {
            if (totalSpheresWithSameType.Count >= minSpheresToDelete)
            {
                // Survivors keep their old order and membership is tested by reference; 10 spheres
                // minus a run of 4 leave 6 slots.
                SphereControl[] newListOfSpheres = new SphereControl[allSpheres.Length - totalSpheresWithSameType.Count];

                int counter = 0;
                foreach (SphereControl item in allSpheres)
                {
                    bool isInRun = false;
                    foreach (SphereControl runSphere in totalSpheresWithSameType)
                    {
                        if (item == runSphere)
                        {
                            isInRun = true;
                        }
                    }
                    if (!isInRun)
                    {
                        newListOfSpheres[counter] = item;
                        counter++;
                    }
                }

                // Only the array shrinks here; the ring list and positions keep the old layout
                // until ApplySphereDestruction reorders them.
                allSpheres = newListOfSpheres;
                numbOfSpheres = allSpheres.Length;

                var points = gmTmp.IncreaseScore(totalSpheresWithSameType.Count, totalSpheresWithSameType[0].effectivityPower);
                int sphereEffectivity = gmTmp.sphereEffectivity;

                // The middle member gives the popup position: a run of 5 uses index 2.
                SphereControl sphereCenterToRemove = totalSpheresWithSameType[Mathf.FloorToInt(totalSpheresWithSameType.Count / 2)];

                // A value of 1 also passes the manager's sphereEffectivity.
                if (gmTmp.useEffectivityStats == 1)
                {
                    gmTmp.AddScore((int)points, sphereCenterToRemove.transform.localPosition, sphereEffectivity);
                }
                else
                {
                    gmTmp.AddScore((int)points, sphereCenterToRemove.transform.localPosition);
                }

                // Outside infinite mode, the power bar at the run's type index gains the run
                // length.
                if (!gmTmp.infiniteMode)
                {
                    barPowers.FillBar((int)totalSpheresWithSameType[0].typeOfSphere, totalSpheresWithSameType.Count);
                }

                foreach (SphereControl thisSphereControl in totalSpheresWithSameType)
                {
                    thisSphereControl.StartDestroy();
                }
                hasRemovedSpheres = true;
            }
        }
    }

    /// <summary>
    /// Relays out the current array and rebuilds the ring; OrderSpheres sets orderingSpheres, so
    /// another check follows once the spheres settle, allowing chains of removals.
    /// </summary>
    public void ApplySphereDestruction()
    {
        OrderSpheres();
        SetCircularList();
        hasRemovedSpheres = true;
    }

    void OrderSpheres()
    {
        // Every layout starts from the array length, so removals and insertions must replace
        // allSpheres first.
        numbOfSpheres = allSpheres.Length;

        if (numbOfSpheres <= 8)
            radius = 0.86f;
        else if (numbOfSpheres > 8)
            radius = numbOfSpheres * 0.11f;

        // With zero spheres this yields infinity, but the loop then does nothing.
        angleToPositionSpheres = (360 / (float)numbOfSpheres);
        for (int i = 0; i < numbOfSpheres; i++)
        {
            allSpheres[i].angleInCircumference = (angleToPositionSpheres) * i;

            allSpheres[i].currentRadiusCircumference = radius;

            // Newly created spheres get their manager and container references here.
            allSpheres[i].gmTmp = gmTmp;
            allSpheres[i].sphereContainer = this;

            allSpheres[i].ResetSpherePosition();
        }

        orderingSpheres = true;
    }

    /// <summary>
    /// Moves the clicked sphere from slot initialValueOfClickedSphere to slot positionToStart and
    /// shifts the spheres between them one step to close the gap, leaving other slots unchanged.
    /// The first branch handles a sphere in the first half, whose new slot lies after it; the
    /// second handles the rest, whose new slot lies before it.
    /// </summary>
    public void OrderSpheresAfterMovement(float positionToStart)
    {
        // A posição que a esfera foi zerada é o finalPosX
        // A posição Inicial da esfera zerada é o initialValueOfClickedSphere
        int finalPosX = (int)positionToStart;

        allSpheresTmp = new SphereControl[allSpheres.Length];

        if (initialValueOfClickedSphere >= 0 && initialValueOfClickedSphere < numbOfSpheres / 2)
        {
            for (int i = 0; i < initialValueOfClickedSphere; i++)
            {
                allSpheresTmp[i] = allSpheres[i];
            }

            for (int i = finalPosX + 1; i < numbOfSpheres; i++)
            {
                allSpheresTmp[i] = allSpheres[i];
            }

            for (int i = initialValueOfClickedSphere; i < finalPosX; i++)
            {
                allSpheresTmp[i] = allSpheres[i + 1];
            }

            allSpheresTmp[finalPosX] = allSpheres[initialValueOfClickedSphere];
        }

        // Example with 8 spheres: slot 6 (270°) moves to 90°, slot 2; slots 0–2 and 7 are copied,
        // slots 3–6 take old 2–5, and slot 2 is then overwritten with old 6.
        if (initialValueOfClickedSphere >= numbOfSpheres / 2 && initialValueOfClickedSphere <= numbOfSpheres)
        {
            for (int i = 0; i <= finalPosX; i++)
            {
                allSpheresTmp[i] = allSpheres[i];
            }

            for (int i = initialValueOfClickedSphere + 1; i < numbOfSpheres; i++)
            {
                allSpheresTmp[i] = allSpheres[i];
            }

            // At exactly half the count the new slot is 0, as with slot 4 of 8 (180° becomes 0°)
            // or slot 3 of 7, so every slot from 1 up to the old one shifts.
            if (initialValueOfClickedSphere == Mathf.FloorToInt(numbOfSpheres / 2))
            {
                for (int i = initialValueOfClickedSphere; i > 0; i--)
                {
                    allSpheresTmp[i] = allSpheres[i - 1];
                }
            }
            else
            {
                for (int i = initialValueOfClickedSphere; i > finalPosX; i--)
                {
                    allSpheresTmp[i] = allSpheres[i - 1];
                }
            }

            allSpheresTmp[finalPosX] = allSpheres[initialValueOfClickedSphere];
        }

        allSpheres = allSpheresTmp;

        // Reassigns each angle from its new index and rebuilds the ring list.
        ResetSpheresValues();

        orderingSpheres = true;
    }

    /// <summary>
    /// SphereControl passes its rounded angle divided by the step, so 90° with a 45° step gives
    /// slot 2.
    /// </summary>
    public void SetInitialValueOfClickedSphere(float positionInitial)
    {
        initialValueOfClickedSphere = (int)positionInitial;
    }

    /// <summary>
    /// Inserts one sphere at a random slot in 0 to count - 1, never after the current last sphere.
    /// With 5 spheres and slot 2 the order becomes 0, 1, new, old 2, old 3, old 4.
    /// </summary>
    public SphereControl AddNewSphere()
    {
        positionToCreateSphere = UnityEngine.Random.Range(0, numbOfSpheres);

        // Spawned with the old step and radius, 2 units beyond the ring, so it flies inward to its
        // new slot.
        SphereControl newSphere = CreateNewSphere(positionToCreateSphere);
        // Grows before the copy loops, which use it as the new length.
        numbOfSpheres += 1;

        allSpheresTmp = new SphereControl[numbOfSpheres];

        for (int i = 0; i < positionToCreateSphere; i++)
        {
            allSpheresTmp[i] = allSpheres[i];
        }

        for (int i = positionToCreateSphere + 1; i < numbOfSpheres; i++)
        {
            allSpheresTmp[i] = allSpheres[(i - 1)];
        }

        allSpheresTmp[positionToCreateSphere] = newSphere;

        allSpheres = allSpheresTmp;

        OrderSpheres();
        // Repeats the angle assignment and rebuilds the ring list, which OrderSpheres alone does
        // not do.
        ResetSpheresValues();
        newSphere.AddTrailFXs();

        return newSphere;
    }

    public SphereControl CreateNewSphere(int positionToCreateSphere)
    {
        float x = Mathf.Cos(angleToPositionSpheres * positionToCreateSphere * Mathf.Deg2Rad) * (radius + 2);
        float y = Mathf.Sin(angleToPositionSpheres * positionToCreateSphere * Mathf.Deg2Rad) * (radius + 2);

        vectorToCreateSphere = new Vector2(x, y);
        // Assigning the parent afterwards keeps the spawned world position.
        newSphere = Instantiate(objectToCreate, vectorToCreateSphere, transform.rotation);
        newSphere.transform.parent = gameObject.transform;

        return newSphere;
    }

    /// <summary>
    /// Applies an effect to slot affect or, if that sphere already carries one, tries up to three
    /// random slots; random tries may repeat, and if all are taken nothing is applied. Setting
    /// counter to 4 ends the loop.
    /// </summary>
    public void SphereToAffect(int affect, int typeOfEffect, int rank)
    {
        int counter = 0;
        int randomIndex = 0;

        if (!allSpheres[affect].haveEnemyEffect)
        {
            allSpheres[affect].InstantiateEffect(typeOfEffect, rank);
            counter = 4;
        }
        else if (allSpheres[affect].haveEnemyEffect)
        {
            while (counter < 3)
            {
                randomIndex = UnityEngine.Random.Range(0, numbOfSpheres);

                if (!allSpheres[randomIndex].haveEnemyEffect)
                {
                    allSpheres[randomIndex].InstantiateEffect(typeOfEffect, rank);
                    counter = 4;
                }
                else if (allSpheres[randomIndex].haveEnemyEffect)
                {
                    counter++;
                }
            }
        }
    }

    /// <summary>
    /// Uses the current step and radius without recomputing them, and skips empty slots.
    /// </summary>
    void ResetSpheresValues()
    {
        for (int i = 0; i < numbOfSpheres; i++)
        {
            if (allSpheres[i] != null)
            {
                allSpheres[i].angleInCircumference = (angleToPositionSpheres) * i;
                allSpheres[i].ResetSpherePosition();
            }
        }

        SetCircularList();
    }

    /// <summary>
    /// Every sphere without an effect gets an ordinary rank-0 effect.
    /// </summary>
    public void AffectAllSpheres(int typeOfEffect)
    {
        for (int i = 0; i < numbOfSpheres; i++)
        {
            if (!allSpheres[i].haveEnemyEffect)
            {
                allSpheres[i].InstantiateEffect(typeOfEffect, 0);
            }
        }
    }

    /// <summary>
    /// With no Water spheres neither flag is set and nothing happens; otherwise removal waits until
    /// the moved spheres have settled.
    /// </summary>
    public void ApplyWaterPower()
    {
        for (int i = 0; i < numbOfSpheres; i++)
        {
            if (allSpheres[i].typeOfSphere == MyType.Sphere.Water)
            {
                allSpheres[i].MoveSphereToCenter();
                orderingSpheres = true;
                waterPower = true;
            }
        }
    }

    public List<SphereControl> GetRandomSpheresExceptType(MyType.Sphere excludeSphere, int quantity)
    {
        List<int> allIndexesToShuffle = new List<int>();
        List<SphereControl> allRandomSpheres = new List<SphereControl>();

        // Capped below the count: with 6 spheres, asking for 10 yields at most 5, and fewer if
        // fewer spheres qualify.
        if (quantity >= numbOfSpheres)
        {
            quantity = numbOfSpheres - 1;
        }

        for (int i = 0; i < allSpheres.Length; i++)
        {
            if (allSpheres[i].typeOfSphere != excludeSphere)
            {
                allIndexesToShuffle.Add(i);
            }
        }

        // The indices of qualifying spheres are reordered by Utils.Shuffle and the first quantity
        // are taken.
        allIndexesToShuffle = Utils.Shuffle(allIndexesToShuffle);

        for (int i = 0; i < allIndexesToShuffle.Count; i++)
        {
            if (i < quantity)
            {
                allRandomSpheres.Add(allSpheres[allIndexesToShuffle[i]]);
            }
        }


        return allRandomSpheres;
    }

    /// <summary>
    /// Triggers a check after the next settle.
    /// </summary>
    public void FinalizeLightPower()
    {
        orderingSpheres = true;
    }

    public void PlayMoveSphereSound()
    {
        playMoveSphere.PlayClip();
    }

    public void ApplicatePlantEffect()
    {
        // Any slot may be picked, including one that carries an effect.
        int randomIndex = UnityEngine.Random.Range(0, allSpheres.Length);
        allSpheres[randomIndex].AffectByPlantAttack();
    }
}
