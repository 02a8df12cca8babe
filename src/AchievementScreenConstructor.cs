/*
 * Builds the achievement list screen each time the DebugMenu on this object opens. When signed in
 * to a social platform other than Steam, it opens that platform's own achievement view and closes
 * the menu. Otherwise it removes the old cards except the heading and refreshes every
 * achievement's progress. It then instantiates one card per achievement, complete ones first.
 */
using UnityEngine;
using SYMETRO.Social;

public class AchievementScreenConstructor : MonoBehaviour {

    [SerializeField]
    private AchievementDisplay achievementDisplayPrefab;

    [SerializeField]
    private Transform contentTransform;

    [SerializeField]
    private Transform heading;

    private DebugMenu menu;
    private AbstractAchievement[] achievements;

    private void OnEnable()
    {
        menu = GetComponent<DebugMenu>();
        // Subscribing here and unsubscribing in OnDisable keeps the handler from piling up when
        // the object is toggled.
        menu.OnOpenStateChanged += GenerateScreen;
    }
    private void OnDisable()
    {
        if(menu != null)
        menu.OnOpenStateChanged -= GenerateScreen;
    }

    void GenerateScreen(bool state)
    {
        if (!state)
            return;

        bool isSteam = Social.Active is SteamManager;

        if (SocialAccess.SignedIn && !isSteam)
        {
            SocialAccess.Instance.ShowAchievements();
            menu.ForceClosed();
            return;
        }

        foreach (Transform child in contentTransform)
        {
            if(child != heading)
            Destroy(child.gameObject);
        }

        achievements = AchievementManager.Instance.Achievements;
        foreach (AbstractAchievement achievement in achievements)
        {
            // Progress is refreshed before the two placement passes so the complete/incomplete
            // split uses current values.
            achievement.CheckAchievement();
        }

        foreach (AbstractAchievement achievement in achievements)
        {
            if (achievement.Progress == 1)
            {
                PlaceAchievement(achievement);
            }
        }
        foreach (AbstractAchievement achievement in achievements)
        {
            if (achievement.Progress != 1)
            {
                PlaceAchievement(achievement);
            }
        }
    }

    void PlaceAchievement(AbstractAchievement achievement)
    {
        AchievementDisplay display = Instantiate(achievementDisplayPrefab);
        display.transform.SetParent(contentTransform);
        // SetParent keeps the world scale by default, so the local scale is reset to keep the card
        // at its prefab size inside the content.
        display.transform.localScale = Vector3.one;
        display.GenerateAchievement(achievement);
    }

}
