/*
 * One-step achievement for unlocking a given world. CheckAchievement first has the WorldData
 * refresh its unlock state, then sets CurrentAmount to 1 if the world reports unlocked.
 */
using UnityEngine;

public class WorldUnlockedAchievement : AbstractAchievement {

    [SerializeField]
    private WorldData worldToCheck;

    [SerializeField]
    private string achievementName;

    private Game game;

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
            return string.Format(Loca.Get("achievement/unlock_world_info"), worldToCheck.World);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        NeededAmount = 1;
    }

    public override void CheckAchievement()
    {
        base.CheckAchievement();
        worldToCheck.checkIfUnlocked();
        // A locked world leaves CurrentAmount as it was rather than setting it to 0.
        if (worldToCheck.Unlocked)
        {
            CurrentAmount = 1;
        }
    }
}
