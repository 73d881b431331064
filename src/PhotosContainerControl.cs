using UnityEngine;

/// <summary>
/// Holds references to every gallery photo.
/// </summary>
public class PhotosContainerControl : MonoBehaviour
{
    public PhotoControl[] allPhotos;

    private void Awake()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
