using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(GameManagerTutorial))]
public class PowerManagerTutorial : MonoBehaviour
{
    //Bool list to search Im my update every bool if there's an activate power
    public bool[] activePowerList;

    //Delegate list for call the update function of each activable power 
    public List<Action> powerUpdateList;

    //Array for bar Script each power bar.
    public BarFillHabilityControl[] powerBarList;

    //Reference to the power FX Manager
    public PowerFXManager powerFXManager;

    //Aux time for knowing when is time to finish each ability
    private float currentFireTime;
    private float currentPlantTime;
    private float currentWaterTime;

    //Parameters of test power use until can be call from the game
    public bool testWater;
    public float lightDuration;
    public bool testLight;
    private float currentLightTime = 0;
    IEnumerator coroutine;

    public bool testDarkness;
    private float currentDarknessTime = 0;

    //control - to block using any other power, while a power is still active.
    private bool isPowerActive;

    //0 for Fire, 1 for water, 2 for plant, 3 for light, 4 for darkness

    [Header("Fire parameters")]
    public float fireDuration = 5f;
    public float speedTime = 0.5f;

    [Header("Plant parameters")]
    public float plantDuration = 10f;

    [Header("Water parameters")]
    public float waterDuration = 2f;
    
    [Header("Light parameters")]
    public int numLightConvertion = 3;
    public float timeSphereConvertion = 0.25f;

    [Header("Darkness parameters")]
    public float darknessDuration = 5f;
    public int darknesMultiplicationScore = 2;

    public enum StateTutorial : int
    {
        Fire,
        Water,
        Plant,
        Light,
        Darkness
    };

    private void Awake()
    {
        //We create the list of the update function of each power
        powerUpdateList = new List<Action>();
        powerUpdateList.Add(UpdateFirePower);
        powerUpdateList.Add(UpdateWaterPower);
        powerUpdateList.Add(UpdatePlantPower);
        powerUpdateList.Add(UpdateLightPower);
        powerUpdateList.Add(UpdateDarknessPower);

        //Initialize all elements on the array to false to know any ability is activated.
        activePowerList = new Boolean[5];
        for(int i=0; i< activePowerList.Length; i++)
        {
            activePowerList[i] = false;
        }

        //Initialize the bar power array, with null value, because these references are not initialize now
        powerBarList = new BarFillHabilityControl[5];
        for( int i=0; i<5; i++)
        {
            powerBarList[i]= null;
        }
    }

    //Power manager just work on Update to control all the powers activated  for activated the delegate (update function of each power).
    private void Update()
    {

        //For optimization, just when i know that power is activated call the update function of this power.
        for(int i = 0; i < powerUpdateList.Count; i++)
        {
            // The index in activePowerList must line up with the order powerUpdateList is filled
            // in Awake, which is Fire, Water, Plant, Light, Darkness.
            if (activePowerList[i] == true  && powerUpdateList[i] != null)
            {
                powerUpdateList[i]();
            }
        }

        //Test for water power
        if (testWater ==true)
        {
            ApplyPower(StateTutorial.Water);
            testWater = false;
        }

        //Test for light power
        if (testLight == true)
        {
            ApplyPower(StateTutorial.Light);
            testLight = false;
        }

        //Test for darkness power
        if (testDarkness == true)
        {
            ApplyPower(StateTutorial.Darkness);
            testDarkness = false;
        }

    }

    public bool getIsPowerActive() { return isPowerActive; }

