using UnityEngine;

public class CloseLevelInfoButtonControl : MonoBehaviour
{

    public ItemEquipedControl[] allItemsEquiped;

    public ItemSelectedControl[] allItemsSelected;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Returns every equipped item to its slot and refreshes the selection views when the level
    /// info panel closes.
    /// </summary>
    public void CancelAllEquips()
    {

        for (int i = 0; i < allItemsEquiped.Length; i++)
        {

            allItemsEquiped[i].DiscardItemSelected();

        }

        for (int i = 0; i < allItemsSelected.Length; i++)
        {

            allItemsSelected[i].SetValues();

        }

    }

}
