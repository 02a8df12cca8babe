/*
 * Gathers the AbstractAchievement components under this object at Start; the array is null until
 * then.
 */
using UnityEngine;
using Syrolin;

public class AchievementManager : GameObjectSingleton<AchievementManager> {

    public AbstractAchievement[] Achievements { get; set; }

	// Use this for initialization
	void Start () {
        Achievements = GetComponentsInChildren<AbstractAchievement>();
    }
}
