/*
 * Shows the on-screen effect of a player power and applies the power's gameplay effect.
 * ActivatePower records the sphere type, sets its sprite, plays its sound and fires the animator's
 * "Start" trigger. InitPowerEffect, StartPowerEffect and FinishPowerEffect then act on that stored
 * type, so ActivatePower must come first. StartPowerEffect applies the effect through powerManager
 * when it is assigned, otherwise through powerManagerTutorial, and shows the matching effect
 * object. FinishPowerEffect hides that object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerFXManager : MonoBehaviour
{
    public MyType.Sphere currentPower;
    public PowerManager powerManager;
    // The tutorial scene has this manager instead of powerManager.
    public PowerManagerTutorial powerManagerTutorial;
    /// <summary>
    /// Indexed by power: Fire 0, Light 1, Water 2, Plant 3, Darkness 4. audioclips uses the same
    /// order.
    /// </summary>
    public Sprite[] spritePowers;
    public Sprite[] spriteFullPowers;
    public AudioClip[] audioclips;

    public List<AudioSource> audioSources;

    [Header("Red Configuration")]
    public GameObject FirePower;
    private AudioSource firePowerSFX;

    [Header("Yellow Configuration")]
    public GameObject LightPower;

    [Header("Blue Configuration")]
    public GameObject WaterPower;

    [Header("Green Configuration")]
    public GameObject PlantPower;

    [Header("Orange Configuration")]
    public GameObject DarknessPower;


    void Awake()
    {
        // One AudioSource is made per clip, so audioSources[i] plays audioclips[i].
        audioSources = new List<AudioSource>();
        for (int i = 0; i < audioclips.Length; i++)
        {
            audioSources.Add(gameObject.AddComponent<AudioSource>());
            audioSources[i].clip = audioclips[i];
            audioSources[i].playOnAwake = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivatePower(MyType.Sphere newPower)
    {
        currentPower = newPower;

        GetComponent<Animator>().SetTrigger("Start");

        // Any type not listed keeps index 0, the Fire sprite and sound.
        int type = 0;

        switch (currentPower)
        {
            case MyType.Sphere.Fire:
                type = 0;
                break;
            case MyType.Sphere.Light:
                type = 1;
                break;
            case MyType.Sphere.Water:
                type = 2;
                break;
            case MyType.Sphere.Plant:
                type = 3;
                break;
            case MyType.Sphere.Darkness:
                type = 4;
                break;
        }

        GetComponent<Image>().sprite = spritePowers[type];

        audioSources[type].Play();
    }

    public void InitPowerEffect()
    {
        switch (currentPower)
        {
            case MyType.Sphere.Fire:
                GetComponent<Animator>().SetTrigger("FirePower");
                break;
            case MyType.Sphere.Light:
                GetComponent<Animator>().SetTrigger("LightPower");
                break;
            case MyType.Sphere.Water:
                GetComponent<Animator>().SetTrigger("WaterPower");
                break;
            case MyType.Sphere.Plant:
                GetComponent<Animator>().SetTrigger("PlantPower");
                break;
            case MyType.Sphere.Darkness:
                GetComponent<Animator>().SetTrigger("DarkPower");
                break;
        }
    }

    public void StartPowerEffect()
    {
        switch (currentPower)
        {
            case MyType.Sphere.Fire:
                // Each case applies the effect through whichever manager is present, then shows
                // its effect object.
                if (powerManager != null) powerManager.ApplyFirePower(); else powerManagerTutorial.ApplyFirePower();
                FirePower.SetActive(true);
                break;
            case MyType.Sphere.Light:
                if (powerManager != null) powerManager.ApplyLightPower(); else powerManagerTutorial.ApplyLightPower();
                LightPower.SetActive(true);
                break;
            case MyType.Sphere.Water:
                if (powerManager != null) powerManager.ApplyWaterPower(); else powerManagerTutorial.ApplyWaterPower();
                WaterPower.SetActive(true);
                break;
            case MyType.Sphere.Plant:
                if (powerManager != null) powerManager.ApplyPlantPower(); else powerManagerTutorial.ApplyPlantPower();
                PlantPower.SetActive(true);
                break;
            case MyType.Sphere.Darkness:
                if (powerManager != null) powerManager.ApplyDarknessPower(); else powerManagerTutorial.ApplyDarknessPower();
                DarknessPower.SetActive(true);
                break;
        }
    }

    public void FinishPowerEffect()
    {
        GetComponent<Animator>().SetTrigger("Finish");

        switch (currentPower)
        {
            case MyType.Sphere.Fire:
                FirePower.SetActive(false);
                break;
            case MyType.Sphere.Light:
                LightPower.SetActive(false);
                break;
            case MyType.Sphere.Water:
                WaterPower.SetActive(false);
                break;
            case MyType.Sphere.Plant:
                PlantPower.SetActive(false);
                break;
            case MyType.Sphere.Darkness:
                DarknessPower.SetActive(false);
                break;
        }
    }
}
