/*
 * Submits the finished run's time to the current leaderboard on start and opens that board on the
 * social platform. It uses the world board when useWorldBoard is set or in full-world mode,
 * otherwise the level board. In full-world mode, Start does nothing while a next level exists. The
 * board opens after submission when the screen is landscape or in full-world mode, and one frame
 * after start when landscape and LoadScoreOnStart is set.
 */
using Facepunch.Steamworks;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Syrolin;
using SYMETRO.Social;

public class LeaderboardManager : MonoBehaviour
{
    [SerializeField]
    private bool useWorldBoard = false;

    public InternalLeaderboard internalLeaderboard;
    [SerializeField]
    public DebugMenu internalLeaderboardContainer;
    [SerializeField]
    private RepositionIfLandscapeResolution repositioner;

    private string currentLeaderBoardID;
    private bool isFullWorldMode;

    [SerializeField]
    private bool SubmitScoreOnStart = true;
    [SerializeField]
    private bool LoadScoreOnStart = true;

    public void ShowAllBoards()
    {
        SocialAccess.Instance.ShowLeaderboards();
    }

    void Start()
    {
        if (FullWorldModeManager.Instance.FullWorldMode)
        {
            isFullWorldMode = true;
            if (GameObjectSingleton<GameInformation>.Instance.NextLevel != null)
                return;
        }

        // Shares the board choice with the in-game panel so both use the same leaderboard name.
        internalLeaderboard.UseWorldBoard = useWorldBoard || isFullWorldMode;
        
        if (useWorldBoard || isFullWorldMode)
            currentLeaderBoardID = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.GenerateLeaderboardName;
        else
            currentLeaderBoardID = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.GenerateLeaderboardName;

        if (SubmitScoreOnStart)
            SubmitCurrentLevel();

        StartCoroutine(CheckIfShouldOpen());
    }

    private IEnumerator CheckIfShouldOpen()
    {
        // Waits one frame before reading the repositioner's orientation.
        yield return null;

        if (LoadScoreOnStart && repositioner.IsLandScape)
            ShowCurrentLevelBoard();
    }

    public void SubmitCurrentLevel()
    {
        ISocialPlatform instance = SocialPlatformFactory.Instance;
        // Nothing is submitted when not signed in, and then ScoreWasSubmitted never runs.
        if (SocialAccess.SignedIn)
        {
            // Times are submitted in milliseconds: 12.345 seconds becomes 12345, the unit
            // InternalLeaderboard divides back out.
            int bringToInt = 1000;
            long s;
            if (isFullWorldMode)
                s = (long)(FindObjectOfType<FullWorldModeManager>().CurrentAdditiveTime * bringToInt);
            else
                s = (long)(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.RecentTimeAchieved * bringToInt);
            // The board is opened whatever success value the callback receives.
            global::System.Action<bool> callback = delegate (bool val)
            {
                ScoreWasSubmitted();
                return;
            };
            SocialAccess.Instance.ReportScore(s, currentLeaderBoardID, callback);
        }
    }

    public void ScoreWasSubmitted()
    {
        if (repositioner.IsLandScape || isFullWorldMode)
            ShowCurrentLevelBoard();
    }

    public void ShowCurrentLevelBoard()
    {
        SocialAccess.Instance.ShowLeaderboard(currentLeaderBoardID);
    }
}
