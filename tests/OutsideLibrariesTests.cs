using System.Reflection;
using I2.Loc;
using Rewired;
using SYMETRO.Social;
using Syrolin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game's scripts over the outside libraries' stand-ins: input, localization and leaderboards.
/// </summary>
public class OutsideLibrariesTests : GameTest
{
	public override void Dispose ()
	{
		ReInput.DisconnectJoystick(1);
		SocialAccess.SignedIn = false;
		base.Dispose();
	}

	static T Set<T> ( T component, string field, object value )
	{
		for ( System.Type t = component.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if ( f != null )
			{
				f.SetValue(component, value);
				break;
			}
		}
		return component;
	}

	[Fact]
	public void ActionKeyTriggersThePlayer ()
	{
		_ = GameObjectSingleton<InputStateManager>.Instance;
		HostLoop.Frame();
		Assert.False(GameInput.triggerActivated(0, false));

		Input.SetKey("space", true);
		HostLoop.Frame();
		Assert.True(GameInput.triggerActivated(0, false));

		Input.SetKey("space", false);
		HostLoop.Frame();
		Assert.False(GameInput.triggerActivated(0, false));
	}

	[Fact]
	public void SecondJoystickDrivesPlayerTwo ()
	{
		InputStateManager input = GameObjectSingleton<InputStateManager>.Instance;
		HostLoop.Frame();
		Input.SetKey("joystick 1 button 0", true);
		HostLoop.Frame();
		Assert.False(input.Action2Held);   // no joystick yet: player two reads nothing

		ReInput.ConnectJoystick(1, "Pad");
		HostLoop.Frame();
		Assert.True(GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerAvailable);
		Assert.True(input.Action2Held);
		Assert.False(input.Action1Held);

		ReInput.DisconnectJoystick(1);
		HostLoop.Frame();
		Assert.False(GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerAvailable);
		Assert.False(input.Action2Held);
	}

	[Fact]
	public void SwitchingLanguageRetranslates ()
	{
		GameObject label = new GameObject("Label");
		Text text = label.AddComponent<Text>();
		label.AddComponent<Localize>().Term = "warning/cancel";
		HostLoop.Frame();
		Assert.Equal("No", text.text);
		Assert.Equal("Yes", Loca.Get("warning/confirm"));
		Assert.Equal("!no/such/term", Loca.Get("no/such/term"));

		SetLanguage button = new GameObject("German").AddComponent<SetLanguage>();
		button._Language = "German";
		button.ApplyLanguage();
		Assert.Equal("Ja", Loca.Get("warning/confirm"));
		Assert.Equal("Nein", text.text);

		LocalizationManager.CurrentLanguage = "Klingon";
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("Ja", Loca.Get("warning/confirm"));
	}

	[Fact]
	public void ScreenHidesOnlyAfterItsTweenCompletes ()
	{
		PositionAwayScreen screen = new GameObject("Screen").AddComponent<PositionAwayScreen>();
		screen.duration = 1f;
		screen.hideDestination = new Vector3(0, 10, 0);
		screen.hide();
		HostLoop.RunSeconds(0.5f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.InRange(screen.transform.position.y, 1f, 9f);

		HostLoop.RunSeconds(0.6f);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(10f, screen.transform.position.y, 3);

		screen.show();   // a pending hide is killed: the screen stays shown
		screen.hide();
		screen.show();
		HostLoop.RunSeconds(1.1f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(0f, screen.transform.position.y, 3);
	}

	// A results screen's leaderboard: the manager submits the level's time at Start.
	static (LeaderboardManager, Transform) Leaderboard ()
	{
		GameObject row = new GameObject("Row");
		Text name = row.AddComponent<Text>();
		GameObject time = new GameObject("Time");
		time.transform.SetParent(row.transform);
		TimeText timeText = Set(Set(time.AddComponent<TimeText>(), "MinutesText", time.AddComponent<Text>()), "MillisecondText", new GameObject("Ms").AddComponent<Text>());
		Set(Set(row.AddComponent<HighscoreHinter>(), "nameText", name), "timeDisplay", timeText);
		row.SetActive(false);

		GameObject board = new GameObject("Board");
		Transform rows = new GameObject("Rows").AddComponent<RectTransform>();
		GameObject self = Object.Instantiate(row);
		InternalLeaderboard list = Set(Set(Set(board.AddComponent<InternalLeaderboard>(), "container", rows), "scorePrefab", row), "selfScore", self.GetComponent<HighscoreHinter>());
		LeaderboardManager manager = board.AddComponent<LeaderboardManager>();
		manager.internalLeaderboard = list;
		Set(manager, "repositioner", board.AddComponent<RepositionIfLandscapeResolution>());
		return (manager, rows);
	}

	[Fact]
	public void ReportedScoreComesBackInTheBoard ()
	{
		SocialAccess.SignedIn = true;
		GameInformation.Instance.SetLevel(1, 1);
		GameInformation.Instance.CurrentLevelData.RecentTimeAchieved = 83.4567f;
		(LeaderboardManager manager, Transform rows) = Leaderboard();
		HostLoop.Frame();

		manager.ShowCurrentLevelBoard();
		HostLoop.Frame();
		Assert.Equal(1, rows.childCount);
		HighscoreHinter entry = rows.GetChild(0).GetComponent<HighscoreHinter>();
		Assert.Equal("1) Player", entry.NameText.text);
		Assert.Equal("01:23", entry.TimeDisplay.GetComponent<Text>().text);
	}

	[Fact]
	public void NothingIsSubmittedWhenSignedOut ()
	{
		SocialAccess.SignedIn = false;
		GameInformation.Instance.SetLevel(1, 2);
		GameInformation.Instance.CurrentLevelData.RecentTimeAchieved = 50f;
		(LeaderboardManager manager, Transform rows) = Leaderboard();
		HostLoop.Frame();

		SocialAccess.SignedIn = true;
		manager.ShowCurrentLevelBoard();
		HostLoop.Frame();
		Assert.Equal(0, rows.childCount);
	}
}
