/*
 * Plays levels loaded from the game's level XML through GameLoader, with the test building each
 * scene's objects whenever SceneManager raises sceneLoaded. BuildScene picks a builder by scene
 * name: the level's pieces and piece prefabs, the in-game HUD and camera, or the results screen.
 * The builders keep references to the texts and objects the tests later assert on. Helpers such as
 * Press, Play and ReachGoal drive the action key, the countdown and the goal trigger, and
 * collisions are delivered with SendMessage. Error output is redirected into a log so NoExceptions
 * can check that no exception text was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Syrolin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing a level built from the shipped XML: the scenes "WORLD_Dynamic", "Game" and "PostGame"
/// are built here as the scenes hold them, collisions and triggers are sent as physics would.
/// </summary>
public class PlayingTests : GameTest
{
	/// <summary>
	/// Collects everything written to Console.Error during the test; NoExceptions and the
	/// missing-XML test search it.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The error writer in place before the test, put back in Dispose.
	/// </summary>
	readonly TextWriter stdErr = Console.Error;
	VariableSound sound;
	/// <summary>
	/// Set by the scene builders on each sceneLoaded, so each field points at the objects of the
	/// most recently built scene of its kind.
	/// </summary>
	Text timeText, timeLeftText, worldNameText, recentMinutes, bestMinutes, additiveMinutes;
	Image[] starMarkers;
	GameObject bestTimeDisplay, newHighscore, fullWorldContainer;

	public PlayingTests()
	{
		Console.SetError(log);
		// Every scene load during a test, including those GameLoader and GoToNextLevel start, gets
		// its objects built by BuildScene.
		SceneManager.sceneLoaded += BuildScene;
	}

	public override void Dispose()
	{
		// Putting the error writer back and clearing triggerViaScript keeps this test's redirect
		// and input mode from reaching the next test.
		Console.SetError(stdErr);
		GameInput.triggerViaScript = false;
		base.Dispose();
	}

	// ---- scenes, as the game's scenes hold them ----

	// Roots (and prefabs) start inactive, so Awake runs once their fields are set.
	static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
	{
		// Without a parent the object is a root made by Prefab; with one it is a child made by Obj
		// under the parent's transform.
		GameObject g = parent == null ? Prefab(name) : Obj(name, parent.transform);
		g.tag = tag;
		return g;
	}

	void BuildScene(string scene, LoadSceneMode mode)
	{
		// The first VariableSound found under the "players" resources serves as both the explosion
		// and the teleporter sound; an empty result would make the [0] index throw.
		sound = Resources.LoadAll<VariableSound>("players")[0];
		GameObject root = Go(scene);
		if ( scene == "WORLD_Dynamic" )
		{
			BuildLevelScene(root);
		}
		else if ( scene == "Game" )
		{
			BuildGameScene(root);
		}
		else if ( scene == "PostGame" )
		{
			BuildPostGameScene(root);
		}
		// Activating the root only after every builder has run lets each component find its fields
		// already set when it wakes.
		root.SetActive(true);
	}

	GameObject Planet()
	{
		// The player prefab, tagged "Player": body and collider, four face sprites, an explosion
		// into two trailed pieces, and the reset, goal, loading, sound, off-screen and teleport
		// behaviours the level uses.
		GameObject p = Go("Planet", null, "Player");
		Add<Rigidbody2D>(p);
		Add<CircleCollider2D>(p);
		Add<FacialExpressions>(p, "body", Add<SpriteRenderer>(Go("Body", p)), "leftEye", Add<SpriteRenderer>(Go("L", p)),
			"rightEye", Add<SpriteRenderer>(Go("R", p)), "mouth", Add<SpriteRenderer>(Go("M", p)));
		GameObject piece = Go("Piece");
		Add<SpriteRenderer>(piece);
		Add<TrailRenderer>(piece);
		Add<Rigidbody2D>(piece);
		Add<ExplosionController>(p, "redPiecePrefab", piece, "pieceAmount", 2, "trailMaterial", new Material(Shader.Find("Unlit/Color")), "explosionSound", sound);
		Add<PlayerResetter>(p);
		Add<NeedsToGetToGoal>(p);
		Add<PlayerLoader>(p);
		Add<PlanetSoundController>(p);
		Add<ShouldntFallOfScreen>(p);
		GameObject effect = Go("Teleporting");
		Add<SpriteRenderer>(Go("Effect", effect));
		Add<Teleportable>(p, "teleportingprefab", effect);
		return p;
	}

	static GameObject BarPrefab(GameObject parent = null)
	{
		// A bar whose line renderer ends at a child named End; without a parent it is a prefab
		// root, with one it becomes part of another prefab.
		GameObject bar = Go("Bar", parent);
		Add<LineRenderer>(bar);
		Add<Bar>(bar, "endPoint", Go("End", bar).transform, "wireWidth", 0.2f);
		return bar;
	}

	static GameObject LiftPrefab(PieceType type)
	{
		GameObject g = Go(type.ToString());
		GameObject target = Go("Target", g);
		// The target sits 2 units above the lift root; the interactable test checks that the
		// platform reaches it at full progress.
		target.transform.localPosition = new Vector3(0f, 2f, 0f);
		return Add<Lift>(g, "lift", Go("Platform", g).transform, "target", target.transform, "pieceType", type).gameObject;
	}

	void BuildLevelScene(GameObject root)
	{
		Add<Level>(root);
		GameObject start = Go("StartPortal");
		Add<Animator>(start);
		Add<SpawnPlayer>(start, "playerPrefab", Planet());
		// Tagged "Goal" with a trigger collider; ReachGoal sends this collider to the planet as
		// OnTriggerEnter2D.
		GameObject goal = Go("EndPortal", null, "Goal");
		Add<CircleCollider2D>(goal, "isTrigger", true);
		Add<Portal>(goal);
		GameObject catcher = Go("Catcher", null, "Catcher");
		Add<Catcher>(catcher);
		GameObject rotator = Go("TurningBar");
		GameObject rotor = Go("Rotor", rotator);
		Add<Rigidbody2D>(rotor);
		// The turning-bar prefab: the rotor carries the Rigidbody2D and one child bar, and the
		// rotator turns the rotor's transform.
		Add<OneWayRotator>(rotator, "bars", new[] { BarPrefab(rotor).GetComponent<Bar>() }, "movingTransform", rotor.transform, "pieceType", PieceType.TurningBar);
		// SavingUtility pairs each PieceType found in a level's XML with its prefab; the turning
		// bar reuses the rotator built above.
		List<SavingUtility.PiecePrefab> prefabs = new List<SavingUtility.PiecePrefab>
		{
			new SavingUtility.PiecePrefab { pieceType = PieceType.StaticBar, prefab = BarPrefab() },
			new SavingUtility.PiecePrefab { pieceType = PieceType.Lift, prefab = LiftPrefab(PieceType.Lift) },
			new SavingUtility.PiecePrefab { pieceType = PieceType.AutoLift, prefab = LiftPrefab(PieceType.AutoLift) },
			new SavingUtility.PiecePrefab { pieceType = PieceType.TurningBar, prefab = rotator },
		};
		Add<SavingUtility>(root, "startPortalPrefab", start, "endPortalPrefab", goal, "catcherBarPrefab", catcher, "piecePrefabs", prefabs);
	}

	void BuildGameScene(GameObject root)
	{
		Add<Game>(root);
		Add<TimeScaleController>(root);
		Add<ExplodeButton>(root);
		Add<GenerateVSShareText>(root);
		// The camera follows the planet, held within numeric boundaries; the goal test checks
		// both.
		GameObject cam = Go("Camera", root);
		Add<Camera>(cam);
		Add<ProCamera2D>(cam);
		Add<ProCamera2DNumericBoundaries>(cam);
		Add<CameraScroll>(cam, "blackOverlayPrefab", Go("Overlay"));
		GameObject blackBar = Go("BlackBar", root);
		Add<CanvasGroup>(blackBar);
		Add<BlackBarController>(blackBar);
		Add<ReadyGUI>(root).text = Add<TextMesh>(Go("ReadyText", root));
		timeText = Label("Text", root.transform);
		Add<TimeGUI>(timeText.gameObject);
		GameObject starBar = Go("StarBar", root);
		// The star bar is 300 by 20 units. Each of its three markers has a cosine-wave child, and
		// their images switch between the gold enabledColor and the grey disabledColor as play
		// time passes the star limits.
		starBar.AddComponent<RectTransform>().sizeDelta = new Vector2(300f, 20f);
		GameObject[] markers = Enumerable.Range(0, 3).Select(i => Go("Marker" + i, starBar)).ToArray();
		foreach ( GameObject marker in markers )
		{
			Add<CosWaveYPosition>(Go("Wave", marker));
		}
		starMarkers = markers.Select(m => Add<Image>(m)).ToArray();
		Add<StarBarGui>(starBar, "barFill", Go("Fill", starBar).transform, "markers", markers.Select(m => m.transform).ToArray(), "markerImages", starMarkers,
			"enabledColor", new Color32(255, 200, 0, 255), "disabledColor", new Color32(80, 80, 80, 255));
		GameObject bestTime = Go("BestTime", root);
		bestTimeDisplay = Go("Display", bestTime);
		Add<Animator>(root);
		// The pause menu selects Resume when shown and holds the in-game best-time display, which
		// starts hidden.
		Add<PauseMenu>(root, "buttonToSelect", Add<Button>(Go("Resume", root)),
			"bestTimeIngame", Add<BestTimeIngame>(bestTime, "display", bestTimeDisplay, "timeText", TimeDisplay(bestTimeDisplay.transform, out _)));
		GameObject timeLeft = Go("TimeLeft", root);
		Image bomb = Add<Image>(Go("Bomb", timeLeft));
		Add<Animator>(bomb.gameObject);
		timeLeftText = Label("Text", timeLeft.transform);
		// The bomb image with its Animator backs the seconds shown in time-bomb mode; timeLeftText
		// is kept for the countdown asserts.
		Add<TimeLeftDisplay>(timeLeft, "textDisplay", timeLeftText, "textBackground", bomb);
	}

	void BuildPostGameScene(GameObject root)
	{
		Add<CanvasGroup>(root);
		Add<BlackBarController>(root);
		fullWorldContainer = Go("FullWorld", root);
		newHighscore = Go("NewHighscore", root);
		worldNameText = Label("Text", root.transform);
		// The results screen gets two containers, three star rows of animators, three time labels
		// and four time texts. The recent, best and additive minute labels come out through out
		// parameters so the tests can read them.
		Add<PostGameConstructor>(root, "RegularDisplayContainer", Go("Regular", root), "FullWorldModeDisplayContainer", fullWorldContainer,
			"currentAdditiveTimeText", TimeDisplay(root.transform, out additiveMinutes), "recentStars", Animators(root.transform),
			"recentSecretStars", Animators(root.transform), "bestStars", Animators(root.transform),
			"timesNeeded", new[] { Label("Text", root.transform), Label("Text", root.transform), Label("Text", root.transform) }, "timesNeededAnimators", Animators(root.transform),
			"worldNameText", worldNameText, "recentTimeText", TimeDisplay(root.transform, out recentMinutes), "bestTimeText", TimeDisplay(root.transform, out bestMinutes),
			"newHighscoreObject", newHighscore, "audioSource", Add<AudioSource>(root));
		// The next-level button is locked by stars; the full-world test uses its GoToNextLevel to
		// advance and expects none to be found after the world's last level.
		GameObject next = Go("NextLevel", root);
		Add<CanvasGroup>(next);
		Add<Button>(next);
		Add<LockedByStars>(next, "starsText", Label("Text", next.transform));
		Add<GoToNextLevel>(next, "nextLevelText", Go("NextText", next));
	}

	// ---- playing, as a player would ----

	static void Action(bool held)
	{
		// Space is the key the game reads as the action.
		Input.SetKey("space", held);
	}

	static void Press()
	{
		Action(true);
		// Three frames with the key held, so the press is seen before the release.
		HostLoop.Run(3);
		Action(false);
	}

	static void Load(int world, int level)
	{
		// The false flag selects the regular level; true loads the secret version, as the goal
		// test does for 1-1. The 1.5 s lets the scene load and the level build.
		GameLoader.LoadLevel(world, level, false);
		HostLoop.RunSeconds(1.5f);
	}

	// Ready, 3-2-1, Go!
	static Game Play(int world, int level)
	{
		// The press starts the 3-2-1 countdown; 3.6 s covers it plus the wait after "Go!", which
		// the first test times at 0.6 s.
		Load(world, level);
		Press();
		HostLoop.RunSeconds(3.6f);
		Assert.True(Game.instance.gameIsRunning);
		return Game.instance;
	}

	static GameObject MainPlanet()
	{
		// Only the planet whose PlayerResetter reports MainPlayer counts; First throws if no such
		// planet is found.
		return UnityEngine.Object.FindObjectsOfType<PlayerResetter>().First(p => p.MainPlayer).gameObject;
	}

	static Collider2D Goal()
	{
		return UnityEngine.Object.FindObjectOfType<Portal>().GetComponent<Collider2D>();
	}

	static void ReachGoal()
	{
		// Delivers the trigger the goal's collider would cause, then waits one second for the
		// switch to PostGame.
		MainPlanet().SendMessage("OnTriggerEnter2D", Goal());
		HostLoop.RunSeconds(1f);
	}

	static float Cover()
	{
		// The black cover's alpha: 1 is fully covered, 0 is clear.
		return UnityEngine.Object.FindObjectOfType<BlackBarController>().GetComponent<CanvasGroup>().alpha;
	}

	void NoExceptions()
	{
		// Any exception text written to Console.Error during the test fails it here.
		Assert.DoesNotContain("Exception:", log.ToString());
	}

	// ---- the jobs ----

	[Fact]
	public void ReadyCountdownStartsTheGameAndTheTimeDropsStars()
	{
		Load(1, 1);
		TextMesh text = UnityEngine.Object.FindObjectOfType<ReadyGUI>().text;
		Assert.Equal("Ready?", text.text);
		Assert.Equal(new Vector2(-7f, 4f), (Vector2)MainPlanet().transform.position);
		MainPlanet().SendMessage("OnTriggerEnter2D", Goal()); // touching the goal before Go counts nothing
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Bar>()); // the one StaticBar of 1-1
		Press();
		Assert.Equal("3", text.text);
		HostLoop.RunSeconds(1f);
		Assert.Equal("2", text.text);
		HostLoop.RunSeconds(2f);
		Assert.Equal("Go!", text.text);
		Assert.False(Game.instance.gameIsRunning);
		// 0.6 s after "Go!" the game runs and the Ready text is hidden.
		HostLoop.RunSeconds(0.6f);
		Game game = Game.instance;
		Assert.True(game.gameIsRunning);
		Assert.False(text.gameObject.activeSelf);
		HostLoop.RunSeconds(10.5f);
		// 10.5 s of play shows as 00:10; the third marker has turned grey while the second still
		// shows another colour.
		Assert.Equal("00:10", timeText.text);
		Assert.Equal((Color)new Color32(80, 80, 80, 255), starMarkers[2].color); // past the 10 s three-star limit
		Assert.NotEqual(starMarkers[2].color, starMarkers[1].color);
		ReachGoal();
		Assert.Equal("PostGame", SceneManager.ActiveSceneName);
		NoExceptions();
	}

	[Fact]
	public void ALevelDemoShowsTheElementsBeforeTheReadyCountdown()
	{
		GameLoader.LoadLevel(1, 2, false);
		GameObject demo = Go("Demo"); // part of the level's scene
		// The demo runs for 1.5 s and then 0.5 s; one second in, the demo has already raised the
		// manual lift and the text asks the player to watch.
		Add<LevelDemoController>(demo, "demoTimings", new[] { 1.5f, 0.5f });
		demo.SetActive(true);
		HostLoop.RunSeconds(1f);
		Lift lift = UnityEngine.Object.FindObjectsOfType<Lift>().First(l => !l.Automated);
		Assert.True(lift.Progress > 0f); // pressed by the demo
		TextMesh text = UnityEngine.Object.FindObjectOfType<ReadyGUI>().text;
		Assert.Equal("Watch closely!", text.text);
		Press(); // the countdown waits for the demo
		HostLoop.RunSeconds(1f);
		Assert.False(LevelDemoController.instance.demoIsRunning);
		// Once the demo ends the lift is back at zero and the countdown can begin from "Ready?".
		Assert.Equal(0f, lift.Progress);
		Assert.Equal("Ready?", text.text);
		NoExceptions();
	}

	[Fact]
	public void InteractableElementsAnswerTheActionSnapBackRunAutomatedAndReset()
	{
		Game game = Play(1, 2);
		Lift lift = UnityEngine.Object.FindObjectsOfType<Lift>().First(l => !l.Automated);
		Lift autoLift = UnityEngine.Object.FindObjectsOfType<Lift>().First(l => l.Automated);
		OneWayRotator rotator = UnityEngine.Object.FindObjectOfType<OneWayRotator>();
		Assert.Equal(new Vector2(-1f, 0f), (Vector2)lift.transform.position);
		Vector3 liftStart = lift.lift.position;
		// The bullet prefab is shot at speed 4 by an active gun; its single first shot must head
		// at the planet within one degree.
		GameObject bullet = Go("Bullet");
		Add<Rigidbody2D>(bullet);
		Add<Bullet>(bullet);
		GameObject gun = Go("Gun");
		Add<ShootAtPlayer>(gun, "bulletPrefab", bullet, "bulletSpeed", 4f);
		Add<Gun>(gun, "speed", 5f);
		gun.SetActive(true);

		Action(true);
		HostLoop.RunSeconds(0.25f);
		// A quarter second of holding leaves the lift part way up; the auto lift has moved on its
		// own timing and the rotator has turned.
		Assert.InRange(lift.Progress, 0.3f, 0.7f);
		Assert.InRange(autoLift.Progress, 0.1f, 1f); // pressed by its own timing since the start
		Assert.NotEqual(0f, rotator.trans().localEulerAngles.z);
		Bullet[] shots = UnityEngine.Object.FindObjectsOfType<Bullet>();
		Assert.Single(shots);
		Vector2 toPlanet = (Vector2)(MainPlanet().transform.position - gun.transform.position);
		Assert.True(Vector2.Angle(shots[0].GetComponent<Rigidbody2D>().velocity, toPlanet) < 1f);
		HostLoop.RunSeconds(0.5f);
		Assert.Equal(1f, lift.Progress);
		// At full progress the platform sits exactly on the target.
		Assert.Equal(lift.target.position, lift.lift.position);
		Action(false);
		HostLoop.RunSeconds(0.3f);
		Assert.Equal(0f, lift.Progress); // snapback 2 at speed 2
		Assert.Equal(liftStart, lift.lift.position);
		Assert.False(autoLift.Activated); // pressed for its first second, then released

		// Exploding the planet counts one death, and 1.6 s later the rotator and auto lift are
		// reset to zero.
		UnityEngine.Object.FindObjectOfType<ExplodeButton>().FindAndExplodePlayer();
		HostLoop.RunSeconds(1.6f);
		Assert.Equal(1, game.Deaths);
		Assert.Equal(0f, rotator.trans().localEulerAngles.z);
		Assert.Equal(0f, autoLift.Progress);
		NoExceptions();
	}

	[Fact]
	public void DyingExplodesThePlanetAndRespawnsItAtTheStartPortal()
	{
		Game game = Play(1, 1);
		GameObject planet = MainPlanet();
		Vector3 start = planet.transform.position;
		// The planet is moved off its start so the respawn position can be told apart.
		planet.transform.position = new Vector3(3f, -2f, start.z);
		GameObject spike = new GameObject("Spike");
		spike.AddComponent<KillsPlayer>();
		// KillsPlayer answers the planet's collision: the planet is hidden at once and the game
		// stops.
		spike.SendMessage("OnCollisionEnter2D", new Collision2D(planet, Vector2.zero));
		Assert.False(planet.activeSelf);
		Assert.False(game.gameIsRunning);
		HostLoop.RunSeconds(1.4f); // secondsUntilReset, then the cover fades in
		Assert.Equal(1f, Cover());
		HostLoop.RunSeconds(0.3f);
		Assert.Equal(1, game.Deaths);
		Assert.Equal(0f, game.time);
		// One more second and the planet is back at its start, the cover cleared.
		HostLoop.RunSeconds(1f);
		Assert.True(planet.activeSelf);
		Assert.Equal(start, planet.transform.position);
		Assert.Equal(0f, Cover());
		Assert.True(game.gameIsRunning); // the next attempt starts as the planet reappears

		// Hitting the Catcher also kills, making a second death.
		UnityEngine.Object.FindObjectOfType<Catcher>().SendMessage("OnCollisionEnter2D", new Collision2D(planet, Vector2.zero));
		HostLoop.RunSeconds(1.5f);
		Assert.Equal(2, game.Deaths);
		UnityEngine.Object.FindObjectOfType<ExplodeButton>().FindAndExplodePlayer();
		// The explode button counts a reset, kept apart from the deaths.
		Assert.Equal(1, game.resets);
		NoExceptions();
	}

	[Fact]
	public void ReachingTheGoalRecordsTheTimeAndShowsTheResults()
	{
		Game game = Play(1, 1);
		Transform cam = UnityEngine.Object.FindObjectOfType<CameraScroll>().transform;
		MainPlanet().transform.position = new Vector3(1f, -1f, 0f);
		HostLoop.Frame();
		// One frame is enough for the camera to sit on the planet's position.
		Assert.Equal(new Vector2(1f, -1f), (Vector2)cam.position); // the camera follows the planet
		MainPlanet().transform.position = Goal().transform.position;
		HostLoop.Frame();
		Vector2 toGoal = Goal().transform.position - cam.position; // in view, the camera kept within the level's bounds
		// At the goal the camera is held inside the level's bounds, so the goal stays in a 16:9
		// view of half-height 5: x in (0, 5 × 16 / 9 ≈ 8.89) and |y| under 5.
		Assert.True(toGoal.x > 0f && toGoal.x < 5f * 16 / 9 && Mathf.Abs(toGoal.y) < 5f);
		HostLoop.RunSeconds(2f);
		ReachGoal();
		Assert.Equal("PostGame", SceneManager.ActiveSceneName);
		LevelData level = GameInformation.Instance.CurrentLevelData;
		// Two seconds of play plus the frames before the goal give 2 to 2.2 s, well under the
		// limit, so 1-1 earns three stars and shows 00:02.
		Assert.InRange(level.RecentTimeAchieved, 2f, 2.2f);
		Assert.Equal(3, level.HighestStarsAchieved);
		Assert.Equal("Level 1 - 1 cleared!", worldNameText.text);
		Assert.Equal("00:02", recentMinutes.text);
		Assert.False(newHighscore.activeSelf);
		// The share text goes out as the last request to the sharing system.
		Assert.StartsWith("OpenScreenshotButton: I solved level 1-1 in", TalroDor.SharingSystem.VSSHARE.Requests.Last());

		// A second run of about one second beats the first, so the new-highscore object shows and
		// the fastest time drops to 1 to 1.2 s.
		Play(1, 1);
		HostLoop.RunSeconds(1f);
		ReachGoal();
		Assert.True(newHighscore.activeSelf);
		Assert.InRange(GameInformation.Instance.CurrentLevelData.FastestTimeAchieved, 1f, 1.2f);

		GameLoader.LoadLevel(1, 1, true); // the secret 1-1 has an XML of its own, with two bars
		HostLoop.RunSeconds(1.5f);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Bar>().Length);
		NoExceptions();
	}

	[Fact]
	public void TimeBombExplodesThePlanetPastTheGoalAndCountsDown()
	{
		TimeBombModeManager.Instance.TimeBombMode = true; // as the mode toggle stores it
		TimeBombModeManager.Instance.SaveData();
		Game game = Play(1, 1);
		// In time-bomb mode 1-1 allows 10 s; the seconds left are shown rounded up, so 3 appears
		// with a little under 2.5 s left and 1 with under 0.5 s.
		Assert.Equal(10f, game.TimeBombGoal);
		HostLoop.RunSeconds(7.5f);
		Assert.Equal("3", timeLeftText.text);
		HostLoop.RunSeconds(2f);
		Assert.Equal("1", timeLeftText.text);
		Assert.True(MainPlanet().activeSelf);
		HostLoop.RunSeconds(1f);
		// Passing the 10 s stops the game, and 1.6 s later the death is counted.
		Assert.False(game.gameIsRunning);
		HostLoop.RunSeconds(1.6f);
		Assert.Equal(1, game.Deaths);
		NoExceptions();
	}

	[Fact]
	public void FullWorldModeCarriesTimeAndDeathsToTheWorldTotal()
	{
		FullWorldModeManager.Instance.FullWorldMode = true;
		// World 2 is played from level 1 to 3 with full-world mode on.
		Game game = Play(2, 1);
		HostLoop.RunSeconds(1f);
		float beforeDeath = game.time;
		UnityEngine.Object.FindObjectOfType<ExplodeButton>().FindAndExplodePlayer();
		HostLoop.RunSeconds(3f);
		Assert.True(game.time > beforeDeath + 0.5f); // deaths do not clear the time
		ReachGoal();
		Assert.True(fullWorldContainer.activeSelf);
		Assert.Equal(1, FullWorldModeManager.Instance.Deaths);
		float total = FullWorldModeManager.Instance.CurrentAdditiveTime;
		// Levels 2 and 3 are reached through GoToNextLevel; each level's time starts above the
		// running total, so the total keeps growing.
		for ( int level = 2; level <= 3; level++ )
		{
			UnityEngine.Object.FindObjectOfType<GoToNextLevel>().LoadScene();
			HostLoop.RunSeconds(1f);
			Assert.Equal(level, GameInformation.Instance.CurrentLevelData.Level);
			HostLoop.RunSeconds(1.5f);
			Press();
			HostLoop.RunSeconds(4.6f);
			Assert.True(Game.instance.time > total);
			ReachGoal();
			total = FullWorldModeManager.Instance.CurrentAdditiveTime;
		}
		// No next-level button remains after level 3.
		Assert.Null(UnityEngine.Object.FindObjectOfType<GoToNextLevel>()); // the world's last level
		TimeSpan t = TimeSpan.FromSeconds(total);
		// The additive total is formatted as minutes and seconds, so 75 s reads 01:15.
		Assert.Equal(string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds), additiveMinutes.text);
		NoExceptions();
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheBestTime()
	{
		Game game = Play(1, 1);
		PauseMenu pause = UnityEngine.Object.FindObjectOfType<PauseMenu>();
		Assert.False(bestTimeDisplay.activeSelf);
		pause.ToggleState();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(bestTimeDisplay.activeSelf);
		float time = game.time;
		// With timeScale at 0 the game time stays put for a full second.
		HostLoop.RunSeconds(1f);
		Assert.Equal(time, game.time);
		pause.ToggleState();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(bestTimeDisplay.activeSelf);
		HostLoop.RunSeconds(0.5f);
		Assert.True(game.time > time);
		NoExceptions();
	}

	[Fact]
	public void TeleportersMoveThePlanetAndGravityChanges()
	{
		Load(1, 1);
		GameObject setter = Go("GravitySetter");
		// GravitySetter applies its gravity when the level starts, replacing the default.
		Add<GravitySetter>(setter, "gravityToSetOnStart", new Vector2(0f, 2f));
		setter.SetActive(true);
		Press();
		HostLoop.RunSeconds(3.6f);
		Assert.Equal(new Vector2(0f, 2f), Physics2D.gravity);

		// Both teleporters share the one green colour and pair up, so entering the one at x -3
		// moves the planet to the one at x 3.
		TeleporterColors colors = new TeleporterColors { Colors = new List<Color32> { new Color32(0, 255, 0, 255) } };
		GameObject[] portals = new[] { -3f, 3f }.Select(x =>
		{
			GameObject g = Go("Teleporter");
			g.transform.position = new Vector3(x, 0f, 0f);
			Add<SpriteRenderer>(g);
			Add<Animator>(g);
			Add<Teleporter>(g, "teleporterColors", colors, "sound", sound);
			g.SetActive(true);
			return g;
		}).ToArray();
		HostLoop.Frame();
		GameObject planet = MainPlanet();
		Collider2D planetCollider = planet.GetComponent<Collider2D>();
		portals[0].SendMessage("OnTriggerEnter2D", planetCollider);
		Assert.Equal(portals[1].transform.position, planet.transform.position);
		// The planet is hidden while it teleports and shows again within 0.5 s.
		Assert.False(planet.activeSelf);
		HostLoop.RunSeconds(0.5f);
		Assert.True(planet.activeSelf);

		GameObject area = Go("GravityArea");
		Add<GravityArea>(area, "gravityScaleInTrigger", -1f);
		area.SetActive(true);
		area.SendMessage("OnTriggerEnter2D", planetCollider);
		area.SendMessage("OnTriggerEnter2D", Add<CircleCollider2D>(planet)); // a second collider of the same body
		Assert.Equal(-1f, planet.GetComponent<Rigidbody2D>().gravityScale);
		// Leaving through one collider restores gravity scale 1, even though a second collider of
		// the body also entered.
		area.SendMessage("OnTriggerExit2D", planetCollider);
		Assert.Equal(1f, planet.GetComponent<Rigidbody2D>().gravityScale);

		ReachGoal();
		// Reaching the goal sets gravity back to (0, -4.5).
		Assert.Equal(new Vector2(0f, -4.5f), Physics2D.gravity);
		NoExceptions();
	}

	[Fact]
	public void EditedElementSettingsSurviveAnXmlSaveAndLoad()
	{
		// The data path points at the directory CopyAssets returns, where the level saved as 7-1
		// is written.
		Application.dataPath = CopyAssets();
		Load(1, 2);
		Lift lift = UnityEngine.Object.FindObjectsOfType<Lift>().First(l => !l.Automated);
		lift.speed = 3.5f;
		lift.Automated = true;
		lift.initialOffsetTime = 0.7f;
		lift.PressureButtonChannel = 2;
		lift.Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f, 2f, 0f));
		OneWayRotator rotator = UnityEngine.Object.FindObjectOfType<OneWayRotator>();
		rotator.direction = 1f;
		rotator.bars[0].EndPoint.localPosition = new Vector3(0f, 3f, 0f);
		// Only the edited lift and rotator are saved as world 7, level 1, so the reload holds a
		// single lift.
		XmlUtility.SaveXml(new LevelXml { world = 7, level = 1, Pieces = new List<SaveablePiece> { lift.GetXmlPiece(), rotator.GetXmlPiece() } });

		GameObject debug = new GameObject("Debug");
		DebugLoadDynamicLevelButton button = debug.AddComponent<DebugLoadDynamicLevelButton>();
		button.SetWorld(7);
		button.LoadLevel(1);
		// Five frames for the debug button to clear the level and build 7-1 from its XML.
		HostLoop.Run(5);
		Lift loaded = UnityEngine.Object.FindObjectsOfType<Lift>().Single();
		Assert.NotSame(lift, loaded);
		Assert.Equal(new[] { 3.5f, 0.7f }, new[] { loaded.speed, loaded.initialOffsetTime });
		Assert.True(loaded.Automated);
		Assert.Equal(2, loaded.PressureButtonChannel);
		// The second key's in-tangent of 2 shows the curve's tangents survive the save and load.
		Assert.Equal(2f, loaded.Curve.keys[1].inTangent);
		OneWayRotator loadedRotator = UnityEngine.Object.FindObjectOfType<OneWayRotator>();
		Assert.Equal(1f, loadedRotator.direction);
		Assert.Equal(new Vector3(0f, 3f, 0f), loadedRotator.bars[0].EndPoint.localPosition);
		NoExceptions();
	}

	static List<Vector3> Line(GameObject g)
	{
		// Reads the renderer's "points" field through Get.
		return Get<List<Vector3>>(g.GetComponent<LineRenderer>(), "points");
	}

	[Fact]
	public void BarsAndWiresDrawTheirLinesThroughTheirOwnPoints()
	{
		Load(1, 1);
		GameObject bar = BarPrefab();
		bar.transform.position = new Vector3(2f, 1f, 0f);
		Transform extension = Go("Extension").transform;
		extension.position = new Vector3(5f, 1f, 0f);
		Set(bar.GetComponent<Bar>(), "extentionPoint", extension);
		bar.SetActive(true);
		HostLoop.Run(2);
		// With the bar at (2, 1) and the extension at (5, 1), the line's second point is (3, 0),
		// the extension relative to the bar.
		Assert.Equal(new Vector2(3f, 0f), (Vector2)Line(bar)[1]);

		GameObject wire = Go("Wire");
		Add<LineRenderer>(wire);
		Add<PolygonCollider2D>(wire);
		List<Transform> rivets = Enumerable.Range(0, 3).Select(i => Go("Rivet", wire).transform).ToList();
		rivets[2].localPosition = new Vector3(2f, 4f, 0f);
		// Three rivets with the last at local (2, 4); the wire's line runs through all three.
		Add<BarConstructor>(wire, "rivets", rivets, "wireWidth", 0.1f);
		wire.SetActive(true);
		HostLoop.Frame();
		Assert.Equal(3, Line(wire).Count);
		Assert.Equal(new Vector2(2f, 4f), (Vector2)Line(wire)[2]);
		NoExceptions();
	}

	[Fact]
	public void HoldingZSlowsTimeToTheTargetAndItSpeedsBackUpAfter()
	{
		Go("SlowMotion").AddComponent<SlowMotion>().gameObject.SetActive(true);
		Input.SetKey("z", true);
		HostLoop.RunSeconds(2f);
		// Holding z for 2 s brings timeScale down to 0.2; 3 s after release it is back at 1.
		Assert.Equal(0.2f, Time.timeScale);
		Input.SetKey("z", false);
		HostLoop.RunSeconds(3f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ALookerTurnsToThePlanetButNotUpward()
	{
		Load(1, 1);
		GameObject looker = Go("Looker");
		Add<LookAtPlayer>(looker, "objectToRotate", looker.transform);
		looker.SetActive(true);
		MainPlanet().transform.position = new Vector3(1f, -5f, 0f);
		HostLoop.RunSeconds(0.2f); // it looks for the planet every 0.1 s
		// With the looker at the origin and the planet at (1, -5), the pitch is atan(5 / 1) ≈
		// 78.7°.
		Assert.Equal(78.7f, looker.transform.localEulerAngles.x, 1);
		MainPlanet().transform.position = new Vector3(1f, 5f, 0f);
		HostLoop.Frame();
		Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 90f, 0f), looker.transform.localEulerAngles), 3); // level, facing the planet
		NoExceptions();
	}

	// ---- harmless mistakes ----

	[Fact]
	public void AnActionBeforeTheStartMovesNothing()
	{
		Load(1, 2);
		Lift lift = UnityEngine.Object.FindObjectsOfType<Lift>().First(l => !l.Automated);
		Action(true);
		HostLoop.RunSeconds(2f); // holding through the countdown
		// Holding through the countdown moves neither the lift nor the clock; once the game runs,
		// the still-held key raises the lift.
		Assert.Equal(0f, lift.Progress);
		Assert.Equal(0f, Game.instance.time);
		HostLoop.RunSeconds(2f);
		Assert.True(Game.instance.gameIsRunning);
		Assert.True(lift.Progress > 0f);
		NoExceptions();
	}

	[Fact]
	public void AMissingLevelXmlLeavesTheLevelAsItIs()
	{
		Load(1, 1);
		int pieces = UnityEngine.Object.FindObjectOfType<SavingUtility>().transform.childCount;
		GameObject debug = new GameObject("Debug");
		DebugLoadDynamicLevelButton button = debug.AddComponent<DebugLoadDynamicLevelButton>();
		button.SetWorld(9);
		// World 9, level 9 has no XML: LoadXml returns null, the current level keeps its pieces,
		// and the message goes to error output instead of an exception.
		button.LoadLevel(9);
		HostLoop.RunSeconds(0.5f);
		Assert.Null(XmlUtility.LoadXml(9, 9));
		Assert.Equal(pieces, UnityEngine.Object.FindObjectOfType<SavingUtility>().transform.childCount);
		Assert.Contains("No level XML for 9-9", log.ToString());
		NoExceptions();
	}
}
