/*
 * Holds the time bomb mode flag, loaded from GameSaver in Awake and written back only when
 * SaveData is called. It also exposes the current level's star time thresholds as its goals.
 */
using UnityEngine;
using Syrolin;

public class TimeBombModeManager : GameObjectSingleton<TimeBombModeManager>
{
    public bool TimeBombMode;

    /// <summary>
    /// Read from the current level on every access, so it follows level changes.
    /// </summary>
    public float TimeBombGoal
    {
        get
        {
            return GameInformation.Instance.CurrentLevelData.ThirdStarTimeNeeded;
        }
    }

    public float OneStarGoal
    {
        get
        {
            return GameInformation.Instance.CurrentLevelData.FirstStarTimeNeeded;
        }
    }

    void Awake()
    {
        LoadData();
    }

    public void SaveData()
    {
        GameSaver.SaveBool("TimeBombMode", TimeBombMode);
    }

    void LoadData()
    {
        TimeBombMode = GameSaver.LoadBool("TimeBombMode");
    }
}
