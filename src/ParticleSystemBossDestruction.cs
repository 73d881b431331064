/*
 * Plays a sphere-death effect in the color of a sphere type. Awake finds the child particle system
 * and raises its sorting order to 2, and SetColor sets its start color by MyType.Sphere. Start
 * then spawns sphereDeathPref at this position, copies that start color onto the prefab's child
 * particle system and destroys the spawned object after durationDeathFX seconds.
 */
using UnityEngine;

public class ParticleSystemBossDestruction : MonoBehaviour
{
    public ParticleSystem system;
    public Color colorDarkness;
    public Color colorFire;
    public Color colorLight;
    public Color colorPlant;
    public Color colorWater;
    public GameObject sphereDeathPref;
    public float durationBurst = 2;
    public float durationDeathFX = 3;

    void Awake()
    {
        system = GetComponentInChildren<ParticleSystem>();
        system.GetComponent<ParticleSystemRenderer>().sortingOrder = 2;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs later than Awake, so a SetColor call made right after Instantiate is already
        // applied when the color is copied.
        DestroyMe();
    }

    private void DestroyMe()
    {
       GameObject sphereDeathObject = Instantiate(sphereDeathPref);
       sphereDeathObject.transform.position = transform.position;
       
       ParticleSystem.MainModule sphereDestroyInScene = system.main;
       ParticleSystem.MainModule sphereDeathFX = sphereDeathObject.GetComponentInChildren<ParticleSystem>().main;
       sphereDeathFX.startColor = sphereDestroyInScene.startColor;

       Destroy(sphereDeathObject, durationDeathFX);
    }

    public void SetColor(MyType.Sphere type)
    {
        var mainModule = system.main;
        // Assigning through the MainModule struct writes to the particle system itself; sphere
        // types not listed leave the color unchanged.
        switch (type)
        {
            case MyType.Sphere.Darkness: mainModule.startColor = colorDarkness; break;
            case MyType.Sphere.Fire: mainModule.startColor = colorFire; break;
            case MyType.Sphere.Light: mainModule.startColor = colorLight; break;
            case MyType.Sphere.Plant: mainModule.startColor = colorPlant; break;
            case MyType.Sphere.Water: mainModule.startColor = colorWater; break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
