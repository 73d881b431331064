/*
 * Scrolls a row of doors. Each arrow call moves the selected index by one and shifts every door by
 * the same step. It then scales the selected door to full size and the others to 0.95, updates
 * which arrows show and moves the background to match. Hiding an arrow at each end keeps
 * `currentDoor` inside the door list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorsHouseContainerControl : MonoBehaviour
{
    public List<DoorHouseControl> allDoors;
    public int currentDoor;
    public bool canMoveSmoothly;

    public GameObject leftArrow;
    public GameObject rightArrow;

    public BGHouseContainerControl bgHouseContainer;

    // Start is called before the first frame update
    private void Start()
    {
        CheckArrowDisponibility();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ChangeDoorPositions(int direction)
    {
        // Directions other than -1 or 1 leave `currentDoor` unchanged but are still passed on to
        // every door.
        if (direction == -1)
        {
            currentDoor = currentDoor - 1;
        }

        if (direction == 1)
        {
            currentDoor = currentDoor + 1;
        }

        // Every door moves by the same step, so their spacing is kept.
        for (int i = 0; i < allDoors.Count; i++)
        {
            if (!canMoveSmoothly)
            {
                allDoors[i].ChangePosition(direction);
            }
            else
            {
                allDoors[i].ChangePositionSmoothly(direction);
            }
        }
        ChangeDoorScales();
        CheckArrowDisponibility();
        bgHouseContainer.ChangePosition(currentDoor);
    }

    public void ChangeDoorScales()
    {
        for (int i = 0; i < allDoors.Count; i++)
        {
            if (i != currentDoor)
            {
                allDoors[i].gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            }
            else
            {
                allDoors[i].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    private void CheckArrowDisponibility()
    {
        if (currentDoor == 0)
        {
            leftArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
        }

        // With a single door, `currentDoor` is 0 and equals Count - 1, so both arrows hide.
        if (currentDoor == allDoors.Count - 1)
        {
            rightArrow.gameObject.SetActive(false);
        }
        else
        {
            rightArrow.gameObject.SetActive(true);
        }
    }
}
