/*
 * Achievement whose target is starsNeeded; on each CheckAchievement its progress becomes the total
 * of owned stars from GameInformation, and its description formats starsNeeded into localized
 * text.
 */
using UnityEngine;
using Syrolin;

public class StarCountAchievement : AbstractAchievement
{

    [SerializeField]
    private int starsNeeded;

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
            return string.Format(Loca.Get("achievement/stars_info"), starsNeeded);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        NeededAmount = starsNeeded;
    }

    public override void CheckAchievement()
    {
        base.CheckAchievement();
        CurrentAmount = GameInformation.Instance.StarsOwned;
    }
}
