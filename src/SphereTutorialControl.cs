using UnityEngine;

/// <summary>
/// One sphere on the tutorial's ring, the twin of SphereControl: it moves toward its slot, and a
/// tap sends it to the opposite side, but only while the dialogue frees it.
/// </summary>
public class SphereTutorialControl : MonoBehaviour
{
    public Sprite[] allSprites;
    public MyType.Sphere typeOfSphere;
    new SpriteRenderer renderer;
    public float angleInCircumference;
    public float currentRadiusCircumference;
    public float smoothTime;
    Vector2 velocity;
    public Vector2 targetVector;
    public SphereContainerTutorial sphereContainer;
    public GameManagerTutorial gmTmp;
    public bool isMoving;
    bool startShuffle;
    public float factorSpeed = 1;
    public SphereEffectControl[] effectsSprites;
    public bool haveEnemyEffect;

    // The score multiplier's input; the tutorial never uses the effectivity stats, so it stays normal.
    public int effectivityPower = 1;

    [Header("FXs")]
    public GameObject deathBurstFX;

    TextBoxManagerTutorial textBoxManager;

    void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        gmTmp = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerTutorial>();
        textBoxManager = FindObjectOfType(typeof(TextBoxManagerTutorial)) as TextBoxManagerTutorial;
    }

    void Start()
    {
        // Spheres added after the ring's first types were set take a random type.
        if (gmTmp.setInitialType)
        {
            SetTypeOfSphereByInitial(Random.Range(0, allSprites.Length));
        }
    }

    void Update()
    {
        MoveSphere();
    }

    public void StartDestroy()
    {
        GameObject fx = Instantiate(deathBurstFX);
        fx.transform.parent = transform;
        fx.transform.localPosition = Vector3.zero;
        fx.GetComponent<PartycleSystemSphereDeathTutorial>().SetColor(typeOfSphere);
        renderer.enabled = false;

        foreach (SphereEffectControl effect in GetComponentsInChildren<SphereEffectControl>())
        {
            Destroy(effect.gameObject);
        }
    }

    public void SetTypeOfSphereByInitial(int type)
    {
        ChangeTypeOfSphere((MyType.Sphere)type);
    }

    public void ChangeTypeOfSphere(MyType.Sphere newType)
    {
        typeOfSphere = newType;
        renderer.sprite = allSprites[(int)typeOfSphere];
    }

    void OnMouseOver()
    {
        // Only the sphere the dialogue freed moves (any sphere when the block names none).
        if (!gmTmp.canMoveSpheres || (textBoxManager.sphereToChange != null && textBoxManager.sphereToChange != this))
        {
            return;
        }

        if (Time.timeScale == 0 || gmTmp.isGameOver || gmTmp.lightPower)
        {
            return;
        }

        if (!gmTmp.isAddingSphere && !gmTmp.isComplete && Input.GetButtonDown("Fire1"))
        {
            sphereContainer.PlayMoveSphereSound();
            sphereContainer.SetInitialValueOfClickedSphere(Mathf.Round(angleInCircumference / sphereContainer.angleToPositionSpheres));
            CalculateNewPosition();
            gmTmp.AddOneMovementDetection();
            sphereContainer.OrderSpheresAfterMovement(Mathf.Round(angleInCircumference / sphereContainer.angleToPositionSpheres));
            startShuffle = true;
            AddTrailFXs();
            textBoxManager.SphereMoved();
        }
    }

    public void AddTrailFXs()
    {
        GameObject fx = Instantiate(sphereContainer.trailPref);
        fx.transform.parent = transform;
        fx.transform.localPosition = Vector3.zero;
        fx.GetComponentInChildren<ParticleSystemTrail>().SetColor(typeOfSphere);
    }

    void MoveSphere()
    {
        if (isMoving)
        {
            float finalPosX = Mathf.SmoothDamp(transform.position.x, targetVector.x, ref velocity.x, smoothTime / factorSpeed);
            float finalPosY = Mathf.SmoothDamp(transform.position.y, targetVector.y, ref velocity.y, smoothTime / factorSpeed);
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
    /// Sends the sphere 180° round the ring; on an odd ring the sphere nearest 180° goes to 0°.
    /// </summary>
    private void CalculateNewPosition()
    {
        float tmpAngleInCircumference = angleInCircumference < 180 ? angleInCircumference + 180f : angleInCircumference - 180f;

        if (sphereContainer.numbOfSpheres % 2 != 0 && Mathf.Abs(180 - angleInCircumference) <= (sphereContainer.angleToPositionSpheres / 2) + 0.15f)
        {
            tmpAngleInCircumference = 0;
        }

        angleInCircumference = tmpAngleInCircumference;
        ResetSpherePosition();
    }

    public void ResetSpherePosition()
    {
        float x = Mathf.Cos(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;
        float y = Mathf.Sin(angleInCircumference * Mathf.Deg2Rad) * currentRadiusCircumference;

        // The ring's centre sits 1.3 below the origin, as in a level.
        targetVector = new Vector3(x, y - 1 - 0.3f, 0);
        isMoving = true;
    }

    public void InstantiateEffect(int typeOfEffect)
    {
        SphereEffectControl newEffect = Instantiate(effectsSprites[typeOfEffect], transform.position, transform.rotation);
        newEffect.transform.parent = gameObject.transform;
        haveEnemyEffect = true;
    }

    public void MoveSphereToCenter()
    {
        targetVector = new Vector3(0, -1, 0);
        isMoving = true;
    }

    /// <summary>
    /// The plant attack re-rolls the sphere into another type.
    /// </summary>
    public void AffectByPlantAttack()
    {
        ChangeTypeOfSphere((MyType.Sphere)(((int)typeOfSphere + Random.Range(1, allSprites.Length)) % allSprites.Length));
    }
}
