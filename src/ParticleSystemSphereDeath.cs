/*
 * Plays a sphere's death. Awake takes the child particle system, SetColor tints it by sphere type,
 * and Start, which Unity runs after both, schedules the sphere's removal and spawns the
 * longer-lived death effect in the same colour. SetColor needs the system Awake found, so it must
 * come after instantiation, and only a call made before the first frame reaches the copied effect.
 */
using UnityEngine;

/// <summary>
/// The death burst of a sphere in a level, the twin of PartycleSystemSphereDeathTutorial.
/// </summary>
public class ParticleSystemSphereDeath : MonoBehaviour {

    public ParticleSystem system;
    public Color colorDarkness;
    public Color colorFire;
    public Color colorLight;
    public Color colorPlant;
    public Color colorWater;
    public GameObject sphereDeathPref;
    public float durationBurst = 2f;
    public float durationDeathFX = 3f;
    void Awake()
    {
        system = GetComponentInChildren<ParticleSystem>();
        system.GetComponent<ParticleSystemRenderer>().sortingOrder = 2;
    }
    void Start()
    {
        // The parent is the sphere itself, so the sphere and this burst go after durationBurst
        // seconds, 2 by default.
        Destroy(transform.parent.gameObject, durationBurst);
        DestroyMe();
    }

    void DestroyMe()
    {
        // The death effect is parented to the grandparent so it outlives the sphere.
        GameObject newSphereDeath = Instantiate(sphereDeathPref);

        newSphereDeath.transform.parent = transform.parent.parent;
        newSphereDeath.transform.position = transform.position;

        var mainModule = system.main;
        var newMainModule = newSphereDeath.GetComponentInChildren<ParticleSystem>().main;
        // Copies the tint that SetColor gave this burst's system to the new effect.
        newMainModule.startColor = mainModule.startColor;

        Destroy(newSphereDeath, durationDeathFX);
        GetComponentInParent<SphereControl>().sphereContainer.ApplySphereDestruction();
    }

    public void SetColor(MyType.Sphere type)
    {
        var main = system.main;
        main.startColor = ColorOf(type, colorFire, colorWater, colorPlant, colorLight, colorDarkness);
    }

    public static Color ColorOf(MyType.Sphere type, Color fire, Color water, Color plant, Color light, Color darkness)
    {
        switch (type)
        {
            case MyType.Sphere.Fire:
                return fire;
            case MyType.Sphere.Water:
                return water;
            case MyType.Sphere.Plant:
                return plant;
            case MyType.Sphere.Light:
                return light;
            // Darkness and any value cast from outside 0..4 both fall here.
            default:
                return darkness;
        }
    }
}
