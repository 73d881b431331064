using UnityEngine;

/// <summary>
/// The map camera. While canMoveCamera is true it follows the pointer's drag; pop-ups set it
/// false to lock the camera while they are open.
/// </summary>
public class CameraDragControl : MonoBehaviour
{
    public bool canMoveCamera = true;
    public float dragSpeed = 0.01f;
    private Vector3 dragOrigin;

    void Update()
    {
        if (!canMoveCamera)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            dragOrigin = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 difference = dragOrigin - Input.mousePosition;
            transform.position = transform.position + new Vector3(0, difference.y * dragSpeed, 0);
            dragOrigin = Input.mousePosition;
        }
    }
}
