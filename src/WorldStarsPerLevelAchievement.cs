/*
 * Tracks how many levels of one world reach a star threshold. The target is the world's level
 * count, and CheckAchievement counts the levels whose best star result is at least
 * starsNeedPerLevel.
 */
using UnityEngine;
using Syrolin;

public class WorldStarsPerLevelAchievement : AbstractAchievement
{

    [SerializeField]
    private int starsNeedPerLevel;

    [SerializeField]
    private WorldData worldToCheck;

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
            // A threshold of 1 uses a separate localized text that takes only the world number.
            if (starsNeedPerLevel == 1)
            {
                return string.Format(Loca.Get("achievement/generic_world_info_single"), worldToCheck.World);
            }
            return string.Format(Loca.Get("achievement/generic_world_info"), starsNeedPerLevel, worldToCheck.World);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        NeededAmount = worldToCheck.levelDatas.Count;
    }

    public override void CheckAchievement()
    {
        base.CheckAchievement();

        int total = 0;

        foreach (LevelData data in worldToCheck.levelDatas)
        {
            // For example, with a threshold of 2 and best results 3, 1 and 2, the total is 2.
            if (data.HighestStarsAchieved >= starsNeedPerLevel)
            {
                total++;
            }
        }

        CurrentAmount = total;
    }
}
