using UnityEngine;
using Syrolin;

/// <summary>
/// Time scale controller
/// </summary>
public class TimeScaleController : MonoBehaviour
{
    /// <summary>
    /// Resumes the time
    /// </summary>
    public void ResumeTime()
    {
        Time.timeScale = 1;
        // Keeps the physics step proportional to the time scale, so physics stops at a scale of
        // zero.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    /// <summary>
    /// Pauses the game
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }
}