    public void ApplyPower(StateTutorial power, BarFillHabilityControl currentBarPower =null)
    {
        // Only one power may run at a time. A request made while another is active is dropped, not
        // queued.
        if(isPowerActive == true)
        {
            return;
        }

        switch (power)
        {
            case StateTutorial.Fire:
                // The cast needs MyType.Sphere to use the same numbers as StateTutorial, otherwise
                // the wrong effect plays.
                powerFXManager.ActivatePower((MyType.Sphere)power);
                isPowerActive = true;
                break;
            case StateTutorial.Plant:
                powerFXManager.ActivatePower((MyType.Sphere)power);
                isPowerActive = true;
                break;
            case StateTutorial.Water:
                powerFXManager.ActivatePower((MyType.Sphere)power);
                isPowerActive = true;
                break;
            case StateTutorial.Light:
                isPowerActive = true;//set before to prevent to use it again.
                powerFXManager.ActivatePower((MyType.Sphere)power);
                    break;
            case StateTutorial.Darkness:
                isPowerActive = true; //set before to prevent to use it again.
                powerFXManager.ActivatePower((MyType.Sphere)power);
                    break;
        }

        // The first bar passed in for a power is kept. Later bars are ignored while one is stored.
        int currentPower = (int)power;

        //this if is for, if the power is not from the HUD bar, to set the bar of it automatically.
        if (powerBarList[currentPower] == null && currentBarPower != null)
        {
            powerBarList[currentPower] = currentBarPower;
        }
            
    }

    //Function of the update for the Fire Power
    public void ApplyFirePower()
    {
        Debug.Log("Applying fire power");

        GameManagerTutorial gameManager;
        gameManager = GetComponent<GameManagerTutorial>();

        int powerIndex = (int)StateTutorial.Fire;
        activePowerList[powerIndex] = true;
        gameManager.speedForDecreaseTime = speedTime;

        ApplyFXsFirePower();
    }

    //Function of the update for the Plant Power
    public void ApplyPlantPower()
    {
        Debug.Log("Applying plant power");
        GameManagerTutorial gameManager;
        gameManager = GetComponent<GameManagerTutorial>();
        int powerIndex = (int)StateTutorial.Plant;
        activePowerList[powerIndex] = true;
        gameManager.plantPower = true;

        ApplyFXsPlantPower();
    }

    //Function of the update for the Water Power
    public void ApplyWaterPower()
    {
        Debug.Log("Applying water power");

        int powerIndex = (int)StateTutorial.Water;
        activePowerList[powerIndex] = true;

        ApplyFXsWaterPower();
    }
        
    //Function of the update for the Light Power
    public void ApplyLightPower()
    {

        GameManagerTutorial gameManager;
        gameManager = GetComponent<GameManagerTutorial>();

        int powerIndex = (int)StateTutorial.Light;
        activePowerList[powerIndex] = true;
        gameManager.lightPower = true;

        // The duration grows with the number of spheres that actually convert. For example, 3
        // spheres at 0.25s each last 0.75s, and 0 spheres end the power on the next frame.
        List<SphereTutorialControl> randomSphereList = gameManager.sphereContainer.GetRandomSpheresExceptType(MyType.Sphere.Light, numLightConvertion);
        
        lightDuration = randomSphereList.Count * timeSphereConvertion;
        ApplyFXsLightPower(randomSphereList);
    }

    //Function of the update for the Darkness Power
    public void ApplyDarknessPower()
    {
        Debug.Log("Applying darkness power");

        GameManagerTutorial gameManager;
        gameManager = GetComponent<GameManagerTutorial>();

        int powerIndex = (int)StateTutorial.Darkness;
        activePowerList[powerIndex] = true;
        gameManager.darknessPower = true;
        gameManager.darknessPowerMultiplicator = darknesMultiplicationScore;

        ApplyFXsDarknessPower();
    }

    //UpdateFunctions for each power
    private void UpdateFirePower()
    {
        currentFireTime += Time.deltaTime;

        if (currentFireTime >= fireDuration)
        {
            GameManagerTutorial gameManager;
            gameManager = GetComponent<GameManagerTutorial>();

            gameManager.speedForDecreaseTime = 1;
            currentFireTime = 0;
            activePowerList[(int)StateTutorial.Fire] = false;

            if (powerBarList[(int)StateTutorial.Fire] != null)
            {
                powerBarList[(int)StateTutorial.Fire].ResetBar();
            }
            powerFXManager.FinishPowerEffect();
            isPowerActive = false;
        }
    }

