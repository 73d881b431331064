/*
 * Runs five timed player powers against the GameManagerControl on the same object. ApplyPower is
 * the gate: it refuses while any power is running, sets isPowerActive, asks powerFXManager to
 * start the effect and remembers the power's bar. The ApplyXPower methods then mark the power in
 * activePowerList and push its effect into the game manager. Each frame Update calls the update
 * delegate of every marked power. That delegate counts elapsed time and, once its duration is
 * reached, undoes the effect, resets the bar, ends the FX and clears isPowerActive so a new power
 * can be applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Power manager class:
/// 
///     This class is in charge of manage the Powers:
///     -- Fire
///     -- Water
///     -- Plant
///     -- Light
///     -- Darkness
/// </summary>

[RequireComponent(typeof(GameManagerControl))]
public class PowerManager : MonoBehaviour {

    /// <summary>
    /// Order matters: the numeric values 0 to 4 index activePowerList, powerUpdateList and
    /// powerBarList, and the same value is cast to MyType.Sphere when the FX is started.
    /// </summary>
    public enum State {Fire,Water,Plant,Light,Darkness}
    [Header("Fire parameters")]
    public float fireDuration = 5f;
    /// <summary>
    /// Written to the game manager's speedForDecreaseTime while fire is active; UpdateFirePower
    /// puts it back to 1 when fire ends.
    /// </summary>
    public float speedTime = 0.5f;
    [Header("Plant parameters")]
    public float plantDuration = 10f;
    [Header("Water parameters")]
    public float waterDuration = 2f;
    [Header("Light parameters")]
    public int numLightConvertion = 3;
    /// <summary>
    /// Seconds between successive sphere conversions; with 3 spheres the light power lasts 3 * 0.25
    /// = 0.75 s.
    /// </summary>
    public float timeSphereConvertion = 0.25f;
    [Header("Darkness parameters")]
    public float darknessDuration = 5f;
    /// <summary>
    /// Score multiplier handed to the game manager during darkness; set back to 0 when darkness
    /// ends.
    /// </summary>
    public int darknesMultiplicationScore = 2;

    /// <summary>
    /// Flags are set by the ApplyXPower methods and cleared by the matching update method when its
    /// time runs out.
    /// </summary>
    public bool[] activePowerList;                          //The active list of the powers that are active
    public List<System.Action> powerUpdateList;            //The list of the different powers: Fire,Plant,Water,Light,Darkness
    /// <summary>
    /// Holds the first bar passed to ApplyPower for each power, so the update methods can reset it
    /// when the power ends.
    /// </summary>
    public BarFillHabilityControl[] powerBarList;           //The array of the bars of the powers

    private float currentFireTime = 0f;                     //The time that has passed from the activation of this power
    private float currentPlantTime = 0f;                    //The time that has passed from the activation of this power
    private float currentWaterTime = 0f;                    //The time that has passed from the activation of this power
    /// <summary>
    /// Inspector test switch: Update applies the power once and clears the switch, as with
    /// testLight and testDarkness.
    /// </summary>
    public bool testWater = false;

    /// <summary>
    /// Computed in ApplyLightPower from how many spheres will change, and set back to 0 when light
    /// ends.
    /// </summary>
    public float lightDuration = 0f;
    public bool testLight = false;
    private float currentLightTime = 0f;
    /// <summary>
    /// Only keeps the last coroutine started by ApplyFXsLightPower.
    /// </summary>
    IEnumerator coroutine;

    public bool testDarkness = false;
    private float currentDarknessTime = 0f;                 //The time that has passed from the activation of this power

    /// <summary>
    /// Single gate shared by all powers: set in ApplyPower and cleared at the end of each update
    /// method, so only one power runs at a time.
    /// </summary>
    private bool isPowerActive = false;

    public PowerFXManager powerFXManager;                   //The object that manage the animations of this power

    void Awake()
    {
        // Delegates are added in State order, so index i runs the update for the State whose value
        // is i.
        this.powerUpdateList = new List<System.Action>();
        this.powerUpdateList.Add(UpdateFirePower);
        this.powerUpdateList.Add(UpdateWaterPower);
        this.powerUpdateList.Add(UpdatePlantPower);
        this.powerUpdateList.Add(UpdateLightPower);
        this.powerUpdateList.Add(UpdateDarknessPower);

        this.activePowerList = new bool[5];
        for(int index = 0; index < activePowerList.Length; index++)
        {
            activePowerList[index] = false;
        }

        // Five slots, one per State value; all start empty and are filled by ApplyPower.
        this.powerBarList = new BarFillHabilityControl[5];
        for(int index = 0; index < 5; index++)
        {
            powerBarList[index] = null;
        }
    }

    void Update()
    {
        //Update the powers that are active:
        for(int index = 0; index < this.powerUpdateList.Count; index++)
        {
            // Only powers marked active are ticked; each timer is reset to 0 when its power ends,
            // so the next activation starts from zero.
            if(activePowerList[index])
            {
                if(powerUpdateList[index] != null)
                {
                    powerUpdateList[index].Invoke();                    //Invoke the function of the power that is active    
                }
            }
        }
        //Code for testing:
        if(testWater)
        {
            this.ApplyPower(State.Water);
            testWater = false;
        }
        //Code for testing:
        if(testLight)
        {
            this.ApplyPower(State.Light);
            testLight = false;
        }
        if(testDarkness)
        {
            this.ApplyPower(State.Darkness);
            testDarkness = false;
        }
    }

    public bool getIsPowerActive()
    {
        return this.isPowerActive;
    }

    /// <summary>
    /// Applies the power.
    /// </summary>
    /// <param name="power">Power.</param>
    public void ApplyPower(State power, BarFillHabilityControl currentBarPower = null)
    {
        // While any power runs, the call returns at once, starting no FX and storing no bar.
        if(this.isPowerActive) {
            return;
        }

        switch (power)
        {
            case State.Fire:
                // Casts by numeric value, so Fire (0) becomes the MyType.Sphere whose value is 0.
                powerFXManager.ActivatePower((MyType.Sphere)power);
                this.isPowerActive = true;
                break;
            case State.Plant:
                powerFXManager.ActivatePower((MyType.Sphere)power);
                this.isPowerActive = true;
                break;
            case State.Water:
                powerFXManager.ActivatePower((MyType.Sphere)power);
                this.isPowerActive = true;
                break;
            case State.Light:
                this.isPowerActive = true;
                powerFXManager.ActivatePower((MyType.Sphere)power);
                break;
            case State.Darkness:
                this.isPowerActive = true;
                powerFXManager.ActivatePower((MyType.Sphere)power);
                break;
            default:
                break;
        }

        // The bar is stored only if the slot is empty and a bar was given, so the first bar
        // registered for a power is kept.
        int indexOfBarFill = (int)power;
        if(this.powerBarList[indexOfBarFill] == null && currentBarPower != null)
        {
            this.powerBarList[indexOfBarFill] = currentBarPower;
        }
    }

    /// <summary>
    /// Applies the fire power.
    /// </summary>
    public void ApplyFirePower()
    {
        Debug.Log("Applying fire power");
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        int index = (int)State.Fire;

        // Setting this flag is what makes Update start ticking this power's timer.
        this.activePowerList[index] = true;
        // Slows the time decrease to speedTime (0.5 by default) until UpdateFirePower restores 1.
        gameMan.speedForDecreaseTime = this.speedTime;
        this.ApplyFXsFirePower();
    }

    /// <summary>
    /// Applies the plant power.
    /// </summary>
    public void ApplyPlantPower()
    {
        Debug.Log("Applying plant power");
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        int index = (int)State.Plant;

        this.activePowerList[index] = true;
        gameMan.plantPower = true;
        this.ApplyFXsPlantPower();
    }

    /// <summary>
    /// Applies the water power.
    /// </summary>
    public void ApplyWaterPower()
    {
        Debug.Log("Applying water power");
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        int index = (int)State.Water;

        this.activePowerList[index] = true;
        this.ApplyFXsWaterPower();
    }

    /// <summary>
    /// Applies the light power.
    /// </summary>
    public void ApplyLightPower()
    {
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        int index = (int)State.Light;

        this.activePowerList[index] = true;
        gameMan.lightPower = true;
        // Asks for up to numLightConvertion spheres that are not already Light.
        List<SphereControl> randomSphereList = gameMan.sphereContainer.GetRandomSpheresExceptType(MyType.Sphere.Light, this.numLightConvertion);
        // The duration grows with the returned count; an empty list gives 0, so UpdateLightPower
        // ends the power on its first tick.
        this.lightDuration = randomSphereList.Count * this.timeSphereConvertion;
        this.ApplyFXsLightPower(randomSphereList);
    }

    /// <summary>
    /// Applies the darkness power.
    /// </summary>
    public void ApplyDarknessPower()
    {
        Debug.Log("Applying darkness power");
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        int index = (int)State.Darkness;

        this.activePowerList[index] = true;
        gameMan.darknessPower = true;
        // Read by ScoreManager, which multiplies each score by this value while darknessPower is
        // set.
        gameMan.darknessPowerMultiplicator = this.darknesMultiplicationScore;
        this.ApplyFXsDarknessPower();
    }

    /// <summary>
    /// Updates the fire power.
    /// </summary>
    private void UpdateFirePower()
    {
        // Accumulates frame time; the >= test ends fire on the first frame at or past fireDuration
        // (5 s by default).
        this.currentFireTime += Time.deltaTime;
        if(this.currentFireTime >= this.fireDuration)
        {
            GameManagerControl gameMan = GetComponent<GameManagerControl>();
            gameMan.speedForDecreaseTime = 1f;
            this.currentFireTime = 0f;
            activePowerList[(int)State.Fire] = false;
			if (powerBarList [(int)State.Fire] != null) {
				powerBarList [(int)State.Fire].ResetBar();
			}
            this.powerFXManager.FinishPowerEffect();
            this.isPowerActive = false;
        }
    }

    /// <summary>
    /// Updates the water power.
    /// </summary>
    private void UpdateWaterPower()
    {
        GameManagerControl gameMan = GetComponent<GameManagerControl>();
        this.currentWaterTime += Time.deltaTime;
        // The water effect fires once, midway: with waterDuration 2 it runs on the first frame
        // after 1 s, and the waterPower flag stops it from repeating.
        if(!gameMan.waterPower && currentWaterTime > this.waterDuration / 2f)
        {
            gameMan.waterPower = true;
            gameMan.ApplyWaterPower();
        }
        if(this.currentWaterTime >= this.waterDuration)
        {
            // Clearing the flag here lets the next water activation trigger the midway effect
            // again.
            gameMan.waterPower = false;
            this.currentWaterTime = 0f;
            activePowerList[(int)State.Water] = false;
			if (powerBarList [(int)State.Water] != null) {
				powerBarList [(int)State.Water].ResetBar();
			}
            this.powerFXManager.FinishPowerEffect();
            this.isPowerActive = false;
        }
    }

    /// <summary>
    /// Updates the plant power.
    /// </summary>
    private void UpdatePlantPower()
    {
        this.currentPlantTime += Time.deltaTime;
        if(this.currentPlantTime >= this.plantDuration)
        {
            GameManagerControl gameMan = GetComponent<GameManagerControl>();
            gameMan.plantPower = false;
            this.currentPlantTime = 0f;
            activePowerList[(int)State.Plant] = false;
			if (powerBarList [(int)State.Plant] != null) {
				powerBarList [(int)State.Plant].ResetBar();
			}
            this.powerFXManager.FinishPowerEffect();
            this.isPowerActive = false;
        }
    }

    /// <summary>
    /// Updates the light power.
    /// </summary>
    private void UpdateLightPower()
    {
        this.currentLightTime += Time.deltaTime;
        if(this.currentLightTime >= this.lightDuration)
        {
            GameManagerControl gameMan = GetComponent<GameManagerControl>();
            gameMan.sphereContainer.FinalizeLightPower();
            gameMan.lightPower = false;
            this.currentLightTime = 0f;
            this.lightDuration = 0f;
            activePowerList[(int)State.Light] = false;
			if (powerBarList [(int)State.Light] != null) {
				powerBarList [(int)State.Light].ResetBar();
			}
            this.powerFXManager.FinishPowerEffect();
            this.isPowerActive = false;
        }
    }

    /// <summary>
    /// Updates the darkness power.
    /// </summary>
    private void UpdateDarknessPower()
    {
        this.currentDarknessTime += Time.deltaTime;
        if(this.currentDarknessTime >= this.darknessDuration)
        {
            GameManagerControl gameMan = GetComponent<GameManagerControl>();
            gameMan.darknessPower = false;
            // Returned to 0 so no multiplier is left behind once the waterPower-style flag
            // darknessPower is off.
            gameMan.darknessPowerMultiplicator = 0;
            this.currentDarknessTime = 0f;
            activePowerList[(int)State.Darkness] = false;
			if (powerBarList [(int)State.Darkness] != null) {
				powerBarList [(int)State.Darkness].ResetBar();
			}
            this.powerFXManager.FinishPowerEffect();
            this.isPowerActive = false;
        }
    }

    /// <summary>
    /// Applies the FX fire power.
    /// </summary>
    private void ApplyFXsFirePower()
    {
    }

    /// <summary>
    /// Applies the FX plant power.
    /// </summary>
    private void ApplyFXsPlantPower()
    {
    }

    /// <summary>
    /// Applies the FX water power.
    /// </summary>
    private void ApplyFXsWaterPower()
    {
        GameObject enemy = GameObject.Find("Enemy");
        if(enemy != null && enemy.GetComponent<EnemyControl>() != null)
        {
        }
    }

    private void ApplyFXsLightPower(List<SphereControl> randomSphereList)
    {
        for(int index = 0; index < randomSphereList.Count; index++)
        {
            // Staggers the conversions: sphere i changes after timeSphereConvertion * i seconds,
            // so with 0.25 s three spheres change at 0, 0.25 and 0.5 s, before lightDuration (0.75
            // s) ends the power.
            this.coroutine = ApplyFXsLightSphere(randomSphereList[index], this.timeSphereConvertion * index);
            StartCoroutine(this.coroutine);
        }
    }

    private void ApplyFXsDarknessPower()
    {
    }

    private IEnumerator ApplyFXsLightSphere(SphereControl sphere, float waitTime)
    {
        // The first sphere waits 0 s and changes on the coroutine's first resume.
        yield return new WaitForSeconds(waitTime);
        sphere.ChangeTypeOfSphere(MyType.Sphere.Light);
        yield return 0;
    }
}
