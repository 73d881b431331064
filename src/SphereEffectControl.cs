using UnityEngine;

/// <summary>
/// The mark an enemy's effect leaves on a sphere: the component of the effect prefabs that
/// SphereControl instantiates as the sphere's children, and removes when the sphere dies.
/// </summary>
public class SphereEffectControl : MonoBehaviour
{
}
