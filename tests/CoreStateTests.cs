using System;
using System.IO;
using System.Linq;
using Rewired;
using Syrolin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue 5: worlds, levels, stars and unlocking on the shipped data (worlds 1 and 2 of three
/// levels, 1-3 needs 3 stars, world 2 needs 6, a bonus world; secret world 1), and the encrypted save.
/// </summary>
public class CoreStateTests : GameTest
{
	static GameInformation Info { get { return GameInformation.Instance; } }

	[Fact]
	public void StartUpLoadsWorldsInOrderWithTheirSavedProgress ()
	{
		// An earlier run's save: 1-1 in 9 s (3 stars), 1-2 opened and done in 18 s (2 stars).
		GameSaverStorage storage = GameSaverStorage.Instance;
		storage.SetBestTime(1, 1, false, 9f);
		storage.SetHighestStars(1, 1, false, 3);
		storage.UnlockLevel(1, 2, false);
		storage.SetBestTime(1, 2, false, 18f);
		storage.SetHighestStars(1, 2, false, 2);
		storage.SetHighestStars(1, 1, true, 1);
		HostLoop.Frame();
		HostLoop.Reset();

		Transform root = Root();
		Text stars = Label("Stars", root);
		Text secretStars = Label("Secret Stars", root);
		GameObject secretIcon = Obj("Secret Star", root);
		secretIcon.SetActive(false);
		Add<StarDisplayConstructor>(Obj("Star Display", root), "starCountText", stars, "secretStarCountText", secretStars, "secretStarObjects", new[] { secretIcon });
		root.gameObject.SetActive(true);

		// The display asked for the data in its Awake and got it at once.
		Assert.Equal(" x 5", stars.text);
		Assert.Equal(" x 1", secretStars.text);
		Assert.True(secretIcon.activeSelf);

		Assert.Equal(new[] { 1, 2 }, Info.WorldDatas.Select(w => w.World));
		Assert.Equal(3, Info.WorldDatas[0].levelDatas.Count);
		LevelData first = Info.WorldDatas[0].levelDatas[0];
		Assert.Equal(9f, first.FastestTimeAchieved);
		Assert.Equal(3, first.HighestStarsAchieved);
		Assert.True(Info.IsLevelUnlocked(1, 2));
		// 1-3 opens by the 5 stars owned; world 2 needs 6.
		Assert.True(Info.IsLevelUnlocked(1, 3));
		Assert.False(Info.IsWorldUnlocked(2));
		Assert.True(Info.IsLevelUnlocked(2, 1));
		Assert.False(Info.IsLevelUnlocked(2, 2));
		Assert.Equal(1, Info.CurrentWorldData.World);
		Assert.Same(first, Info.CurrentLevelData);
	}

	[Fact]
	public void WorldSelectListsWorldsByLockAndChoosingOneOpensItsLevelSelect ()
	{
		Info.SetSecretLevel(1, 1); // back from the secret level: world 1's page
		Transform canvas = Canvas();
		Text selected = Label("Selected World", canvas);
		Text required = Label("Stars Required", canvas);
		GameObject fullWorld = Obj("Full World Mode Button", canvas);
		GameObject scroll = Obj("World Scroll", canvas);
		ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
		WorldSelectSlider slider = Add<WorldSelectSlider>(scroll, "fullWorldModeButton", fullWorld, "selectedWorldText", selected, "starsRequiredText", required,
			"curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), "lerpTime", 0.2f);

		GameObject button = Prefab("World Button");
		button.AddComponent<Button>();
		Face(Obj("Planet", button.transform).transform);
		Add<WorldButton>(button, "bonusWorldIcon", Obj("Bonus Icon", button.transform));
		GameObject locked = Prefab("Locked World");
		locked.AddComponent<Button>();
		GameObject lockedBonus = Obj("Bonus Icon", locked.transform);
		lockedBonus.SetActive(false);
		Add<BonusWorld>(locked, "bonusWorldIcon", lockedBonus);
		Transform worlds = Obj("Worlds", scroll.transform).transform;
		Add<WorldSelectConstructor>(worlds.gameObject, "worldButtonPrefab", button, "lockedWorldPrefab", locked);
		canvas.gameObject.SetActive(true);
		HostLoop.Run(30);

		Assert.Equal(2, worlds.childCount);
		Assert.NotNull(worlds.GetChild(0).GetComponent<WorldButton>());
		Assert.False(Get<GameObject>(worlds.GetChild(0).GetComponent<WorldButton>(), "bonusWorldIcon").activeSelf);
		Assert.True(Get<GameObject>(worlds.GetChild(1).GetComponent<BonusWorld>(), "bonusWorldIcon").activeSelf);
		Assert.Equal(Loca.Get("world/1"), selected.text);
		Assert.Equal(string.Format(Loca.Get("stars_achieved"), 0, 9), required.text);

		// Sliding to the locked world shows what it needs.
		scrollRect.horizontalNormalizedPosition = 1f;
		slider.StopDrag();
		Assert.Equal(Loca.Get("world/2"), selected.text);
		Assert.Equal(string.Format(Loca.Get("stars_required"), 6), required.text);

		worlds.GetChild(0).GetComponent<WorldButton>().SetLevel();
		HostLoop.RunSeconds(1f);
		Assert.Equal("LevelSelect", SceneManager.ActiveSceneName);
		Assert.Equal(1, Info.CurrentWorldData.World);
		Assert.False(Info.CurrentWorldData.SecretWorld);
	}

	[Fact]
	public void AGateLevelKeepsAWorldLockedUntilItHasAStar ()
	{
		Info.WorldDatas[1].LevelNeededToUnlock = Info.WorldDatas[0].levelDatas[2];
		Finish(1, 1, 9f);
		Finish(1, 2, 9f);
		Assert.Equal(6, Info.StarsOwned);
		Assert.False(Info.IsWorldUnlocked(2));
		Finish(1, 3, 30f);
		Assert.True(Info.IsWorldUnlocked(2));
	}

	[Fact]
	public void LevelSelectShowsStarsOrLocksAndAButtonLoadsItsLevel ()
	{
		Finish(1, 1, 21f);
		Transform levels = LevelSelect();
		Assert.Null(UnityEngine.Object.FindObjectOfType<DestroyIfLevelIsntComplete>()); // 1-3 not done: no secret entry

		Assert.Equal(3, levels.childCount);
		Image[] stars = levels.GetChild(0).GetComponentsInChildren<Image>(true).Where(i => i.name.StartsWith("Star")).ToArray();
		Assert.Equal(new[] { true, false, false }, stars.Select(i => i.enabled));
		// 1-2 waits for the results screen to open it; 1-3 shows the stars it needs.
		Text needed2 = levels.GetChild(1).GetComponentInChildren<Text>(true);
		Text needed3 = levels.GetChild(2).GetComponentInChildren<Text>(true);
		Assert.False(needed2.gameObject.activeSelf);
		Assert.Equal("3", needed3.text);
		Assert.True(needed3.gameObject.activeSelf);

		levels.GetChild(0).GetComponent<LevelButton>().SetLevel();
		HostLoop.RunSeconds(1f);
		Assert.Equal("WORLD_Dynamic", SceneManager.ActiveSceneName);
		Assert.Equal("WORLD1 - 1", Info.CurrentLevelData.name);
	}

	[Fact]
	public void SecretLevelIsPlayedAsSecretAndCountsApart ()
	{
		Finish(1, 3, 30f);
		GameLoader.LoadWorldSelect(1, true);
		WarningPrompt prompt = Prompt(out Text main, out _);
		LevelSelect();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<DestroyIfLevelIsntComplete>());
		Assert.Equal(Loca.Get("warning/secret_world"), main.text);
		prompt.Confirm();
		Transform levels = LevelSelect();
		Assert.False(prompt.PromptIsVisible); // once only
		Assert.Equal(1, levels.childCount);

		levels.GetChild(0).GetComponent<LevelButton>().SetLevel();
		HostLoop.RunSeconds(1f);
		Assert.True(Info.CurrentLevelData.SecretLevel);
		Assert.Null(Info.NextLevel);
		Assert.Null(Info.NextWorld);

		Info.CurrentLevelData.RecentTimeAchieved = 5f;
		Assert.Equal(3, Info.SecretStarsOwned);
		Assert.Equal(1, Info.StarsOwned); // 1-3's star only
		Assert.Equal(3, GameSaverStorage.Instance.GetHighestStars(1, 1, true));
		Assert.Equal(0, GameSaverStorage.Instance.GetHighestStars(1, 1, false));
	}

	[Fact]
	public void FinishingLevelsRecordsBestResultsAndUnlocksOnceEach ()
	{
		WarningPrompt prompt = Prompt(out Text main, out Text sub);

		Info.SetLevel(1, 1);
		LevelData level = Info.CurrentLevelData;
		level.RecentTimeAchieved = 21f;
		Assert.Equal(1, level.RecentStarsAchieved);
		Assert.False(Info.NewHighscoreAchieved);

		// A faster run: new best, 3 stars, and 3 stars owned open 1-3 (told once).
		level.RecentTimeAchieved = 9f;
		Assert.True(Info.NewHighscoreAchieved);
		Assert.Equal(3, level.HighestStarsAchieved);
		Assert.Equal(3, Info.StarsOwned);
		Assert.True(Info.IsLevelUnlocked(1, 3));
		Assert.Equal(Loca.Get("warning/level_unlocked"), main.text);
		Assert.Equal("1 - 3", sub.text);
		prompt.Confirm();

		// A slower run keeps the best.
		level.RecentTimeAchieved = 15f;
		Assert.Equal(2, level.RecentStarsAchieved);
		Assert.Equal(9f, level.FastestTimeAchieved);
		Assert.Equal(3, level.HighestStarsAchieved);

		Assert.False(Info.IsLevelUnlocked(1, 2));
		PostGame();
		HostLoop.Run(2);
		Assert.True(Info.IsLevelUnlocked(1, 2));
		Assert.True(GameSaverStorage.Instance.IsLevelUnlocked(1, 2, false));
		Assert.False(Info.NewHighscoreAchieved);

		// 6 stars open world 2, told once.
		Finish(1, 2, 9f);
		Assert.True(Info.IsWorldUnlocked(2));
		Assert.Equal(Loca.Get("warning/world_unlocked"), main.text);
		Assert.Equal(Loca.Get("world/2"), sub.text);
		Assert.True(prompt.PromptIsVisible);
		prompt.Confirm();
		Info.SetLevel(1, 3);
		Assert.Null(Info.NextLevel);
		Assert.Equal(2, Info.NextWorld.World);

		Info.WorldDatas[1].checkIfUnlocked();
		Finish(1, 3, 5f);
		Assert.False(prompt.PromptIsVisible);
	}

	[Fact]
	public void SavesSurviveARestartEncryptedAndDeleteAllClearsThem ()
	{
		Finish(1, 1, 12.5f);
		string file = Path.Combine(SaveFolder, "playerprefs.txt");
		// Written by the batch saver at the end of the frame.
		Assert.False(File.Exists(file));
		HostLoop.Frame();
		string text = File.ReadAllText(file);
		// Base64 has no '-' or '.', so these could only be plain text.
		Assert.DoesNotContain("World1-1", text);
		Assert.DoesNotContain("12.5", text);

		HostLoop.Reset();
		LevelData level = Info.WorldDatas[0].levelDatas[0];
		Assert.Equal(12.5f, level.FastestTimeAchieved);
		Assert.Equal(2, level.HighestStarsAchieved);
		Assert.Equal(2, Info.StarsOwned);

		new GameObject("Debug").AddComponent<DebugDeletePlayerPrefs>().DeleteAll();
		Assert.Equal(0, level.HighestStarsAchieved);
		HostLoop.Reset();
		Assert.Equal(0f, Info.WorldDatas[0].levelDatas[0].FastestTimeAchieved);
		Assert.Equal(0, Info.StarsOwned);
	}

	[Fact]
	public void SettingsAreKeptInTheSave ()
	{
		Slider music = new GameObject("Music").AddComponent<Slider>();
		Slider effects = new GameObject("Effects").AddComponent<Slider>();
		SetGlobalVolume volume = Scene<SetGlobalVolume>("musicSlider", music, "effectsSlider", effects);
		Assert.Equal(0.8f, music.value);
		Assert.Equal(1.0f, effects.value);
		volume.SetMusicVolume(0.25f);
		volume.SetEffectsVolume(0.5f);
		Assert.Equal(0.25f, Info.GlobalVolumeMusic);
		volume.FinishedSelecting();

		new GameObject("Debug").AddComponent<DebugHardcoreMode>().Activate();

		InputField field = new GameObject("Name").AddComponent<InputField>();
		PlayerNameInput nameInput = field.gameObject.AddComponent<PlayerNameInput>();
		HostLoop.Frame();
		Assert.Equal(Environment.MachineName, field.text);
		nameInput.SetName("Ada");
		HostLoop.Frame();

		HostLoop.Reset();
		Assert.Equal(0.25f, Info.GlobalVolumeMusic);
		Assert.Equal(0.5f, Info.GlobalVolumeEffects);
		Assert.True(TimeBombModeManager.Instance.TimeBombMode);
		field = new GameObject("Name").AddComponent<InputField>();
		field.gameObject.AddComponent<PlayerNameInput>();
		HostLoop.Frame();
		Assert.Equal("Ada", field.text);
	}

	[Fact]
	public void DebugToolsUnlockEverythingGiveStarsAndReload ()
	{
		GameObject debug = new GameObject("Debug");
		debug.AddComponent<DebugUnlockAllLevels>().UnlockAllLevels();
		Assert.True(Info.IsLevelUnlocked(1, 2));
		debug.AddComponent<DebugMillionStars>().GiveMillionStars();
		GameInformation before = Info;
		// The totals wait for the reload.
		Assert.Equal(0, before.StarsOwned);

		debug.AddComponent<DebugReloadGame>().ReloadGame();
		HostLoop.Frame();
		Assert.Equal("WorldSelect", SceneManager.ActiveSceneName);
		Assert.NotSame(before, Info);
		Assert.Equal(18, Info.StarsOwned);
		Assert.True(Info.IsWorldUnlocked(2));
		Assert.True(Info.IsLevelUnlocked(2, 3));
	}

	[Fact]
	public void TwoPlayerProgressIsKeptApart ()
	{
		Add<TwoPlayerManager>(new GameObject("Two Player"), "twoPlayerEnabled", true);
		Finish(1, 1, 9f);
		HostLoop.Frame();

		HostLoop.Reset();
		Assert.Equal(0, Info.StarsOwned);
		Assert.Equal(string.Empty, TwoPlayerManager.Instance.Modifier);
		Assert.False(TwoPlayerManager.Instance.TwoPlayerAvailable);
		ReInput.ConnectJoystick(InputStateManager.Instance.player2Id, "Pad");
		Assert.True(TwoPlayerManager.Instance.TwoPlayerAvailable);
		ReInput.DisconnectJoystick(InputStateManager.Instance.player2Id);
	}

	[Fact]
	public void HarmlessMistakesChangeNothing ()
	{
		// No save file: the defaults.
		Assert.False(File.Exists(Path.Combine(SaveFolder, "playerprefs.txt")));
		Assert.Equal(0.8f, Info.GlobalVolumeMusic);
		Assert.Equal(1.0f, Info.GlobalVolumeEffects);
		Assert.Equal(0, Info.StarsOwned);

		// A level past the world's end keeps the level being played.
		Info.SetLevel(1, 3);
		Info.SetLevel(1, 4);
		Info.SetWorld(7);
		Assert.Equal("WORLD1 - 3", Info.CurrentLevelData.name);
		Assert.Equal(1, Info.CurrentWorldData.World);
		// Its last level with world 2 still locked: nothing comes next.
		Assert.Null(Info.NextLevel);
		Assert.Null(Info.NextWorld);

		// A value edited in the file reads as unset.
		Finish(1, 1, 9f);
		HostLoop.Frame();
		string file = Path.Combine(SaveFolder, "playerprefs.txt");
		File.WriteAllLines(file, File.ReadAllLines(file).Select(l => l.Substring(0, l.LastIndexOf('\t') + 1) + "AAAA"));
		HostLoop.Reset();
		Assert.Equal(0, Info.StarsOwned);
	}

	// ---- a finished run, screens and a scene's objects

	static void Finish ( int world, int level, float time )
	{
		Info.SetLevel(world, level);
		Info.CurrentLevelData.RecentTimeAchieved = time;
	}

	static Transform LevelSelect ()
	{
		Transform canvas = Canvas();
		GameObject button = Prefab("Level Button");
		button.AddComponent<Button>();
		Label("Number", button.transform);
		Transform stars = Obj("Stars", button.transform).transform;
		Add<ButtonStarsConstructor>(stars.gameObject, "stars", Images("Star", stars), "secretStars", Images("Secret", stars));
		button.AddComponent<LevelButton>();
		GameObject locked = Prefab("Locked Level");
		locked.AddComponent<Button>();
		Text needed = Label("Stars Needed", locked.transform);
		needed.gameObject.SetActive(false);
		Add<LockedByStars>(locked, "starsText", needed);
		Add<LevelButton>(locked, "generateChildText", false);
		Transform levels = Obj("Levels", canvas).transform;
		Add<LevelSelectConstructor>(levels.gameObject, "worldTitle", Label("Title", canvas), "planetFace", Face(canvas), "levelButtonPrefab", button, "lockedLevelPrefab", locked);
		LevelData gate = Info.WorldDatas[0].levelDatas[2];
		Add<SecretLevelPopup>(Add<DestroyIfLevelIsntComplete>(Obj("Secret Entry", canvas), "level", gate).gameObject, "level", gate);
		canvas.gameObject.SetActive(true);
		HostLoop.Frame();
		return levels;
	}

	static void PostGame ()
	{
		Transform canvas = Canvas();
		Transform regular = Obj("Regular", canvas).transform;
		Text[] needed = Enumerable.Range(0, 3).Select(i => Label("Needed", regular)).ToArray();
		Add<PostGameConstructor>(Obj("Post Game", canvas), "RegularDisplayContainer", regular.gameObject, "FullWorldModeDisplayContainer", Obj("Full", canvas),
			"recentStars", Animators(regular), "recentSecretStars", Animators(regular), "bestStars", Animators(regular), "timesNeeded", needed,
			"timesNeededAnimators", Animators(regular), "worldNameText", Label("Name", regular), "recentTimeText", TimeDisplay(regular, out _), "bestTimeText", TimeDisplay(regular, out _),
			"newHighscoreObject", Obj("New Highscore", regular), "audioSource", canvas.gameObject.AddComponent<AudioSource>());
		canvas.gameObject.SetActive(true);
	}

	static WarningPrompt Prompt ( out Text main, out Text sub )
	{
		Transform canvas = Canvas();
		GameObject confirm = Obj("Confirm", canvas);
		confirm.AddComponent<Button>();
		GameObject cancel = Obj("Cancel", canvas);
		cancel.AddComponent<Button>();
		main = Label("Main", canvas);
		sub = Label("Sub", canvas);
		WarningPrompt prompt = Add<WarningPrompt>(Obj("Prompt", canvas), "menu", Add<DebugMenu>(Obj("Menu", canvas), "container", Obj("Box", canvas)),
			"faceConstructor", Face(canvas), "mainTextBox", main, "subTextBox", sub, "confirmButton", confirm, "confirmTextBox", Label("Yes", canvas),
			"cancelButton", cancel, "cancelTextBox", Label("No", canvas));
		canvas.gameObject.SetActive(true);
		HostLoop.Frame();
		return prompt;
	}

	/// <summary>
	/// A menu canvas as the scenes have it (event system, black bar), inactive until built.
	/// </summary>
	static Transform Canvas ()
	{
		Transform canvas = Root();
		Obj("Event System", canvas).AddComponent<EventSystem>();
		GameObject bar = Obj("Black Bar", canvas);
		bar.AddComponent<CanvasGroup>();
		bar.AddComponent<BlackBarController>();
		return canvas;
	}

	static Transform Root ()
	{
		return Prefab("Root").transform;
	}

	static Image[] Images ( string name, Transform parent )
	{
		Image[] images = Enumerable.Range(1, 3).Select(i => Obj(name + i, parent).AddComponent<Image>()).ToArray();
		foreach ( Image image in images )
		{
			image.enabled = false;
		}
		return images;
	}

	/// <summary>
	/// A component whose Awake needs its fields: set up on an inactive object, then woken.
	/// </summary>
	static T Scene<T> ( params object[] fields ) where T : Component
	{
		Transform root = Root();
		T component = Add<T>(Obj(typeof(T).Name, root), fields);
		root.gameObject.SetActive(true);
		return component;
	}
}
