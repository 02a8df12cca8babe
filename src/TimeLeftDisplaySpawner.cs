using UnityEngine;
using Syrolin;

/// <summary>
/// Time left display spawner
/// </summary>
public class TimeLeftDisplaySpawner : MonoBehaviour
{
    /// <summary>
    /// The time left display prefab
    /// </summary>
    [SerializeField]
    private GameObject timeLeftDisplayPrefab;

    /// <summary>
    /// Start function
    /// </summary>
    private void Start()
    {
        Spawn();
    }

    /// <summary>
    /// Spawns the time left display
    /// </summary>
    private void Spawn()
    {
        // In full world mode no countdown is created at all.
        if (!FullWorldModeManager.Instance.FullWorldMode)
        {
            // The spawn position is irrelevant, since the display moves itself onto the player
            // once one is found.
            Instantiate(timeLeftDisplayPrefab, Vector3.zero, Quaternion.identity);
        }
    }
}
