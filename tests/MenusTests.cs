/*
 * Tests of menu, social, audio, speech and input scripts that build each scene's objects in code,
 * fill their serialized fields through Set while the objects are inactive, step the simulated loop
 * with HostLoop, and read results back through Get. Make, Child and the builders (Display, Row,
 * ResultsBoard, Prompt, BlackBar, Speaker) put the object graphs together. Each Fact then drives
 * shared singletons such as GameInformation, FullWorldModeManager, SocialAccess and
 * TwoPlayerManager before checking what the scripts did. Order matters throughout: fields are set
 * before activation, and frames or seconds are run before state is read. Process-wide state that a
 * test changes (sign-in, screen resolution, a connected joystick) is restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facepunch.Steamworks;
using I2.Loc;
using SYMETRO.Social;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Menus, achievements, leaderboards, prompts, scene changes, settings, sound, speech, rate-us and
/// two players, through the game's own scripts wired as their scenes hold them.
/// </summary>
public class MenusTests : GameTest
{
	// A component on a new object (under parent), its fields set before it wakes; a prefab stays inactive.
	static T Make<T> ( string name, Transform parent, bool active, params object[] fields ) where T : Component
	{
		// Prefab(name) supplies the object, and parenting happens before any field is set.
		GameObject go = Prefab(name);
		go.transform.SetParent(parent);
		// The ?? fallback reuses a T the object already carries rather than adding a second one.
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		// fields holds alternating name/value pairs (name at even indexes, value at the following
		// odd index), so it needs an even length; an odd length throws at fields[i+1].
		for ( int i = 0; i < fields.Length; i += 2 )
			Set(c, (string)fields[i], fields[i+1]);
		// Passing active false lets the caller add children or further fields (as Display, Row and
		// BlackBar do) and activate the object later.
		go.SetActive(active);
		return c;
	}

	/// <summary>
	/// Shorthand for a root object named after the type, active at once; for example,
	/// Make&lt;SteamManager&gt;() yields an active object called "SteamManager".
	/// </summary>
	static T Make<T> ( params object[] fields ) where T : Component
	{
		return Make<T>(typeof(T).Name, null, true, fields);
	}

	static T Child<T> ( Component parent ) where T : Component
	{
		// The child is named after T. For Transform, GetComponent returns the child's own
		// transform, so Child<Transform> gives a bare child transform.
		GameObject go = Obj(typeof(T).Name, parent.transform);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	static AchievementDisplay Display ( bool prefab )
	{
		// The display is built inactive so that its text, image and bar fields are all in place
		// before it wakes.
		AchievementDisplay d = Make<AchievementDisplay>("display", null, false);
		foreach ( string f in new[] { "nameField", "descriptionField", "progressTextField" } )
			Set(d, f, Child<Text>(d));
		Set(d, "imageField", Child<Image>(d));
		Set(d, "progressBar", Child<Transform>(d));
		// With prefab true it stays inactive, as a template for the screen constructor; with false
		// it is the live popup used by the canvas.
		d.gameObject.SetActive(!prefab);
		return d;
	}

	static T Ach<T> ( GameObject manager, string name, params object[] fields ) where T : AbstractAchievement
	{
		// achievementName is appended after the caller's pairs, so it is always set last. The
		// displays later show these names with a leading "!", as asserted.
		return Make<T>(name, manager.transform, true, fields.Concat(new object[] { "achievementName", name }).ToArray());
	}

	static VariableSound Sound ()
	{
		// This takes the first VariableSound found among all resources; the sound test expects its
		// clips to be named "talk_…".
		return Resources.LoadAll<VariableSound>(string.Empty).First();
	}

	static string Names ( Transform content )
	{
		// Names come out in hierarchy order, so the joined string shows the order in which the
		// screen placed the displays.
		return string.Join(",", content.GetComponentsInChildren<AchievementDisplay>().Select(d => Get<Text>(d, "nameField").text));
	}

	[Fact]
	public void AchievementsCountProgressPopOnceAndListCompletedFirst ()
	{
		GameInformation info = GameInformation.Instance;
		// World 1: level 0 gets 3 stars and level 1 gets 2, so the total after CalculateTotalStars
		// is 5, exactly the 5 that "stars" needs.
		WorldData w1 = info.WorldDataFromIndex(1);
		w1.levelDatas[0].HighestStarsAchieved = 3;
		w1.levelDatas[1].HighestStarsAchieved = 2;
		info.CalculateTotalStars();
		AchievementDisplay popup = Display(false);
		AchievementCanvas canvas = Make<AchievementCanvas>("popSound", Sound(), "achievementDisplay", popup, "achievementAnimator", Make<Animator>());

		GameObject manager = new GameObject("achievements");
		// The manager stays inactive while the five achievements are added, so none is enabled
		// before AchievementManager exists; activating it enables all of them together.
		manager.SetActive(false);
		StarCountAchievement stars = Ach<StarCountAchievement>(manager, "stars", "starsNeeded", 5);
		WorldUnlockedAchievement unlock = Ach<WorldUnlockedAchievement>(manager, "unlock", "worldToCheck", info.WorldDataFromIndex(2));
		WorldStarsPerLevelAchievement perLevel = Ach<WorldStarsPerLevelAchievement>(manager, "perLevel", "worldToCheck", w1, "starsNeedPerLevel", 2);
		PlanetDestroyerAchievement destroyer = Ach<PlanetDestroyerAchievement>(manager, "destroyer", "planetsToDestroy", 2);
		FullWorldNoDeathAchievement noDeath = Ach<FullWorldNoDeathAchievement>(manager, "noDeath", "worldToCheck", w1, "deathsAllowed", 0);
		manager.AddComponent<AchievementManager>();
		manager.SetActive(true);
		// One frame lets the canvas start popping the first completed achievement.
		HostLoop.Frame();

		// Each checks itself once enabled: 5 of 5 stars is complete and pops at once.
		Assert.Equal(5, AchievementManager.Instance.Achievements.Length);
		Assert.Equal(new[] { 5, 5 }, new[] { stars.CurrentAmount, stars.NeededAmount });
		Assert.Equal(1f, stars.Progress);
		Assert.Equal(0f, unlock.Progress);
		// Only levels 0 and 1 of world 1 have at least 2 stars, which gives 2 of 3, with 3 being
		// the expected level count of the world.
		Assert.Equal(new[] { 2, 3 }, new[] { perLevel.CurrentAmount, perLevel.NeededAmount });
		// The popup shows the first achievement that completed on enable, which is "stars".
		Assert.Equal("!stars", Get<Text>(popup, "nameField").text);
		Assert.Equal("Collect 5 stars", Get<Text>(popup, "descriptionField").text);
		Assert.Equal("Complete", Get<Text>(popup, "progressTextField").text);

		destroyer.EnemyPlanetDied();
		// One destroyed planet out of the 2 needed gives 0.5.
		Assert.Equal(0.5f, destroyer.Progress);
		// A newer copy (the screen loaded again) pops it first; the earlier copy, kept alive, does not pop it again.
		PlanetDestroyerAchievement newer = Make<PlanetDestroyerAchievement>("destroyer", null, true, "planetsToDestroy", 2, "achievementName", "destroyer");
		newer.EnemyPlanetDied();
		destroyer.EnemyPlanetDied();
		// With full-world mode on and the third level of world 1 set, noDeath (0 deaths allowed)
		// is expected to complete on its check.
		FullWorldModeManager.Instance.FullWorldMode = true;
		info.SetLevel(1, 3);
		noDeath.CheckAchievement();
		Assert.Equal(1f, noDeath.Progress);

		// Checked again, or built anew with the same name, a popped one does not pop again.
		stars.CheckAchievement();
		Make<StarCountAchievement>("stars", null, true, "starsNeeded", 5, "achievementName", "stars");
		HostLoop.Frame();
		// After a frame, "stars" has already been shown, so the queue holds only what completed
		// afterwards, in completion order. The recheck and the same-named rebuild of "stars" add
		// nothing.
		var queued = Get<List<AbstractAchievement>>(canvas, "achievementsToPop");
		Assert.Equal(new AbstractAchievement[] { newer, noDeath }, queued);

		// The screen rechecks all and lists the completed ones first, each group in order.
		GameObject screen = new GameObject("screen");
		// The screen stays inactive until the DebugMenu and the constructor have all their fields.
		screen.SetActive(false);
		DebugMenu menu = screen.AddComponent<DebugMenu>();
		Set(menu, "container", new GameObject("container"));
		Transform content = new GameObject("content").transform;
		Transform heading = new GameObject("heading").transform;
		// The heading sits under content but has no AchievementDisplay, so Names skips it.
		heading.SetParent(content);
		AchievementScreenConstructor constructor = screen.AddComponent<AchievementScreenConstructor>();
		Set(constructor, "achievementDisplayPrefab", Display(true));
		Set(constructor, "contentTransform", content);
		Set(constructor, "heading", heading);
		screen.SetActive(true);
		menu.ForceOpen();
		// Manager order is stars, unlock, perLevel, destroyer, noDeath. The completed ones (stars,
		// destroyer, noDeath) keep that order, followed by the incomplete unlock and perLevel.
		Assert.Equal("!stars,!destroyer,!noDeath,!unlock,!perLevel", Names(content));
		// The last entry is perLevel, whose progress text is its 2 of 3.
		Assert.Equal("2/3", Get<Text>(content.GetComponentsInChildren<AchievementDisplay>().Last(), "progressTextField").text);

		// Signed in elsewhere the platform's own view shows and the screen closes; signed in on Steam it lists them.
		SocialAccess.SignedIn = true;
		menu.ForceClosed();
		menu.ForceOpen();
		Assert.False(menu.IsOpen);
		// Once a SteamManager exists, the same ForceOpen keeps the menu open and lists the
		// achievements after a frame.
		Make<SteamManager>();
		menu.ForceOpen();
		Assert.True(menu.IsOpen);
		HostLoop.Frame();
		Assert.Equal("!stars,!destroyer,!noDeath,!unlock,!perLevel", Names(content));
	}

	static HighscoreHinter Row ( bool prefab )
	{
		// The row is built inactive so its TimeDisplay and name text are wired before it wakes;
		// the TimeDisplay helper's out value is not needed.
		HighscoreHinter h = Make<HighscoreHinter>("row", null, false);
		Set(h, "timeDisplay", TimeDisplay(h.transform, out _));
		Set(h, "nameText", Child<Text>(h));
		h.gameObject.SetActive(!prefab);
		return h;
	}

	// The results screen's board: rows, the own row, the three filter toggles wired to the board.
	static LeaderboardManager ResultsBoard ( out SteamManager steam )
	{
		// The board is built inactive under "panel", so the toggles can be assigned before it
		// wakes.
		steam = Make<SteamManager>();
		ToggleGroup group = Make<ToggleGroup>();
		InternalLeaderboard board = Make<InternalLeaderboard>("board", new GameObject("panel").transform, false, "container", new GameObject("entries").AddComponent<RectTransform>(), "scorePrefab", Row(true).gameObject, "selfScore", Row(false), "buttonGroup", group);
		string[] toggles = { "globalButton", "nearMeButton", "FriendsButton" };
		// Handlers line up with toggles by index: global to SetGlobal, nearMe to
		// SetGlobalAroundUser, Friends to SetFriends.
		UnityAction<bool>[] handlers = { board.SetGlobal, board.SetGlobalAroundUser, board.SetFriends };
		for ( int i = 0; i < 3; i++ )
		{
			// All three toggles share one ToggleGroup, so turning one on turns the others off.
			Toggle t = Make<Toggle>("m_Group", group);
			t.onValueChanged.AddListener(handlers[i]);
			Set(board, toggles[i], t);
		}
		board.gameObject.SetActive(true);
		// The repositioner moves the board between "panel" and "side" according to the screen
		// shape.
		RepositionIfLandscapeResolution repositioner = Make<RepositionIfLandscapeResolution>("dismissButton", new GameObject("dismiss"), "landscapeParentTransform", new GameObject("side").transform, "leaderboardTransform", board.transform);
		return Make<LeaderboardManager>("internalLeaderboard", board, "repositioner", repositioner);
	}

	static HighscoreHinter[] Rows ( LeaderboardManager lm )
	{
		return Get<Transform>(lm.internalLeaderboard, "container").GetComponentsInChildren<HighscoreHinter>();
	}

	static string Shown ( HighscoreHinter row )
	{
		// Name text, a space, then the minutes and millisecond texts; a time of 61.5 s shows as
		// "01:01.50".
		return row.NameText.text + " " + Get<Text>(row.TimeDisplay, "MinutesText").text + Get<Text>(row.TimeDisplay, "MillisecondText").text;
	}

	[Fact]
	public void LeaderboardSubmitsTimeInMillisecondsAndShowsRankedEntries ()
	{
		// The player must be signed in before the board is built for a score to be submitted; the
		// finally block signs out again.
		SocialAccess.SignedIn = true;
		try
		{
			GameInformation.Instance.SetLevel(2, 2);
			GameInformation.Instance.CurrentLevelData.RecentTimeAchieved = 61.5f;
			SteamManager steam;
			LeaderboardManager lm = ResultsBoard(out steam);
			Transform panel = lm.internalLeaderboard.transform.parent;
			// On a wide screen the board moves to its landscape place and opens by itself; narrower, it goes back.
			HostLoop.Run(2);
			Assert.Equal("side", lm.internalLeaderboard.transform.parent.name);
			// A portrait 1080x1920 screen sends the board back under its original panel.
			Screen.SetResolution(1080, 1920, true);
			HostLoop.Frame();
			Assert.Same(panel, lm.internalLeaderboard.transform.parent);
			HighscoreHinter row = Rows(lm).Single();
			Assert.Equal("1) Player 01:01.50", Shown(row));
			// The player's own entry is drawn in a colour other than white.
			Assert.NotEqual(Color.white, row.NameText.color);
			Assert.Equal("1) Player 01:01.50", Shown(Get<HighscoreHinter>(lm.internalLeaderboard, "selfScore")));

			// The filter toggles switch the request type and reload the level's board.
			Toggle global = Get<Toggle>(lm.internalLeaderboard, "globalButton"), nearMe = Get<Toggle>(lm.internalLeaderboard, "nearMeButton");
			// Each toggle's handler sets the SteamManager's request type; the shared group then
			// turns nearMe off when Friends turns on.
			nearMe.isOn = true;
			Assert.Equal(Leaderboard.RequestType.GlobalAroundUser, steam.CurrentRequestType);
			Get<Toggle>(lm.internalLeaderboard, "FriendsButton").isOn = true;
			Assert.Equal(Leaderboard.RequestType.Friends, steam.CurrentRequestType);
			Assert.False(nearMe.isOn);
			// Setting the request type directly and calling FindCurrentRequestType brings the
			// toggles in line, so global becomes on.
			steam.CurrentRequestType = Leaderboard.RequestType.Global;
			lm.internalLeaderboard.FindCurrentRequestType();
			Assert.True(global.isOn);
			HostLoop.Frame();
			Assert.Equal("1) Player 01:01.50", Shown(Rows(lm).Single()));

			// Full-world mode after the world's last level: the world total to the world board, shown at once.
			HostLoop.Reset();
			FullWorldModeManager.Instance.FullWorldMode = true;
			// An additive time of 100 s on the world's last level shows as 01:40.00, that is, 1
			// minute 40 seconds, on the world board.
			FullWorldModeManager.Instance.CurrentAdditiveTime = 100f;
			GameInformation.Instance.SetLevel(2, 3);
			lm = ResultsBoard(out steam);
			HostLoop.Frame();
			Assert.True(lm.internalLeaderboard.UseWorldBoard);
			Assert.Equal("1) Player 01:40.00", Shown(Rows(lm).Single()));

			// Not signed in: nothing is submitted.
			HostLoop.Reset();
			// The board is built and run for a frame while signed out. Signing in and reloading
			// afterwards shows no rows, so the secret level's 5 s was never submitted.
			SocialAccess.SignedIn = false;
			GameInformation.Instance.SetSecretLevel(1, 1);
			GameInformation.Instance.CurrentLevelData.RecentTimeAchieved = 5f;
			lm = ResultsBoard(out steam);
			HostLoop.Frame();
			SocialAccess.SignedIn = true;
			lm.ShowCurrentLevelBoard();
			HostLoop.Frame();
			Assert.Empty(Rows(lm));
		}
		finally
		{
			SocialAccess.SignedIn = false;
			Screen.SetResolution(1920, 1080, true);
		}
	}

	static WarningPrompt Prompt ()
	{
		// The prompt's buttons need an EventSystem in the scene.
		Make<UnityEngine.EventSystems.EventSystem>();
		WarningPrompt p = Make<WarningPrompt>("prompt", null, false, "defaultPlanet", Resources.LoadAll<PlayerData>(string.Empty).First());
		// The prompt opens and closes through a DebugMenu on its own "box" container.
		Set(p, "menu", Make<DebugMenu>("container", new GameObject("box")));
		Set(p, "faceConstructor", Face(p.transform));
		foreach ( string f in new[] { "mainTextBox", "subTextBox", "confirmTextBox", "cancelTextBox" } )
			Set(p, f, Child<Text>(p));
		Set(p, "confirmButton", Child<Button>(p).gameObject);
		Set(p, "cancelButton", Child<Button>(p).gameObject);
		p.gameObject.SetActive(true);
		return p;
	}

	/// <summary>
	/// The key is held for one frame and then released for one frame, so each call counts as
	/// exactly one press.
	/// </summary>
	static void Press ( string key )
	{
		Input.SetKey(key, true);
		HostLoop.Frame();
		Input.SetKey(key, false);
		HostLoop.Frame();
	}

	[Fact]
	public void WarningPromptQueuesConfirmsInOrderAndCancelRunsNothing ()
	{
		InputStateManager input = InputStateManager.Instance;
		WarningPrompt prompt = Prompt();
		Make<QuitApplication>();
		DebugDeletePlayerPrefs deleteSave = Make<DebugDeletePlayerPrefs>();
		Button button = Make<Button>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		// With RActivates set, pressing "r" clicks the button, which the clicks counter records.
		Set(button.gameObject.AddComponent<KeyActivatedButton>(), "RActivates", true);
		// The "probe" key reveals whether DebugDeletePlayerPrefs has run.
		GameSaver.SaveInt("probe", 1);
		HostLoop.Frame();

		Press("r");
		Assert.Equal(1, clicks);
		// Quit asks first; while the prompt is up the keys are not answered.
		Press("q");
		Assert.True(prompt.PromptIsVisible);
		Assert.Equal("Are you sure?", Get<Text>(prompt, "mainTextBox").text);
		// While the prompt is visible, neither "r" nor "q" is answered, but deleteSave still
		// queues a second action behind the quit.
		Press("r");
		Press("q");
		deleteSave.ShowPrompt();
		Assert.Equal(1, clicks);
		Assert.Equal(2, Get<Queue<Action>>(prompt, "actionQueue").Count);
		// Cancel drops both queued actions: no quit is requested and "probe" survives. Two frames
		// let the prompt hide.
		prompt.Cancel();
		HostLoop.Run(2);
		Assert.False(prompt.PromptIsVisible);
		Assert.False(Application.quitRequested);
		Assert.True(GameSaver.HasKey("probe"));

		// Confirm runs every queued action in the order queued, then closes.
		List<string> order = new List<string>();
		// SetText sets the texts before the prompt is shown; the empty term leaves the sub text
		// blank.
		prompt.SetText("warning/clear_level_main", string.Empty);
		prompt.ShowPrompt(() => order.Add("first"));
		Assert.Equal("Clear the level?", Get<Text>(prompt, "mainTextBox").text);
		deleteSave.ShowPrompt();
		// This lambda checks "probe" only when it runs. Reading "deleted" shows that the delete
		// queued before it ran first.
		prompt.ShowPrompt(() => order.Add(GameSaver.HasKey("probe") ? "kept" : "deleted"));
		prompt.Confirm();
		Assert.Equal(new[] { "first", "deleted" }, order);
		Assert.True(Application.quitRequested);
		Assert.False(prompt.PromptIsVisible);

		// A follow-up prompt shown by a confirmed action stays up, its action waiting for it.
		prompt.ShowPrompt(() => prompt.ShowPrompt(() => order.Add("follow-up")));
		prompt.Confirm();
		Assert.True(prompt.PromptIsVisible);
		Assert.Equal(2, order.Count);
		prompt.Confirm();
		Assert.Equal("follow-up", order.Last());
		Assert.False(prompt.PromptIsVisible);
	}

	static CanvasGroup BlackBar ()
	{
		CanvasGroup cover = Make<CanvasGroup>("bar", null, false);
		// The fade takes 0.2 s and is set before the bar wakes, which the later 0.3 s waits depend
		// on.
		Set(cover.gameObject.AddComponent<BlackBarController>(), "fadeDuration", 0.2f);
		cover.gameObject.SetActive(true);
		return cover;
	}

	/// <summary>
	/// This is an empty string until a scene has been loaded as the active one.
	/// </summary>
	static string Scene { get { return UnityEngine.SceneManagement.SceneManager.ActiveSceneName; } }

	[Fact]
	public void SceneChangesWaitForTheBlackBar ()
	{
		Make<LoadBackgroundScene>("SceneToLoad", "_WORLD1");
		HostLoop.Frame();
		Assert.Contains("_WORLD1", UnityEngine.SceneManagement.SceneManager.LoadedScenes);

		// The intro shows its image for three seconds, then the bar closes and the next scene loads.
		BlackBar();
		Make<ForceBlackBarTransition>();
		Make<GoToScene>("scene", "WorldSelect");
		// VideoClip is a non-public nested type, so one instance is built through reflection,
		// given a still image, and placed in a one-element array.
		Type clipType = typeof(MoviePlayer).GetNestedType("VideoClip", BindingFlags.NonPublic);
		Array clips = Array.CreateInstance(clipType, 1);
		object clip = Activator.CreateInstance(clipType);
		Sprite image = new Sprite();
		Set(clip, "MobileImage", image);
		clips.SetValue(clip, 0);
		int loads = 0;
		// The handler is attached after _WORLD1 has loaded, so loads counts only the later scene
		// changes.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (name, mode) => loads++;
		Func<MoviePlayer> intro = () => Make<MoviePlayer>("videoClips", clips, "playingFrame", Make<RawImage>(), "backgroundPanel", Make<RawImage>(), "staticFrame", Make<Image>(), "staticBackground", Make<Image>());
		MoviePlayer movie = intro();
		HostLoop.Frame();
		Assert.Same(image, Get<Image>(movie, "staticFrame").sprite);
		Press("space");   // not skippable the first time
		// At 2.5 s the 3 s image is still showing; by 4 s, the image plus the 0.2 s bar fade have
		// passed and WorldSelect is active.
		HostLoop.RunSeconds(2.5f);
		Assert.Equal("", Scene);
		HostLoop.RunSeconds(1.5f);
		Assert.Equal("WorldSelect", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("HasViewedIntroMovies"));

		// Once watched, a key skips it.
		BlackBar();
		Make<ForceBlackBarTransition>();
		Make<GoToScene>("scene", "WorldSelect");
		intro();
		HostLoop.Frame();
		Press("space");
		HostLoop.RunSeconds(1f);
		// There are 2 loads: WorldSelect after the full intro, and again after the skipped one.
		Assert.Equal(2, loads);

		// Leaving after a prompt: cancelled it stays, confirmed the bar closes and it goes, even paused.
		WarningPrompt prompt = Prompt();
		CanvasGroup cover = BlackBar();
		GoToSceneAfterPrompt leave = Make<GoToSceneAfterPrompt>("scene", "LevelSelect");
		leave.gameObject.AddComponent<ForceBlackBarTransition>();
		// Pausing leaves the bar open: its alpha is still 0 a second later.
		Make<TimeScaleController>().PauseGame();
		HostLoop.RunSeconds(1f);
		Assert.Equal(0f, cover.alpha);
		leave.ShowPrompt();
		prompt.Cancel();
		HostLoop.RunSeconds(1f);
		Assert.Equal("WorldSelect", Scene);
		leave.ShowPrompt();
		prompt.Confirm();
		// With the game paused, the bar reaches alpha 1 within 0.3 s and the scene changes by 0.6
		// s. timeScale is back to 1 afterwards.
		HostLoop.RunSeconds(0.3f);
		Assert.Equal(1f, cover.alpha);
		HostLoop.RunSeconds(0.3f);
		Assert.Equal("LevelSelect", Scene);
		Assert.Equal(1f, Time.timeScale);

		// Full-world mode picks its own scene.
		FullWorldModeManager.Instance.FullWorldMode = true;
		Make<GoToSceneBasedOnFullWorldMode>("scene", "PostGame", "fullWorldScene", "FullWorldPostGame").LoadSceneImmediately();
		Assert.Equal("FullWorldPostGame", Scene);

		// Replaying the current level loads it from its XML in the dynamic level scene.
		GameInformation.Instance.SetLevel(1, 2);
		cover = BlackBar();
		// HideBar closes the bar on its own; after 0.3 s, more than its 0.2 s fade, it is fully
		// opaque.
		Make<ForceBlackBarTransition>().HideBar();
		HostLoop.RunSeconds(0.3f);
		Assert.Equal(1f, cover.alpha);
		Make<GoToCurrentLevel>().LoadScene();
		HostLoop.RunSeconds(0.5f);
		Assert.Equal("WORLD_Dynamic", Scene);
		// The dynamic level scene loads the current level, level 2 of world 1.
		Assert.Equal(2, GameInformation.Instance.CurrentLevelData.Level);
	}

	[Fact]
	public void SettingsScreensApplyResolutionLanguageFramerateAndToggles ()
	{
		Screen.SetResolution(1920, 1080, true);
		Toggle fullscreen = Make<Toggle>();
		Dropdown resolution = Make<Dropdown>();
		ResolutionDropdown screen = Make<ResolutionDropdown>("fullscreenToggle", fullscreen, "resolutionDropdown", resolution);
		resolution.onValueChanged.AddListener(screen.NewValue);
		fullscreen.onValueChanged.AddListener(screen.SetFullscreen);
		HostLoop.Frame();
		// Four resolutions are listed, and the current 1920x1080 at 60 is selected.
		Assert.Equal(4, resolution.options.Count);
		Assert.Equal("1920x1080 (60)", resolution.options[resolution.value].text);
		Assert.True(fullscreen.isOn);
		// Index 0 is expected to be 1280x720. Turning fullscreen off goes through SetFullscreen.
		resolution.value = 0;
		fullscreen.isOn = false;
		Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
		Assert.False(Screen.fullScreen);
		Screen.SetResolution(1920, 1080, true);

		// Languages: a button, a dropdown of languages, and a dropdown whose options follow the language.
		Dropdown languages = Make<Dropdown>("languages", null, false);
		languages.gameObject.AddComponent<SetLanguageDropdown>();
		languages.gameObject.SetActive(true);
		LocalizeDropdown answers = Make<LocalizeDropdown>("_Terms", new List<string> { "warning/confirm", "warning/cancel" });
		answers.gameObject.AddComponent<Dropdown>();
		HostLoop.Frame();
		Assert.Equal("English,German", string.Join(",", languages.options.Select(o => o.text)));
		Assert.Equal("Yes,No", string.Join(",", answers.GetComponent<Dropdown>().options.Select(o => o.text)));
		// An unknown language name leaves the current language as English.
		Make<SetLanguage>("_Language", "Klingon").ApplyLanguage();
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		// Index 1 selects German, and the localized dropdown re-translates its terms.
		languages.value = 1;
		Assert.Equal("Ja,Nein", string.Join(",", answers.GetComponent<Dropdown>().options.Select(o => o.text)));
		Make<SetLanguage>("_Language", "English").ApplyLanguage();
		Assert.Equal("Yes", answers.GetComponent<Dropdown>().options[0].text);

		Make<SetFramerate>("frameRate", 30);
		Assert.Equal(30, Application.targetFrameRate);
		// The grain object is inactive while FilmGrainCanvas is added. SetState then sets the
		// group's alpha to 0.5 when on and 0 when off.
		FilmGrainCanvas grain = Make<CanvasGroup>("grain", null, false).gameObject.AddComponent<FilmGrainCanvas>();
		grain.gameObject.SetActive(true);
		grain.SetState(true);
		Assert.Equal(0.5f, grain.GetComponent<CanvasGroup>().alpha);
		grain.SetState(false);
		Assert.Equal(0f, grain.GetComponent<CanvasGroup>().alpha);

		// A toggle setting tells its listeners; SetValue (the toggle's own callback) leaves the toggle.
		Toggle toggle = Make<Toggle>();
		ToggleBasedSetting setting = Make<ToggleBasedSetting>("toggle", toggle);
		List<bool> told = new List<bool>();
		setting.OnActiveChanged += told.Add;
		// Setting IsOn notifies the listeners with true and turns the toggle on; SetValue(false)
		// only notifies, so the toggle stays on.
		setting.IsOn = true;
		setting.SetValue(false);
		Assert.Equal(new[] { true, false }, told);
		Assert.True(toggle.isOn);
	}

	[Fact]
	public void MusicCrossFadesAtTheMusicVolumeAndSoundsUsePooledSources ()
	{
		// Music plays at GlobalVolumeMusic, so a source at full fade has volume 0.5.
		GameInformation.Instance.GlobalVolumeMusic = 0.5f;
		AudioClip worldSong = GameInformation.Instance.CurrentWorldData.WorldMusic;
		// A SetSong with no song falls back to the current world's music.
		Make<SetSong>();
		HostLoop.RunSeconds(1f);
		AudioSource[] sources = MusicPlayer.Instance.GetComponentsInChildren<AudioSource>();
		Assert.Same(worldSong, sources[0].clip);
		Assert.True(sources[0].isPlaying);
		Assert.Equal(0.5f, sources[0].volume);

		// A scene's own song fades in on the other source while the first fades out.
		AudioClip menuSong = new AudioClip();
		Make<SetSong>("song", menuSong);
		HostLoop.RunSeconds(0.25f);
		// A quarter second into the cross-fade both sources are partway, between 0.05 and 0.45. By
		// 0.75 s the fade has finished at 0 and 0.5.
		Assert.InRange(sources[0].volume, 0.05f, 0.45f);
		Assert.InRange(sources[1].volume, 0.05f, 0.45f);
		HostLoop.RunSeconds(0.5f);
		Assert.Same(menuSong, sources[1].clip);
		Assert.Equal(new[] { 0f, 0.5f }, new[] { sources[0].volume, sources[1].volume });

		// Sounds: a new source while the others play, a stopped one is used again.
		VariableSound talking = Sound();
		AudioSource first = SoundSpawner.Instance.PlaySound(talking);
		// The second sound gets a new source because the first is still playing. The 0.5 scale
		// keeps its volume between 0.4 and 0.5.
		AudioSource second = SoundSpawner.Instance.PlaySound(talking, 0.5f);
		Assert.NotSame(first, second);
		Assert.True(first.isPlaying);
		Assert.StartsWith("talk_", first.clip.name);
		// The pitch is varied, expected between 0.7 and 1.3.
		Assert.InRange(first.pitch, 0.7f, 1.3f);
		Assert.InRange(second.volume, 0.4f, 0.5f);
		HostLoop.RunSeconds(2f);
		// After 2 s the first source has stopped and is handed out again.
		Assert.Same(first, SoundSpawner.Instance.PlaySound(talking));
	}

	// A planet that talks: its controller spawns the bubble prefab and follows it.
	static SpeechBubbleController Speaker ( string name )
	{
		// The bubble template stays inactive; the controller spawns its own copy from it.
		SpeechBubble prefab = Make<SpeechBubble>("bubble", null, false);
		Set(prefab, "animator", Child<Animator>(prefab));
		Set(prefab, "textField", Child<Text>(prefab));
		foreach ( string f in new[] { "pivot", "point", "pivotUpperTarget", "pivotLowerTarget" } )
			Set(prefab, f, Child<Transform>(prefab));
		Set(prefab, "speechBubbleRect", Child<RectTransform>(prefab));
		return Make<SpeechBubbleController>(name, null, true, "speechBubbleToSpawn", prefab);
	}

	static string Says ( SpeechBubbleController speaker )
	{
		return Get<Text>(speaker.AttachedSpeechBubble, "textField").text;
	}

	[Fact]
	public void SpeechBubbleSaysTriggeredLinesInTurnAndAFailLineAfterDeaths ()
	{
		GameInformation.Instance.SetLevel(1, 1);
		Make<Camera>();
		Game game = Make<Game>();
		SpeechBubbleController player = Speaker("player");
		// Tag, collider and a main PlayerResetter make this object the player that the trigger
		// reacts to.
		player.tag = "Player";
		Collider2D body = player.gameObject.AddComponent<CircleCollider2D>();
		player.gameObject.AddComponent<PlayerResetter>().MainPlayer = true;
		// The trigger needs 0.5 s of stay before speaking its two lines, each lasting 1 s.
		SpeechTrigger trigger = Make<SpeechTrigger>("timeNeededToActivate", 0.5f, "content", new List<BubbleText> { new BubbleText("speech/planet_ingame_1", 1f), new BubbleText("speech/planet_fail_1", 1f) });
		HostLoop.Frame();
		Assert.Same(GameInformation.Instance.CurrentPlayer.sound_Talking, player.AttachedSpeechBubble.TalkingSound);

		game.startGame();
		trigger.gameObject.SendMessage("OnTriggerEnter2D", body);
		// Forty frames of stay, each followed by a frame step, are expected to pass the 0.5 s
		// threshold.
		for ( int i = 0; i < 40; i++ )
		{
			trigger.gameObject.SendMessage("OnTriggerStay2D", body);
			HostLoop.Frame();
		}
		Assert.Equal("Here we go!", Says(player));
		HostLoop.RunSeconds(1f);
		Assert.Equal("Here we go!", Says(player));
		// The first line is still shown 1 s later; by 1.8 s the second line has replaced it.
		HostLoop.RunSeconds(0.8f);
		Assert.Equal("Oops.", Says(player));
		HostLoop.RunSeconds(2f);

		// The first start counts no death; after the second death a fail line comes.
		Make<SpeechDuringGame>("deathsNeededMinimum", 2, "deathsNeededMaximum", 3);
		HostLoop.Frame();
		game.startGame(); // before the player's bubble is found: not counted
		HostLoop.RunSeconds(0.6f);
		Text said = Get<Text>(player.AttachedSpeechBubble, "textField");
		// The text is cleared so that a newly spoken line can be detected.
		said.text = "";
		// The first of these starts counts no death and the next counts one, so nothing is said
		// yet. The start after that is the second death and brings the fail line.
		game.startGame();
		game.startGame();
		HostLoop.RunSeconds(0.2f);
		Assert.Equal("", said.text);
		game.startGame();
		HostLoop.RunSeconds(0.2f);
		Assert.Equal("Oops.", said.text);
	}

	[Fact]
	public void ResultsSpeechComesEverySecondToFourthTimeAndTheCutsceneMovesOn ()
	{
		Make<Camera>();
		BlackBar();
		Make<ForceBlackBarTransition>();
		Make<GoToScene>("scene", "WorldSelect");
		SpeechBubbleController planet = Speaker("planet"), friend = Speaker("friend");
		HostLoop.Frame();
		int screens = 0;
		// A new results screen is made until the planet says "Made it!". The fifth screen stops
		// the loop in any case, and the line is expected on the second to fourth screen.
		do
		{
			screens++;
			Make<SpeechAfterGame>("speechBubble", planet.AttachedSpeechBubble);
			HostLoop.RunSeconds(0.5f);
		}
		while ( Says(planet) != "Made it!" && screens < 5 );
		Assert.InRange(screens, 2, 4);
		HostLoop.RunSeconds(2f);

		// Each speaker says its line in turn; a second after the last the next scene loads.
		Type type = typeof(CutsceneSpeechManager).GetNestedType("Dialouge", BindingFlags.NonPublic);
		Array lines = Array.CreateInstance(type, 2);
		SpeechBubbleController[] speakers = { friend, planet };
		string[] words = { "speech/planet_ingame_1", "speech/planet_fail_1" };
		for ( int i = 0; i < 2; i++ )
		{
			object line = Activator.CreateInstance(type);
			Set(line, "Speaker", speakers[i]);
			Set(line, "speech", new BubbleText(words[i], 1f));
			lines.SetValue(line, i);
		}
		Make<CutsceneSpeechManager>("dialouges", lines);
		HostLoop.RunSeconds(0.5f);
		Assert.Equal("Here we go!", Says(friend));
		// The planet still shows its earlier results line until its own turn comes.
		Assert.Equal("Made it!", Says(planet));
		HostLoop.RunSeconds(1f);
		Assert.Equal("Oops.", Says(planet));
		HostLoop.RunSeconds(1.5f);
		// The scene has not changed yet at this point; one more second brings WorldSelect, after
		// the last line has ended and the bar has closed.
		Assert.Equal("", Scene);
		HostLoop.RunSeconds(1f);
		Assert.Equal("WorldSelect", Scene);
	}

	[Fact]
	public void RateUsShowsAfterTheFirstFinishedLevelThenEveryThreeDaysUntilNeverAgain ()
	{
		List<LevelData> levels = GameInformation.Instance.WorldDataFromIndex(1).levelDatas;
		GameObject window = new GameObject("window");
		window.SetActive(false);
		StarsManager stars = window.AddComponent<StarsManager>();
		// Four star images are created for the rating window.
		stars.stars = Enumerable.Range(0, 4).Select(i => Child<Image>(stars).gameObject).ToArray();
		Make<RateUsManager>("rateUsWindow", window);
		RateUsPrompt prompt = null;
		Func<bool> shown = () =>
		{
			// The prompt waits for levels[0] to be finished; levels[1] is its last level.
			prompt = Make<RateUsPrompt>("levelThatNeedsToBeFinished", levels[0], "lastLevel", levels[1]);
			HostLoop.RunSeconds(1f);
			// The window's state is read after a second and then closed again, so each call starts
			// with the window hidden.
			bool open = window.activeSelf;
			window.SetActive(false);
			return open;
		};
		Assert.False(shown());
		levels[0].HighestStarsAchieved = levels[1].HighestStarsAchieved = 1;
		Assert.True(shown());
		// Clicking star 2 lights indices 0 to 2 and leaves the fourth star dim.
		stars.OnClicked(2);
		Assert.Equal(new[] { 1f, 1f, 1f, 0f }, stars.stars.Select(s => s.GetComponent<Image>().color.a));

		// Not again the same day; three days later again, unless the player said never again.
		Assert.False(shown());
		int today = DateTime.Now.DayOfYear;
		// LastPromptDate holds a day of the year. It is moved three days earlier, or three days
		// later in a year's first three days so it is never below 1.
		PlayerPrefs.SetInt("LastPromptDate", today > 3 ? today - 3 : today + 3);
		Assert.True(shown());
		PlayerPrefs.SetInt("LastPromptDate", today > 3 ? today - 3 : today + 3);
		// NeverAgain keeps the window closed even three days later.
		prompt.NeverAgain();
		Assert.False(shown());
	}

	[Fact]
	public void SecondJoystickGivesEachPlayerTheirOwnActionColourAndGlyphs ()
	{
		// Player two reads joystick id 1, which is connected later as "pad".
		InputStateManager.Instance.player2Id = 1;
		Set(TwoPlayerManager.Instance, "twoPlayerEnabled", true);
		// With "reverse", the object survives only without multiplayer; the plain one survives
		// only with it. After a frame, before any pad is connected, the plain one is gone.
		GameObject onePlayerOnly = Make<DestroyIfNotMultiplayer>("reverse", true).gameObject;
		GameObject twoPlayersOnly = Make<DestroyIfNotMultiplayer>().gameObject;
		// The glyph row shows the keyboard's glyphs, then the pad's (the two players' buttons) once it connects.
		Transform row = new GameObject("row").transform;
		Sprite key = new Sprite(), pad = new Sprite();
		// Each controller maps all three action glyphs to a single sprite, so the sprite shows
		// which controller's mapping is in use.
		Func<string, Sprite, ControllerMapping> mapping = (name, sprite) => new ControllerMapping { controllerName = name, glyphMappings = new[] { GlyphType.button_p2action, GlyphType.button_action, GlyphType.button_p1action }.Select(g => new GlyphMapping { glyphType = g, sprite = sprite }).ToList() };
		Make<DisplayGlyphs>("glyphs", new List<GlyphType> { GlyphType.button_action }, "twoPlayerglyphs", new List<GlyphType> { GlyphType.button_p1action, GlyphType.button_p2action }, "imagePrefab", Make<Image>("image", null, false), "textPrefab", Make<Text>("text", null, false), "container", row, "controllerMappings", new List<ControllerMapping> { mapping("Keyboard", key), mapping("pad", pad) });
		Func<string> labels = () => string.Join(",", row.GetComponentsInChildren<Text>().Select(t => t.text));
		HostLoop.Frame();
		Assert.True(onePlayerOnly != null && twoPlayersOnly == null);
		Assert.Equal("Action", labels());
		Assert.All(row.GetComponentsInChildren<Image>(), i => Assert.Same(key, i.sprite));
		// Connecting joystick 1 makes two players available; the finally block disconnects it.
		Rewired.ReInput.ConnectJoystick(1, "pad");
		try
		{
			Assert.True(TwoPlayerManager.Instance.TwoPlayerAvailable);
			// Rebuilt after connecting, the "reverse" object is now the one destroyed.
			onePlayerOnly = Make<DestroyIfNotMultiplayer>("reverse", true).gameObject;
			twoPlayersOnly = Make<DestroyIfNotMultiplayer>().gameObject;
			// Either player's action starts the countdown.
			ReadyGUI ready = Make<ReadyGUI>("text", Make<TextMesh>());
			// Player two's button starts the countdown at "3". The row switches to the two-player
			// glyphs and the pad sprite, and only player two's trigger reads as active.
			Input.SetKey("joystick 1 button 0", true);
			HostLoop.Frame();
			Assert.True(onePlayerOnly == null && twoPlayersOnly != null);
			Assert.Equal("3", ready.text.text);
			Assert.Equal("Player 1,Player 2", labels());
			Assert.All(row.GetComponentsInChildren<Image>(), i => Assert.Same(pad, i.sprite));
			Assert.True(GameInput.triggerActivated(2, false));
			Assert.False(GameInput.triggerActivated(1, false));
			Input.SetKey("joystick 1 button 0", false);
			// Space is player one's key, and indexes 1 and 0 both report it while index 2 does
			// not.
			Input.SetKey("space", true);
			HostLoop.Frame();
			Assert.True(GameInput.triggerActivated(1, false) && GameInput.triggerActivated(0, false));
			Assert.False(GameInput.triggerActivated(2, false));

			// A bar of player two's element takes player two's colour.
			GameInformation.Instance.SetLevel(1, 1);
			Make<Level>();
			// The bar is created inactive under a DummyElement of player 2, and it gets its
			// LineRenderer before the colour is set.
			Bar bar = Make<Bar>("bar", Make<DummyElement>("element", null, false, "playerNumber", 2).transform, false);
			bar.gameObject.AddComponent<LineRenderer>();
			bar.SetInteractableColor(true);
			Assert.Equal(GameInformation.Instance.CurrentWorldData.player2InteractableColor, bar.GetComponent<LineRenderer>().material.color);
		}
		finally
		{
			Rewired.ReInput.DisconnectJoystick(1);
		}
	}
}
