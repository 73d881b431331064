/*
 * One ring sphere: holds its type, sprite and effectivityPower, eases toward targetVector each
 * frame, and reacts to clicks. The container writes its angle and radius and calls
 * ResetSpherePosition; MoveSphere clears isMoving on arrival, which the container polls before
 * checking matches. A click flips the sphere to the opposite side of the ring, reports its old and
 * new slots to the container and, if it carries an enemy effect, triggers a game-manager action
 * and may remove that effect. Types are drawn from sphereTypeOptions, values 0–4 minus
 * gmTmp.sphereToRest when restOneTypeOfSphere is nonzero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SphereControl : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by type value, so sprite order must follow the type values.
    /// </summary>
    public Sprite[] allSprites;
    public MyType.Sphere typeOfSphere;
    new SpriteRenderer renderer;
    /// <summary>
    /// Pool of type values; spheres present at game start fill it in Awake, later ones in Start.
    /// </summary>
    public List<int> sphereTypeOptions;
    /// <summary>
    /// Degrees; divided by the container's step it gives the slot, 90 with a step of 45 being slot
    /// 2.
    /// </summary>
    public float angleInCircumference;
    public float currentRadiusCircumference;
    public float smoothTime;
    /// <summary>
    /// SmoothDamp's per-axis velocity, kept between frames.
    /// </summary>
    Vector2 velocity;
    public Vector2 targetVector;
    public SphereContainerControl sphereContainer;
    public GameManagerControl gmTmp;
    float finalPosX;
    float finalPosY;
    public bool isMoving;
    /// <summary>
    /// Set only by a click, so CheckToAddSphere runs once when the clicked sphere arrives and not
    /// after other reflows.
    /// </summary>
    bool startShuffle;
    public float factorSpeed = 1;
    public SphereEffectControl[] effectsSprites;

    //Boss Effect Sprites
    public SphereEffectControl[] effectsBossSprites;
    SphereEffectControl newEffect;

    public bool haveEnemyEffect;
    /// <summary>
    /// 0 when free, otherwise the effect index plus one; 2 keeps the sphere from moving when
    /// clicked.
    /// </summary>
    int typeOfEnemyEffect;
    /// <summary>
    /// Rank minus 100: rank 0 from the container becomes -100, boss ranks 100 and 101 become 0 and
    /// 1.
    /// </summary>
    int rankOfEnemy;

    /// <summary>
    /// 0 to 2 from SetEffectivityOfSphere; the container passes it to scoring.
    /// </summary>
    public int effectivityPower;

    /// <summary>
    /// Keeps the excluded type from being removed twice.
    /// </summary>
    bool applyRestOneTime;

    [Header("Player power States")]
    public bool waterPower;

    [Header("FXs")]

    public GameObject deathBurstFX;
    Vector3 deathPos;

    private void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        gmTmp = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerControl>();

        // While initial types are unassigned, this sphere belongs to the opening set and gets the
        // full pool here.
        if (!gmTmp.setInitialType)
        {
            //inclui Luz
            for (int i = 0; i < 5; i++)
            {
                sphereTypeOptions.Add(i);
            }
        }
    }

    void Start()
    {
        // Opening spheres only drop the excluded type here; their types come later from
        // SetTypeOfSphereByInitial.
        if (gmTmp.restOneTypeOfSphere != 0 && !applyRestOneTime && !gmTmp.setInitialType)
        {
            sphereTypeOptions.Remove(gmTmp.sphereToRest);
            applyRestOneTime = true;
        }

        // O inicial tipo preencho ele com ambas as opções
        if (gmTmp.setInitialType)
        {
            //inclui Luz
            for (int i = 0; i < 5; i++)
            {
                sphereTypeOptions.Add(i);
            }
            if (gmTmp.restOneTypeOfSphere != 0 && !applyRestOneTime)
            {
                sphereTypeOptions.Remove(gmTmp.sphereToRest);
                applyRestOneTime = true;
            }

            // The type is drawn after the exclusion, so spheres spawned later never take
            // sphereToRest while restOneTypeOfSphere is nonzero.
            SetTypeOfSphere();
            SetEffectivityOfSphere();
        }
    }

    /// <summary>
    /// Hides the sprite, plays a burst coloured by type at the sphere's centre and removes attached
    /// effects; the GameObject itself stays.
    /// </summary>
    public void StartDestroy()
    {
        // Saved before hiding so AddDeathFXs can place its effect here.
        deathPos = transform.localPosition;

        GameObject fx = Instantiate(deathBurstFX);
        fx.transform.parent = transform;
        fx.transform.localPosition = Vector3.zero;
        fx.GetComponent<ParticleSystemSphereDeath>().SetColor(typeOfSphere);

        renderer.enabled = false;

        if (transform.childCount > 0)
        {
            SphereEffectControl[] allChildEffect = GetComponentsInChildren<SphereEffectControl>();

            foreach (var effect in allChildEffect)
            {
                Destroy(effect.gameObject);
            }
        }
    }

    private void Update()
    {
        MoveSphere();
    }

    public void SetTypeOfSphere()
    {
        // Integer Range excludes its upper bound; an empty pool makes the index 0 and the lookup
        // throws.
        int randomType = sphereTypeOptions[UnityEngine.Random.Range(0, sphereTypeOptions.Count)];
        typeOfSphere = (MyType.Sphere)randomType;
        renderer.sprite = allSprites[randomType];
    }

    public void SetTypeOfSphereByInitial(int type)
    {
        typeOfSphere = (MyType.Sphere)type;

        if (gmTmp.restOneTypeOfSphere != 0)
        {
            // A listed type equal to the excluded one is replaced by a random pick from the pool,
            // from which Start removed it.
            if (type == gmTmp.sphereToRest)
            {
                SetTypeOfSphere();
            }
            else
            {
                renderer.sprite = allSprites[type];
            }
        }
        else
        {
            renderer.sprite = allSprites[type];
        }

        SetEffectivityOfSphere();
    }

    void OnMouseOver()
    {
        if (gmTmp.blockSphereMovement) { return; }

        // Se o jogo ta pausado ignora o input.
        if (Time.timeScale == 0)
        {
            return;
        }

        // Se o jogo acabou ignora o input
        if (gmTmp.isGameOver)
        {
            return;
        }

        if (gmTmp.lightPower)
        {
            return;
        }

        // GetButtonDown inside OnMouseOver counts only the frame the button goes down while the
        // pointer is over this sphere; clicks are also ignored while a sphere is being added or
        // the level is complete.
        if (!gmTmp.waitForEquipedItems && !gmTmp.isAddingSphere && !gmTmp.isComplete && Input.GetButtonDown("Fire1"))
        {
            // Effect value 2 pins the sphere in place, though its enemy effect still responds
            // below.
            if (typeOfEnemyEffect != 2)
            {
                //Movimenta esfera
                sphereContainer.PlayMoveSphereSound();
                // The old slot must be recorded before CalculateNewPosition changes the angle; the
                // new slot below uses the new angle. With 8 spheres, a sphere at 90° (slot 2)
                // moves to 270° (slot 6).
                sphereContainer.SetInitialValueOfClickedSphere(Mathf.Round(angleInCircumference / sphereContainer.angleToPositionSpheres));
                CalculateNewPosition();
                gmTmp.AddOneMovementDetection();
                sphereContainer.OrderSpheresAfterMovement(Mathf.Round(angleInCircumference / sphereContainer.angleToPositionSpheres));

                startShuffle = true;
            }

            //Isso Acontece se Clicar em uma esfera inimiga, e ataca-la, faz o instantiate dele.
            if (haveEnemyEffect)
            {
                gmTmp.ChibiTakeDamage();

                // Ordinary effects: values 1, 3 and 4 act and are removed; 2 and 5 stay.
                if (rankOfEnemy < 0)
                {
                    switch (typeOfEnemyEffect)
                    {
                        case 1:
                            gmTmp.ApplicateFireEffect();
                            haveEnemyEffect = false;
                            // Child 0 is taken to be the effect; the trail is added only after
                            // this block.
                            Destroy(transform.GetChild(0).gameObject);
                            typeOfEnemyEffect = 0;
                            break;
                        case 2:
                            break;
                        case 3:
                            AffectByPlantAttack();

                            haveEnemyEffect = false;
                            Destroy(transform.GetChild(0).gameObject);
                            typeOfEnemyEffect = 0;
                            break;
                        case 4:
                            gmTmp.ApplicateLightEffect();
                            haveEnemyEffect = false;
                            Destroy(transform.GetChild(0).gameObject);
                            typeOfEnemyEffect = 0;
                            break;
                        case 5:
                            break;
                    }
                }

                // Boss ranks 0 and 1 each trigger their attack and are removed.
                if (rankOfEnemy >= 0)
                {
                    switch (rankOfEnemy)
                    {
                        case 0:
                            gmTmp.ApplicateRouletteAttack();
                            haveEnemyEffect = false;
                            Destroy(transform.GetChild(0).gameObject);
                            typeOfEnemyEffect = 0;
                            break;
                        case 1:
                            gmTmp.ApplicateSecondArcBossttack();
                            haveEnemyEffect = false;
                            Destroy(transform.GetChild(0).gameObject);
                            typeOfEnemyEffect = 0;
                            break;
                    }
                }
            }

            //Isso acontece independente se é enemy ou nao
            //Coloca FXs de Trail independente se tem enemy ou nao
            AddTrailFXs();
        }
    }

    /// <summary>
    /// Parented to the sphere at its centre, so the trail follows it, coloured by type.
    /// </summary>
    public void AddTrailFXs()
    {
        GameObject fx = Instantiate(sphereContainer.trailPref);
        fx.transform.parent = transform;
        fx.transform.localPosition = Vector3.zero;
        fx.GetComponentInChildren<ParticleSystemTrail>().SetColor(typeOfSphere);
    }

    /// <summary>
    /// Parented to the container at the saved position, so it stays where the sphere died; skipped
    /// when no prefab is set.
    /// </summary>
    public void AddDeathFXs()
    {
        if (sphereContainer.sphereDeathPref != null)
        {
            GameObject fx = Instantiate(sphereContainer.sphereDeathPref);
            fx.transform.parent = transform.parent;
            fx.transform.localPosition = deathPos;
            fx.GetComponent<ParticleSystemSphereDeath>().SetColor(typeOfSphere);
        }
    }

    /// <summary>
    /// Eases each axis separately; within 0.025 units of the target the move ends, factorSpeed
    /// returns to 1 and, for a click move, the manager is told.
    /// </summary>
    void MoveSphere()
    {
        if (isMoving)
        {
            finalPosX = Mathf.SmoothDamp(transform.position.x, targetVector.x, ref velocity.x, smoothTime / factorSpeed);
            finalPosY = Mathf.SmoothDamp(transform.position.y, targetVector.y, ref velocity.y, smoothTime / factorSpeed);
            transform.position = new Vector2(finalPosX, finalPosY);

            if (Vector3.Distance(transform.position, targetVector) < 0.025f)
            {
                isMoving = false;
                factorSpeed = 1;

                if (startShuffle)
                {
                    startShuffle = false;

                    gmTmp.CheckToAddSphere();
                }
            }
        }
    }

    /// <summary>
    /// Targets the opposite point of the ring by adding or subtracting 180°.
    /// </summary>
    private void CalculateNewPosition()
    {
        float tmpAngleInCircumference = angleInCircumference;
        if (angleInCircumference < 180)
        {
            tmpAngleInCircumference += 180f;
        }
        else if (angleInCircumference >= 180)
        {
            tmpAngleInCircumference -= 180f;
        }

        // Odd counts have no slot exactly opposite, so a sphere within half a step of 180° goes to
        // 0°. With 7 spheres (step about 51.43°), slot 3 at about 154.29° is 25.71° away, within
        // 25.86°, so it targets 0°.
        if (sphereContainer.numbOfSpheres % 2 != 0)
        {
            if (Mathf.Abs(180 - angleInCircumference) <= (sphereContainer.angleToPositionSpheres / 2) + 0.15f)
            {
                tmpAngleInCircumference = 0;
            }
        }

        angleInCircumference = tmpAngleInCircumference;

        float x = Mathf.Cos(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;
        float y = Mathf.Sin(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;

        // Same 1.3 downward offset as ResetSpherePosition, so both use one ring centre.
        targetVector = new Vector3(x, y - 1 - 0.3f, 0);

        isMoving = true;
    }

    /// <summary>
    /// Converts angle and radius to a point; radius 0.86 at 90° gives (0, -0.44).
    /// </summary>
    public void ResetSpherePosition()
    {
        float x = Mathf.Cos(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;
        float y = Mathf.Sin(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;

        targetVector = new Vector3(x, y - 1 - 0.3f, 0);

        isMoving = true;
    }


    /// <summary>
    /// Only one effect at a time. Ranks 100 and 101 select boss effects 0 and 1; any other rank
    /// uses ordinary effect typeOfEffect.
    /// </summary>
    public void InstantiateEffect(int typeOfEffect, int rank)
    {
        if (typeOfEnemyEffect != 0)
        {
            return;
        }

        switch (rank)
        {
            default:
                newEffect = Instantiate(effectsSprites[typeOfEffect], transform.position, transform.rotation);
                break;
            case 100:
                print(rank - 100);
                newEffect = Instantiate(effectsBossSprites[rank - 100], transform.position, transform.rotation);
                break;
            case 101:
                print(rank - 100);
                newEffect = Instantiate(effectsBossSprites[rank - 100], transform.position, transform.rotation);
                break;
        }

        // Parented so it moves with the sphere and is found by StartDestroy.
        newEffect.transform.parent = gameObject.transform;
        haveEnemyEffect = true;
        // Effect 1 stores 2, which pins the sphere.
        typeOfEnemyEffect = typeOfEffect + 1;
        rankOfEnemy = rank - 100;
    }

    /// <summary>
    /// Looks up effectivityPower from the enemy type and this sphere's type: enemy types 1–5 give
    /// one sphere type 2 and some 0, any other enemy type gives 1 to all. Enemy 3 gives Fire 2,
    /// Water and Plant 0, Light and Darkness 1.
    /// </summary>
    public void SetEffectivityOfSphere()
    {
        switch (gmTmp.enemyTmp.typeOfEnemy)
        {
            case 1:
                //      Fogo        AguaX         Plantas        Luzes        Escuridão
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 0; break;
                    case MyType.Sphere.Water: effectivityPower = 2; break;
                    case MyType.Sphere.Plant: effectivityPower = 0; break;
                    case MyType.Sphere.Light: effectivityPower = 1; break;
                    case MyType.Sphere.Darkness: effectivityPower = 1; break;
                }
                break;
            case 2:
                //      Fogo         Agua        PlantasX        Luzes        Escuridão
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 0; break;
                    case MyType.Sphere.Water: effectivityPower = 0; break;
                    case MyType.Sphere.Plant: effectivityPower = 2; break;
                    case MyType.Sphere.Light: effectivityPower = 1; break;
                    case MyType.Sphere.Darkness: effectivityPower = 1; break;
                }
                break;
            case 3:
                //     FogoX         Agua         Plantas        Luzes        Escuridão
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 2; break;
                    case MyType.Sphere.Water: effectivityPower = 0; break;
                    case MyType.Sphere.Plant: effectivityPower = 0; break;
                    case MyType.Sphere.Light: effectivityPower = 1; break;
                    case MyType.Sphere.Darkness: effectivityPower = 1; break;
                }
                break;
            case 4:
                //     Fogo         Agua         Plantas        Luzes       EscuridãoX
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 1; break;
                    case MyType.Sphere.Water: effectivityPower = 1; break;
                    case MyType.Sphere.Plant: effectivityPower = 1; break;
                    case MyType.Sphere.Light: effectivityPower = 0; break;
                    case MyType.Sphere.Darkness: effectivityPower = 2; break;
                }
                break;
            case 5:
                //     Fogo         Agua         Plantas       LuzesX        Escuridão
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 1; break;
                    case MyType.Sphere.Water: effectivityPower = 1; break;
                    case MyType.Sphere.Plant: effectivityPower = 1; break;
                    case MyType.Sphere.Light: effectivityPower = 2; break;
                    case MyType.Sphere.Darkness: effectivityPower = 0; break;
                }
                break;
            default:
                //     Fogo         Agua         Plantas        Luzes        Escuridão
                switch (typeOfSphere)
                {
                    case MyType.Sphere.Fire: effectivityPower = 1; break;
                    case MyType.Sphere.Water: effectivityPower = 1; break;
                    case MyType.Sphere.Plant: effectivityPower = 1; break;
                    case MyType.Sphere.Light: effectivityPower = 1; break;
                    case MyType.Sphere.Darkness: effectivityPower = 1; break;
                }
                break;
        }
    }

    /// <summary>
    /// Target is (0, -1), without the ring's 1.3 offset; the container's water check waits until it
    /// arrives.
    /// </summary>
    public void MoveSphereToCenter()
    {
        targetVector = new Vector3(0, -1, 0);
        isMoving = true;
        waterPower = true;
    }

    public void ChangeTypeOfSphere(MyType.Sphere newType)
    {
        typeOfSphere = newType;
        renderer.sprite = allSprites[(int)typeOfSphere];

        SetEffectivityOfSphere();
    }

    /// <summary>
    /// Removes the current type's value from the pool and draws again; with 2 or fewer values
    /// nothing happens, so the pool keeps at least 2. A full pool with Plant drops 2 and draws
    /// among 0, 1, 3 and 4. If the value is already absent, Remove does nothing and the draw may
    /// repeat the type.
    /// </summary>
    public void AffectByPlantAttack()
    {
        if (sphereTypeOptions.Count > 2)
        {
            int index = 0;

            if (typeOfSphere == MyType.Sphere.Fire)
            {
                index = 0;
            }
            if (typeOfSphere == MyType.Sphere.Water)
            {
                index = 1;
            }
            if (typeOfSphere == MyType.Sphere.Plant)
            {
                index = 2;
            }
            if (typeOfSphere == MyType.Sphere.Light)
            {
                index = 3;
            }
            if (typeOfSphere == MyType.Sphere.Darkness)
            {
                index = 4;
            }

            sphereTypeOptions.Remove(index);
            SetTypeOfSphere();
            SetEffectivityOfSphere();
        }
    }

    /// <summary>
    /// Same cleanup as a click on a removable effect: the first child is destroyed as the effect.
    /// </summary>
    public void DestroyApplicateEffect()
    {
        haveEnemyEffect = false;
        Destroy(transform.GetChild(0).gameObject);
        typeOfEnemyEffect = 0;
    }
}
