using UnityEngine;

/// <summary>
/// The background music object, named "BGMusic": it is kept across scene loads until a scene
/// destroys it, or brings its own, which takes its place.
/// </summary>
public class ConstantMusicControl : MonoBehaviour
{
    void Awake()
    {
        ConstantMusicControl kept = FindObjectOfType(typeof(ConstantMusicControl)) as ConstantMusicControl;
        if (kept != this)
        {
            Destroy(kept.gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
