using UnityEngine;

/// <summary>
/// A piece of the chibi's outfit that ApplicateAnimationChangeControl lists.
/// </summary>
public class ChangeChibiClothControl : MonoBehaviour
{
}