    private void UpdateWaterPower()
    {
        GameManagerTutorial gameManager;
        gameManager = GetComponent<GameManagerTutorial>();

        currentWaterTime += Time.deltaTime;

        // The water effect starts halfway through. For example, with a duration of 2s it starts
        // after 1s, and the waterPower flag makes sure it only fires once.
        if (!gameManager.waterPower && currentWaterTime > (waterDuration / 2))
        {
            gameManager.waterPower = true;
            gameManager.ApplyWaterPower();
        }

        if (currentWaterTime >= waterDuration)
        {
            // Clearing waterPower lets enemy attacks happen again.
            gameManager.waterPower = false;
            currentWaterTime = 0;
            activePowerList[(int)StateTutorial.Water] = false;

            if (powerBarList[(int)StateTutorial.Water] != null)
            {
                powerBarList[(int)StateTutorial.Water].ResetBar();
            }
            powerFXManager.FinishPowerEffect();
            isPowerActive = false;

        }
    }

    private void UpdatePlantPower()
    {
        currentPlantTime += Time.deltaTime;

        if (currentPlantTime >= plantDuration)
        {
            GameManagerTutorial gameManager;
            gameManager = GetComponent<GameManagerTutorial>();

            gameManager.plantPower = false;
            currentPlantTime = 0;
            activePowerList[(int)StateTutorial.Plant] = false;

            if (powerBarList[(int)StateTutorial.Plant] != null)
            {
                powerBarList[(int)StateTutorial.Plant].ResetBar();
            }
            powerFXManager.FinishPowerEffect();
            isPowerActive = false;
        }
    }

    private void UpdateLightPower()
    {
        

        currentLightTime += Time.deltaTime;

        if (currentLightTime >= lightDuration)
        {
            GameManagerTutorial gameManager;
            gameManager = GetComponent<GameManagerTutorial>();
            gameManager.sphereContainer.FinalizeLightPower();
            gameManager.lightPower = false;
            currentLightTime = 0;
            lightDuration = 0;
            activePowerList[(int)StateTutorial.Light] = false;

            if (powerBarList[(int)StateTutorial.Light] != null)
            {
                powerBarList[(int)StateTutorial.Light].ResetBar();
            }
            powerFXManager.FinishPowerEffect();
            isPowerActive = false;

        }

        
    }

    private void UpdateDarknessPower()
    {
        currentDarknessTime += Time.deltaTime;

        if (currentDarknessTime >= darknessDuration)
        {
            GameManagerTutorial gameManager;
            gameManager = GetComponent<GameManagerTutorial>();
            gameManager.darknessPower = false;
            // The multiplier is zeroed. Any read that ignores the darknessPower flag now gets 0,
            // not 1.
            gameManager.darknessPowerMultiplicator = 0;
            currentDarknessTime = 0;
            activePowerList[(int)StateTutorial.Darkness] = false;

            if (powerBarList[(int)StateTutorial.Darkness] != null)
            {
                powerBarList[(int)StateTutorial.Darkness].ResetBar();
            }
            powerFXManager.FinishPowerEffect();
            isPowerActive = false;

        }
    }

    void ApplyFXsFirePower()
    {
    }

    void ApplyFXsPlantPower()
    {
    }

    void ApplyFXsWaterPower()
    {
        GameObject enemy = GameObject.Find("Enemy");
        if(enemy != null && enemy.GetComponent<EnemyControl>() != null)
        {
        }
    }

    void ApplyFXsLightPower(List<SphereTutorialControl> randomSphereList)
    {
        for (int i = 0; i < randomSphereList.Count; i++)
        {
            // The spheres are staggered, with sphere i converting after i times
            // timeSphereConvertion seconds.
            coroutine = ApplyFXsLightSphere(randomSphereList[i], timeSphereConvertion * i);
            StartCoroutine(coroutine);
        }
    }

    void ApplyFXsDarknessPower()
    {
    }

    IEnumerator ApplyFXsLightSphere(SphereTutorialControl sphere, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        sphere.ChangeTypeOfSphere(MyType.Sphere.Light);
        yield return 0;
    }
}
