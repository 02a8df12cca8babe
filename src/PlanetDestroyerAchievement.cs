/*
 * Counts enemy planets destroyed across sessions and stores the total under the "planetsDestroyed"
 * key through GameSaver. OnEnable sets the target to planetsToDestroy and loads the saved count,
 * or 0 if none is stored. Each EnemyPlanetDied call increments the count, saves it and rechecks,
 * and CheckAchievement copies the count into CurrentAmount.
 */
using UnityEngine;

public class PlanetDestroyerAchievement : AbstractAchievement
{

    int planetsDestroyed;

    [SerializeField]
    private int planetsToDestroy;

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
            return string.Format(Loca.Get("achievement/planet_destroyer_info"), planetsToDestroy);
        }
    }

    private Game game;

    protected override void OnEnable()
    {
        base.OnEnable();
        NeededAmount = planetsToDestroy;

        if (GameSaver.HasKey("planetsDestroyed"))
        {
            planetsDestroyed = GameSaver.LoadInt("planetsDestroyed");
        }
        else
        {
            planetsDestroyed = 0;
        }
    }
    public void EnemyPlanetDied()
    {
        planetsDestroyed++;
        GameSaver.SaveInt("planetsDestroyed", planetsDestroyed);
        CheckAchievement();
    }

    public override void CheckAchievement()
    {
        base.CheckAchievement();
        CurrentAmount = planetsDestroyed;
    }
}
