/*
 * Tracks how many spheres a power bar has collected and shows the fill as a fraction of the count
 * set on the shared BarFillPowersControl. Once the bar is full, it turns on an effect and plays a
 * sound. CheckFilledPower then hands a full bar to the PowerManager or PowerManagerTutorial found
 * on the GameManager object and hides the effect again. ResetBar sets the count back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
 
 public class BarFillHabilityControl : MonoBehaviour
{
    public GameObject FX;
    Image fillImage;
    public BarFillPowersControl barPowers;
    public int currentSpheres;

    private void Awake()
    {
        // Cached here because ResetBar and CheckFilledPower use fillImage without a null check.
        fillImage = GetComponent<Image>();
        FX.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fills the bar.
    /// </summary>
    /// <param name="spheresDestroyed">Spheres destroyed.</param>
    public void FillBar(int spheresDestroyed){
        currentSpheres += spheresDestroyed;

        if (fillImage == null){
            fillImage = GetComponent<Image>();
        }
        // With the default of 8 spheres, a count of 9 gives 1.125, which the Image clamps to 1, so
        // the full check below still holds.
        fillImage.fillAmount = ((float)currentSpheres / barPowers.numbOfSpheresToPower);

        // Checking activeSelf keeps later fills from replaying the sound while the effect is
        // already showing.
        if(fillImage.fillAmount >= 1.0f && FX.activeSelf == false){

            FX.SetActive(true);
            gameObject.GetComponent<AudioSource>().Play(11100);
        }

    }

    /// <summary>
    /// Resets the bar
    /// </summary>
    public void ResetBar(){
        currentSpheres = 0;
        fillImage.fillAmount = ((float)currentSpheres / barPowers.numbOfSpheresToPower);
    }

    public void CheckFilledPower(bool test = false) {
        // Passing test skips the fill check and tries to apply a power at any fill.
        if (fillImage.fillAmount >= 1.0f || test){
            GameObject gameManager;

            gameManager = GameObject.Find("GameManager");
            if(gameManager != null && gameManager.GetComponent<PowerManager>() != null){
            
                if (gameManager.GetComponent<PowerManager>().getIsPowerActive())
                {
                    // A running power also blocks the tutorial path below.
                    return;
                }

                // The element comes from this object's name; a name outside these cases applies
                // nothing, yet the effect is still hidden.
                switch (name)
                {

                    case "FireBarFill":
                        gameManager.GetComponent<PowerManager>().ApplyPower(PowerManager.State.Fire, this);
                        break;

                    case "WaterBarFill":
                        gameManager.GetComponent<PowerManager>().ApplyPower(PowerManager.State.Water, this);
                        break;

                    case "LeafBarFill":
                        gameManager.GetComponent<PowerManager>().ApplyPower(PowerManager.State.Plant, this);
                        break;

                    case "LightBarFill":
                        gameManager.GetComponent<PowerManager>().ApplyPower(PowerManager.State.Light, this);
                        break;

                    case "DarkBarFill":
                        gameManager.GetComponent<PowerManager>().ApplyPower(PowerManager.State.Darkness, this);
                        break;


                }
                FX.SetActive(false);
            }
            // The tutorial's power manager: the bars stand in barPowers in the powers' order.
            PowerManagerTutorial tutorialPowers = gameManager != null ? gameManager.GetComponent<PowerManagerTutorial>() : null;
            if (tutorialPowers != null && !tutorialPowers.getIsPowerActive())
            {
                tutorialPowers.ApplyPower((PowerManagerTutorial.StateTutorial)System.Array.IndexOf(barPowers.barFills, this), this);
                FX.SetActive(false);
            }
        }
    }
}
