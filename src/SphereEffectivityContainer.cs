using UnityEngine;

public class SphereEffectivityContainer : MonoBehaviour
{
    //we have the level info to know if we have to set the current efectivity stats
    public LevelInfoContainerControl levelInfo;

    //we have all the effectivities of the spheres to set the correct variable to all of them
    public SphereEffectivityControl[] allEffectivities;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Effectivity codes: 0 shows a blue flipped arrow, 1 hides the arrow, 2 shows an orange arrow.
    /// Elements 1 to 5 each set their own pattern, and any other element or disabled stats sets
    /// every sphere to 1.
    /// </summary>
    public void SetEffectivity()
    {
        if(levelInfo.useEffectivityStats == 1)
        {
            // The pattern is indexed by sphere slot, so allEffectivities must hold five entries in
            // the inspector order the cases assume.
            switch(levelInfo.elementOfEnemy)
            {
                //Enemy of air wanan
                case 1:
                    allEffectivities[0].SetEffectivity(0);
                    allEffectivities[1].SetEffectivity(2);
                    allEffectivities[2].SetEffectivity(0);
                    allEffectivities[3].SetEffectivity(1);
                    allEffectivities[4].SetEffectivity(1);
                    break;

                //Enemy of fuego
                case 2:
                    allEffectivities[0].SetEffectivity(0);
                    allEffectivities[1].SetEffectivity(0);
                    allEffectivities[2].SetEffectivity(2);
                    allEffectivities[3].SetEffectivity(1);
                    allEffectivities[4].SetEffectivity(1);
                    break;

                //Enemy of agua
                case 3:
                    allEffectivities[0].SetEffectivity(2);
                    allEffectivities[1].SetEffectivity(0);
                    allEffectivities[2].SetEffectivity(0);
                    allEffectivities[3].SetEffectivity(1);
                    allEffectivities[4].SetEffectivity(1);
                    break;

                //Enemy of luz
                case 4:
                    allEffectivities[0].SetEffectivity(1);
                    allEffectivities[1].SetEffectivity(1);
                    allEffectivities[2].SetEffectivity(1);
                    allEffectivities[3].SetEffectivity(0);
                    allEffectivities[4].SetEffectivity(2);
                    break;

                //Enemy of Sombra
                case 5:
                    allEffectivities[0].SetEffectivity(1);
                    allEffectivities[1].SetEffectivity(1);
                    allEffectivities[2].SetEffectivity(1);
                    allEffectivities[3].SetEffectivity(2);
                    allEffectivities[4].SetEffectivity(0);
                    break;

                //Enemy doesn't have a particular element
                default:
                    allEffectivities[0].SetEffectivity(1);
                    allEffectivities[1].SetEffectivity(1);
                    allEffectivities[2].SetEffectivity(1);
                    allEffectivities[3].SetEffectivity(1);
                    allEffectivities[4].SetEffectivity(1);
                    break;
            }
        }
        else
        {
            //all effectivities are equal note
            allEffectivities[0].SetEffectivity(1);
            allEffectivities[1].SetEffectivity(1);
            allEffectivities[2].SetEffectivity(1);
            allEffectivities[3].SetEffectivity(1);
            allEffectivities[4].SetEffectivity(1);
        }
        
    }
}
