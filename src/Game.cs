/*
 * Tracks the level clock, deaths and resets, and drives each round through events that other
 * components subscribe to. Start seeds the clock, either with the time carried over in full-world
 * mode or with zero, and then waits. startGame fixes the explode deadline, starts the clock and
 * raises OnGameStarted. Update advances the clock and, outside full-world mode, explodes once the
 * deadline passes. solvedLevel records results and moves on to the next scene or to editor
 * approval. Respawn fades to black, calls reset and waitForReady, then fades back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Syrolin;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by the instance getter from a scene search, and searched again once the cached
	/// Game has been destroyed.
	/// </summary>
	private static Game _instance;

	private bool fullWorldMode;

	private bool timeBombMode;

	private float timeBombGoal;

	private BlackBarController blackBarController;

	private CameraScroll cameraScroll;

	/// <summary>
	/// Stays true in the shown code, so reset zeroes the clock whenever full-world mode is off.
	/// </summary>
	private bool resetTimeOnDeath = true;

	[SerializeField]
	private float secondsUntilReset = 1f;

	/// <summary>
	/// Cleared by StopTime and at the start of Respawn. Only startGame sets it again.
	/// </summary>
	private bool playing = true;

	public event Action OnGameReset;

	public event Action OnSolvedLevel;

	public event Action OnGameStarted;

	public event Action OnPlayerDied;

	public bool CurrentlyEditing { get; set; }

	public float time { get; set; }

	public int resets { get; set; }

	public int Deaths { get; private set; }

	public bool gameIsRunning { get; private set; }

	public static Game instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<Game>();
			}
			return _instance;
		}
	}

	public float TimeBombGoal
	{
		get
		{
			return timeBombGoal;
		}
	}

	public bool Playing
	{
		get
		{
			return playing;
		}
		set
		{
			playing = value;
		}
	}

	private void Start()
	{
		// In full-world mode the clock continues from the time carried over from earlier levels
		// instead of starting at zero.
		if (GameObjectSingleton<FullWorldModeManager>.Instance.FullWorldMode)
		{
			time = GameObjectSingleton<FullWorldModeManager>.Instance.CurrentAdditiveTime;
			fullWorldMode = true;
		}
		else
		{
			time = 0f;
		}
		waitForReady();
	}

	public void waitForReady()
	{
		gameIsRunning = false;
		// startGame sets this gravity before raising OnGameStarted, so a GravitySetter handler can
		// replace it.
		Physics2D.gravity = Vector3.down * 4.5f;
	}

	public void startGame()
	{
		TextureContainer textureContainer = UnityEngine.Object.FindObjectOfType<TextureContainer>();
		if (textureContainer != null)
		{
			UnityEngine.Object.Destroy(textureContainer.gameObject);
		}
		timeBombMode = GameObjectSingleton<TimeBombModeManager>.Instance.TimeBombMode;
		// Outside time-bomb mode the deadline is the one-star goal, so Update still explodes once
		// that time passes.
		if (timeBombMode)
		{
			timeBombGoal = GameObjectSingleton<TimeBombModeManager>.Instance.TimeBombGoal;
		}
		else
		{
			timeBombGoal = GameObjectSingleton<TimeBombModeManager>.Instance.OneStarGoal;
		}
		gameIsRunning = true;
		playing = true;
		Physics2D.gravity = Vector3.down * 4.5f;
		if (this.OnGameStarted != null)
		{
			this.OnGameStarted();
		}
	}

	public void StopTime()
	{
		playing = false;
		gameIsRunning = false;
	}

	public void AllPlayersAtFinish()
	{
		TalroDor.SharingSystem.VSSHARE.DOTakeScreenShot();
		GenerateVSShareText vsShareText = UnityEngine.Object.FindObjectOfType<GenerateVSShareText>();
		// A single level rounds the time to two decimals, for example 12.3456 to 12.35, and stores
		// it as the level's recent time. Full-world mode sets the share text without a time.
		if (!fullWorldMode)
		{
			RoundTime();
			GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.RecentTimeAchieved = time;
			if (vsShareText != null)
			{
				vsShareText.SetText(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.World, GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.Level, time);
			}
		}
		else if (vsShareText != null)
		{
			vsShareText.SetText(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.World, GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.Level);
		}
	}

	public void solvedLevel()
	{
		if (fullWorldMode)
		{
			FullWorldModeManager fullWorldModeManager = GameObjectSingleton<FullWorldModeManager>.Instance;
			// Hands the running clock forward for the next Game's Start to read, and adds this
			// level's deaths to the world total.
			fullWorldModeManager.CurrentAdditiveTime = time;
			fullWorldModeManager.Deaths += Deaths;
		}
		else
		{
			LevelData currentLevelData = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData;
			// Only the value sent to analytics is rounded; time itself keeps its full value.
			AnalyticsManager.CompletedLevel(currentLevelData.World, currentLevelData.Level, Deaths, resets, (float)Math.Round(time, 2));
		}
		UnityEngine.Object.FindObjectOfType<BlackBarController>().Show(show: true);
		StartCoroutine(NextScreen());
		if (this.OnSolvedLevel != null)
		{
			this.OnSolvedLevel();
		}
	}

	private void RoundTime()
	{
		time = (float)Math.Round(time, 2);
	}

	private IEnumerator NextScreen()
	{
		LevelEditorManager levelEditor = UnityEngine.Object.FindObjectOfType<LevelEditorManager>();
		// Outside the level editor it waits 0.4 s, then loads the post-game or cutscene scene. In
		// the editor it only marks the level approved.
		if (levelEditor == null)
		{
			yield return new WaitForSeconds(0.4f);
			if (!GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.CutsceneAfterLevel)
			{
				SceneManager.LoadScene("PostGame");
			}
			else
			{
				SceneManager.LoadScene("EndGameCutscene");
			}
		}
		else
		{
			levelEditor.ApprovedLevel = true;
		}
	}

	public void reset()
	{
		// Every reset counts as a death, including those that come from RespawnPlayerImmediately.
		Deaths++;
		if (resetTimeOnDeath && !fullWorldMode)
		{
			time = 0f;
		}
		if (this.OnGameReset != null)
		{
			this.OnGameReset();
		}
	}

	private void Update()
	{
		if (gameIsRunning)
		{
			time += Time.deltaTime;
			// Finds the scene's ExplosionController and explodes it once the clock passes the
			// deadline. Full-world mode has no deadline.
			if (!fullWorldMode && time > timeBombGoal)
			{
				UnityEngine.Object.FindObjectOfType<ExplosionController>().Explode();
			}
		}
	}

	public static bool exists()
	{
		// Searches the scene on each call and does not fill the cached instance.
		return UnityEngine.Object.FindObjectOfType(typeof(Game)) != null;
	}

	public static void loadLevel()
	{
		// Loads the Game scene on top of the scenes already open.
		SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
	}

	public void RespawnPlayerAfterDelay()
	{
		StartCoroutine(Respawn(secondsUntilReset));
	}

	public void RespawnPlayerImmediately()
	{
		StartCoroutine(Respawn(0f));
	}

	private IEnumerator Respawn(float delay)
	{
		if (blackBarController == null)
		{
			blackBarController = UnityEngine.Object.FindObjectOfType<BlackBarController>();
		}
		if (cameraScroll == null)
		{
			cameraScroll = UnityEngine.Object.FindObjectOfType<CameraScroll>();
		}
		// Input is blocked right away, before the delay starts.
		playing = false;
		yield return new WaitForSeconds(delay);
		blackBarController.Show(show: true);
		// Waits for the fade-in plus the hold at full black, so reset runs only after the bar has
		// shown and held.
		yield return new WaitForSeconds(blackBarController.FadeDuration + blackBarController.BlackWait);
		reset();
		// Leaves gameIsRunning false, so the clock stays stopped until startGame is called again.
		waitForReady();
		blackBarController.Show(show: false);
	}
}
