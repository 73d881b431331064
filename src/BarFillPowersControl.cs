using UnityEngine;
 
 public class BarFillPowersControl : MonoBehaviour
{
     public BarFillHabilityControl[] barFills;
    /// <summary>
    /// Spheres needed to fill one bar. Every bar divides its own count by this value.
    /// </summary>
    public int numbOfSpheresToPower = 8;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fills the bar.
    /// </summary>
    /// <param name="barToFill">Bar to fill.</param>
    /// <param name="spheresDestroyed">Spheres destroyed.</param>
    public void FillBar(int barToFill, int spheresDestroyed){

        // barToFill indexes barFills directly, so it must lie between 0 and the array length minus
        // one.
        barFills[barToFill].FillBar(spheresDestroyed);
    }

}
