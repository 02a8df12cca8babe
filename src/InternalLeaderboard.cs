/*
 * Drives an in-game leaderboard panel. Three toggles choose global, around-user or friends scope.
 * Choosing one clears the rows, stores the scope on the SteamManager if there is one, and asks
 * SocialAccess to show the current world or level board. Results arrive through CreateGUI, which
 * builds one row per entry, highlights the local player's row and mirrors it in a separate
 * self-score display, then resets the container position after a delay.
 */
using Facepunch.Steamworks;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Syrolin;
using SYMETRO.Social;

public class InternalLeaderboard : MonoBehaviour
{
    [SerializeField]
    private Transform container;
    private RectTransform containerRect;
    [SerializeField]
    private GameObject scorePrefab;

    /// <summary>
    /// Makes the three Set methods use the world leaderboard name instead of the level one;
    /// LeaderboardManager sets it in its Start.
    /// </summary>
    public bool UseWorldBoard { get; set; }

    [SerializeField]
    private HighscoreHinter selfScore;

    [SerializeField]
    private Toggle globalButton;
    [SerializeField]
    private Toggle nearMeButton;
    [SerializeField]
    private Toggle FriendsButton;
    [SerializeField]
    private ToggleGroup buttonGroup;
    /// <summary>
    /// Syncs the toggles to the scope stored on the SteamManager, turning all off first so at most
    /// one ends on; without a SteamManager the toggles are left unchanged.
    /// </summary>
    public void FindCurrentRequestType()
    {
        SteamManager sm = FindObjectOfType<SteamManager>();
        if (sm != null)
        {
            buttonGroup.SetAllTogglesOff();
            if (sm.CurrentRequestType == Leaderboard.RequestType.Global)
                globalButton.isOn = true;
            if (sm.CurrentRequestType == Leaderboard.RequestType.GlobalAroundUser)
                nearMeButton.isOn = true;
            if (sm.CurrentRequestType == Leaderboard.RequestType.Friends)
                FriendsButton.isOn = true;
        }
    }

    /// <summary>
    /// Toggle callback: the call for a toggle switching off is ignored, so only the newly selected
    /// scope triggers a reload.
    /// </summary>
    public void SetGlobal(bool state)
    {
        if (!state)
            return;
        ClearBoard();
        SteamManager sm = FindObjectOfType<SteamManager>();
        if (sm != null)
            sm.CurrentRequestType = Leaderboard.RequestType.Global;

        if (UseWorldBoard)
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.GenerateLeaderboardName);
        else
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.GenerateLeaderboardName);
    }

    public void SetGlobalAroundUser(bool state)
    {
        if (!state)
            return;
        ClearBoard();
        SteamManager sm = FindObjectOfType<SteamManager>();
        if (sm != null)
            sm.CurrentRequestType = Leaderboard.RequestType.GlobalAroundUser;

        if (UseWorldBoard)
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.GenerateLeaderboardName);
        else
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.GenerateLeaderboardName);
    }

    public void SetFriends(bool state)
    {
        if (!state)
            return;
        ClearBoard();
        SteamManager sm = FindObjectOfType<SteamManager>();
        if (sm != null)
            sm.CurrentRequestType = Leaderboard.RequestType.Friends;

        if (UseWorldBoard)
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.GenerateLeaderboardName);
        else
            SocialAccess.Instance.ShowLeaderboard(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.GenerateLeaderboardName);
    }

    public void CreateGUI(Leaderboard.Entry[] results)
    {
        ClearBoard();
        for (int i = 0; i < results.Length; i++)
        {
            // Scores are stored in milliseconds: a score of 61500 becomes 61.5 seconds, rounded to
            // two decimals before display.
            float timeSeconds = results[i].Score / 1000.0f;
            timeSeconds = (float)System.Math.Round(timeSeconds, 2);

            GameObject score = Instantiate(scorePrefab, Vector3.zero, Quaternion.identity, container);

            HighscoreHinter hh = score.GetComponent<HighscoreHinter>();
            hh.NameText.text = results[i].GlobalRank + ") " + results[i].Name;
            hh.TimeDisplay.SetTime(timeSeconds);
            // The local player is found by comparing the entry's Steam id as text with the social
            // platform's local user id.
            if (results[i].SteamId.ToString() == SocialPlatformFactory.Instance.localUser.id)
            {
                hh.MakeLocalPlayer();
                selfScore.gameObject.SetActive(true);
                selfScore.NameText.text = results[i].GlobalRank + ") " + results[i].Name;
                selfScore.TimeDisplay.SetTime(timeSeconds);
            }
        }

        StartCoroutine(RepositionAfterAnimatorFinish());
    }

    /// <summary>
    /// After a 0.4 second wait, moves the container back to local y 0, keeping its x and z.
    /// </summary>
    IEnumerator RepositionAfterAnimatorFinish()
    {
        yield return new WaitForSeconds(0.4f);
        containerRect = container.GetComponent<RectTransform>();
        containerRect.localPosition = new Vector3(containerRect.localPosition.x, 0, containerRect.localPosition.z);
    }

    /// <summary>
    /// Removes every row and hides the self-score display, which CreateGUI shows again only if the
    /// local player is among the results.
    /// </summary>
    private void ClearBoard()
    {
        foreach (Transform t in container)
            Destroy(t.gameObject);
        selfScore.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps a time in seconds to a score that falls as time grows: 12.34 seconds gives 1234
    /// hundredths and a score of 998766; times of 10000 seconds or more clamp to 0.
    /// </summary>
    private int TimeToScore(float time)
    {
        int t = (int)(System.Math.Round(time,2) * 100);
        int score = 1000000 - t;
        if (score <= 0)
        {
            score = 0;
        }
        return score;
    }
    /// <summary>
    /// Inverse of TimeToScore: 998766 gives |998766 - 1000000| = 1234, that is 12.34 seconds.
    /// </summary>
    private float ScoreToTime(int score)
    {
        int normScore = Mathf.Abs(score - 1000000);
        float time = normScore / 100.0f;
        return time;
    }
}
