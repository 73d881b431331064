/*
 * Slides a wall layer and a rail layer toward the positions stored for the selected door.
 * ChangePosition sets both targets from lists indexed by door number. On each physics step, while
 * `canMoveSmoothly` is set, both layers ease toward their targets with SmoothDamp. Each axis uses
 * its own smooth time and z is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGHouseContainerControl : MonoBehaviour
{
    [Header("Wall Variables")]
    public List<Vector3> allPosibleWallPositions;
    public GameObject wallPosition;
    public Vector3 wallTargetPosition;
    public float wallSmoothTimeX;
    public float wallSmoothTimeY;
    [Header("Rail Variables")]
    public List<Vector3> allPosibleRailPositions;
    public GameObject railPosition;
    public Vector3 railTargetPosition;
    public float railSmoothTimeX;
    public float railSmoothTimeY;

    [Header("Global variables")]
    public int currentDoor;
    /// <summary>
    /// The wall's and the rail's SmoothDamp velocities, one each, so neither layer feeds the
    /// other's speed.
    /// </summary>
    private Vector2 velocity;
    private Vector2 railVelocity;
    public bool canMoveSmoothly;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // When this is off, targets still change but neither layer moves.
        if (canMoveSmoothly)
        {
            MoveWall();
            MoveRail();
        }
    }

    private void MoveWall()
    {
        // SmoothDamp writes the updated speed back through ref, so the velocity must persist
        // between steps; resetting it would restart the ease every step.
        float wallPositionX = Mathf.SmoothDamp(wallPosition.transform.localPosition.x, wallTargetPosition.x, ref velocity.x, wallSmoothTimeX);
        float wallPositionY = Mathf.SmoothDamp(wallPosition.transform.localPosition.y, wallTargetPosition.y, ref velocity.y, wallSmoothTimeY);
        wallPosition.transform.localPosition = new Vector3(wallPositionX, wallPositionY, wallPosition.transform.localPosition.z);
    }

    private void MoveRail()
    {
        float railPositionX = Mathf.SmoothDamp(railPosition.transform.localPosition.x, railTargetPosition.x, ref railVelocity.x, railSmoothTimeX);
        float railPositionY = Mathf.SmoothDamp(railPosition.transform.localPosition.y, railTargetPosition.y, ref railVelocity.y, railSmoothTimeY);
        railPosition.transform.localPosition = new Vector3(railPositionX, railPositionY, railPosition.transform.localPosition.z);
    }

    public void ChangePosition(int door)
    {
        currentDoor = door;
        // `door` must be a valid index into both lists, so each list needs one entry per door.
        wallTargetPosition = allPosibleWallPositions[currentDoor];
        railTargetPosition = allPosibleRailPositions[currentDoor];
    }
}
