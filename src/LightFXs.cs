/*
 * Each time it is enabled, fires the Animator trigger for its sphere: Darkness orange, Fire red,
 * Light yellow, Plant green, Water blue.
 */
using UnityEngine;

public class LightFXs : MonoBehaviour
{
    public MyType.Sphere color;

    private void OnEnable()
    {
        switch (color)
        {
            case MyType.Sphere.Darkness:
                GetComponent<Animator>().SetTrigger("StartOrange");
                break;

            case MyType.Sphere.Fire:
                GetComponent<Animator>().SetTrigger("StartRed");
                break;

            case MyType.Sphere.Light:
                GetComponent<Animator>().SetTrigger("StartYellow");
                break;

            case MyType.Sphere.Plant:
                GetComponent<Animator>().SetTrigger("StartGreen");
                break;

            case MyType.Sphere.Water:
                GetComponent<Animator>().SetTrigger("StartBlue");
                break;
        }
    }
}
