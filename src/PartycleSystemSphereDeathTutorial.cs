/*
 * Plays a sphere's death effect. On start it schedules its parent for destruction and spawns a
 * separate death prefab under the grandparent, tinted with this system's start color, so that
 * effect outlives the parent. SetColor chooses that color from the sphere type and must run before
 * Start for the copy to pick it up; calling it right after Instantiate works, because Awake has
 * already found the particle system.
 */
using UnityEngine;

public class PartycleSystemSphereDeathTutorial : MonoBehaviour {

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
        // The parent is destroyed after durationBurst seconds, and the death prefab after
        // durationDeathFX seconds.
        Destroy(transform.parent.gameObject, durationBurst);
        DestroyMe();
    }

    void DestroyMe()
    {
        GameObject newSphereDeath = Instantiate(sphereDeathPref);

        newSphereDeath.transform.parent = transform.parent.parent;
        newSphereDeath.transform.position = transform.position;

        var mainModule = system.main;
        var newMainModule = newSphereDeath.GetComponentInChildren<ParticleSystem>().main;
        newMainModule.startColor = mainModule.startColor;

        Destroy(newSphereDeath, durationDeathFX);
        // Notifies the sphere container once per effect, finding the SphereTutorialControl on this
        // object or one of its parents.
        GetComponentInParent<SphereTutorialControl>().sphereContainer.ApplySphereDestruction();
    }

    public void SetColor(MyType.Sphere type)
    {
        var main = system.main;

        // Sphere types without a case keep the system's current start color.
        switch (type)
        {
            case MyType.Sphere.Darkness:
                main.startColor = colorDarkness;
                break;

            case MyType.Sphere.Fire:
                main.startColor = colorFire;
                break;

            case MyType.Sphere.Light:
                main.startColor = colorLight;
                break;

            case MyType.Sphere.Plant:
                main.startColor = colorPlant;
                break;

            case MyType.Sphere.Water:
                main.startColor = colorWater;
                break;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
