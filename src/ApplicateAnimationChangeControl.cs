using UnityEngine;
 
 /// <summary>
 /// Holds the ChangeChibiClothControl components assigned to this object in the Inspector.
 /// </summary>
 public class ApplicateAnimationChangeControl : MonoBehaviour
{
     public ChangeChibiClothControl[] allClothsToChange;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CheckAnimationChanged(){
    }
}
