/*
 * Achievement met by reaching the last level of one world in full-world mode within a death limit.
 * OnEnable sets the target to 1 and the level to reach to the world's level count.
 * CheckAchievement sets CurrentAmount to 1 only when four checks pass: full-world mode is on, the
 * current world is the checked one, the current level number is at least that count, and the death
 * count is at most deathsAllowed.
 */
using UnityEngine;
using Syrolin;

public class FullWorldNoDeathAchievement : AbstractAchievement
{

    [SerializeField]
    private WorldData worldToCheck;

    [SerializeField]
    private int deathsAllowed;


    private int levelToReach;
    private FullWorldModeManager fullWorldModeManager;

    [SerializeField]
    private string achievementName;

    public override string AchievementName
    {
        get
        {
            return Loca.Get(achievementName);
        }
    }
    public override string AchievementDescription
    {
        get
        {
            return string.Format(Loca.Get("achievement/unstoppable_world_info"), worldToCheck.World, deathsAllowed);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        NeededAmount = 1;
        levelToReach = worldToCheck.levelDatas.Count;
        // The manager instance is cached here, so CheckAchievement relies on it existing when this
        // component is enabled.
        fullWorldModeManager = FullWorldModeManager.Instance;
    }
    public override void CheckAchievement()
    {
        base.CheckAchievement();
        if (fullWorldModeManager.FullWorldMode && GameInformation.Instance.CurrentWorldData == worldToCheck && GameInformation.Instance.CurrentLevelData.Level >= levelToReach && fullWorldModeManager.Deaths <= deathsAllowed)
        {
            CurrentAmount = 1;
        }
    }
}
