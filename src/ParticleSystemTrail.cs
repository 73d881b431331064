using UnityEngine;

/// <summary>
/// The trail a sphere leaves as it moves, coloured by its type.
/// </summary>
public class ParticleSystemTrail : MonoBehaviour
{
    public Color colorDarkness;
    public Color colorFire;
    public Color colorLight;
    public Color colorPlant;
    public Color colorWater;

    public void SetColor(MyType.Sphere type)
    {
        var main = GetComponent<ParticleSystem>().main;
        main.startColor = ParticleSystemSphereDeath.ColorOf(type, colorFire, colorWater, colorPlant, colorLight, colorDarkness);
    }
}
