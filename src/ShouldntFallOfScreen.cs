using UnityEngine;

/// <summary>
/// Marks an object that a Catcher below the level takes as a death when it falls onto it.
/// </summary>
public class ShouldntFallOfScreen : MonoBehaviour
{
}
