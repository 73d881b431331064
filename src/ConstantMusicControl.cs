using UnityEngine;

/// <summary>
/// The background music object, named "BGMusic": it is kept across scene loads until a scene
/// destroys it.
/// </summary>
public class ConstantMusicControl : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
