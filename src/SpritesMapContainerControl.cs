using UnityEngine;

public class SpritesMapContainerControl : MonoBehaviour
{
    //arrayOfFloors stores all the sprites of each floor as gameobeject
    public GameObject[] arrayOfFloors;

    //this array stores all the sprites of each build as gameobject
    public GameObject[] arrayOfBuilds;

    //positionToStart variables is the initial position for sprite 0
    public float positionToStart;

    //position difference its the change in each position of the sprite
    public float positionDifference;

    // Start is called before the first frame update
    void Start()
    {
        SetPositionSprites();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Floors and buildings share slot i, so arrayOfFloors must be at least as long as
    /// arrayOfBuilds. Slot i sits at y = start + difference × i; for example, start 0 and
    /// difference 20 put slot 3 at 60, with z fixed at 10.
    /// </summary>
    void SetPositionSprites()
    {
        for(int i = 0; i < arrayOfBuilds.Length;i++)
        {
            arrayOfBuilds[i].transform.position = new Vector3(0, positionToStart + (positionDifference * i), 10);
            arrayOfFloors[i].transform.position = new Vector3(0, positionToStart + (positionDifference * i), 10);
        }
    }
}
