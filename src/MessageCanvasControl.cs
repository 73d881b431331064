/*
 * Shows or hides a dark backdrop and a message panel together, locking camera drag while they are
 * shown. It starts hidden, which also unlocks the camera.
 */
using UnityEngine;

public class MessageCanvasControl : MonoBehaviour
{
    public GameObject blackImage;
    public GameObject messageContainer;
    public CameraDragControl cameraTmp;
    void Start()
    {
        Disapper();
    }

    void Update()
    {
        
    }

    public void Appear()
    {
        blackImage.gameObject.SetActive(true);
        messageContainer.gameObject.SetActive(true);
        cameraTmp.canMoveCamera = false;
    }

    public void Disapper()
    {
        blackImage.gameObject.SetActive(false);
        messageContainer.gameObject.SetActive(false);
        cameraTmp.canMoveCamera = true;
    }
}
