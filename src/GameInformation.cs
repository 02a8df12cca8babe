using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Syrolin;

/// <summary>
/// The game's state across scenes: the worlds and levels with their saved progress, the star
/// totals, the world and level being played, and the settings kept in the save. Everything is
/// loaded in Awake, so WorldDatas is there as soon as the singleton exists.
/// </summary>
public class GameInformation : GameObjectSingleton<GameInformation>
{
	private const string selectedWorldKey = "SelectedWorld";
	private const string musicVolumeKey = "MusicVolume";
	private const string effectsVolumeKey = "EffectsVolume";
	private const string playerNameKey = "PlayerName";

	[SerializeField]
	private bool loadfromXml = true;

	[SerializeField]
	private bool userLevelsInMenuEnabled = false;

	private List<WorldData> mainWorlds = new List<WorldData>();
	private List<WorldData> secretWorlds = new List<WorldData>();
	private bool loaded = false;

	/// <summary>
	/// The main worlds by number; null until they and their saved state are loaded.
	/// </summary>
	public List<WorldData> WorldDatas
	{
		get
		{
			return loaded ? mainWorlds : null;
		}
	}

	public WorldData CurrentWorldData { get; private set; }

	/// <summary>
	/// The first level of the current world until a level is set.
	/// </summary>
	public LevelData CurrentLevelData { get; private set; }

	public PlayerData CurrentPlayer
	{
		get
		{
			return CurrentWorldData != null ? CurrentWorldData.PlayerPlanet : null;
		}
	}

	/// <summary>
	/// The level after the current one in the current world, or null after its last level.
	/// </summary>
	public LevelData NextLevel
	{
		get
		{
			if ( CurrentWorldData == null || CurrentLevelData == null )
			{
				return null;
			}

			int index = CurrentWorldData.levelDatas.IndexOf(CurrentLevelData);
			if ( index < 0 || index+1 >= CurrentWorldData.levelDatas.Count )
			{
				return null;
			}
			return CurrentWorldData.levelDatas[index+1];
		}
	}

	/// <summary>
	/// The main world after the current one when it is unlocked, else null (also for secret
	/// worlds).
	/// </summary>
	public WorldData NextWorld
	{
		get
		{
			if ( CurrentWorldData == null || CurrentWorldData.SecretWorld )
			{
				return null;
			}

			WorldData next = WorldDataFromIndex(CurrentWorldData.World+1);
			return next != null && next.Unlocked ? next : null;
		}
	}

	/// <summary>
	/// Best stars summed over the main worlds; SecretStarsOwned over the secret ones.
	/// </summary>
	public int StarsOwned { get; private set; }

	public int SecretStarsOwned { get; private set; }

	/// <summary>
	/// Set when a level's best time improved; the results screen clears it once shown.
	/// </summary>
	public bool NewHighscoreAchieved { get; set; }

	/// <summary>
	/// Read from the save at start (SetGlobalVolume keeps them there); 0.8 and 1.0 until set.
	/// </summary>
	public float GlobalVolumeMusic { get; set; }

	public float GlobalVolumeEffects { get; set; }

	/// <summary>
	/// Levels are built from their XML in one shared scene instead of a scene per level.
	/// </summary>
	public bool LoadfromXml
	{
		get
		{
			return loadfromXml;
		}
	}

	public bool UserLevelsInMenuEnabled
	{
		get
		{
			return userLevelsInMenuEnabled;
		}
	}

	/// <summary>
	/// The name the player gave (SetName), else this machine's name.
	/// </summary>
	public string DeviceName
	{
		get
		{
			return GameSaver.HasKey(playerNameKey) ? GameSaver.LoadString(playerNameKey) : Environment.MachineName;
		}
	}

	private void Awake ()
	{
		// This Awake takes the place of the base class's, which keeps the object across scenes.
		DontDestroyOnLoad(gameObject);

		GlobalVolumeMusic = GameSaver.HasKey(musicVolumeKey) ? GameSaver.LoadFloat(musicVolumeKey) : 0.8f;
		GlobalVolumeEffects = GameSaver.HasKey(effectsVolumeKey) ? GameSaver.LoadFloat(effectsVolumeKey) : 1.0f;

		LoadWorlds();

		// The world last chosen in world select (saved there), else the first one.
		WorldData selected = WorldDataFromIndex(GameSaver.LoadInt(selectedWorldKey));
		CurrentWorldData = selected != null ? selected : mainWorlds.FirstOrDefault();
		CurrentLevelData = CurrentWorldData != null ? CurrentWorldData.levelDatas.FirstOrDefault() : null;
	}

	/// <summary>
	/// Star-locked levels compare StarsOwned in LoadData, so the totals come first, from the saved
	/// stars; checkIfUnlocked reads the levels' Unlocked flags, so the worlds come last.
	/// </summary>
	private void LoadWorlds ()
	{
		List<WorldData> worlds = Resources.LoadAll<WorldData>(string.Empty).Where(w => ! w.DisableWorld).OrderBy(w => w.World).ToList();
		mainWorlds = worlds.Where(w => ! w.SecretWorld).ToList();
		secretWorlds = worlds.Where(w => w.SecretWorld).ToList();

		StarsOwned = SavedStars(mainWorlds);
		SecretStarsOwned = SavedStars(secretWorlds);

		foreach ( WorldData world in worlds )
		{
			foreach ( LevelData level in world.levelDatas )
			{
				level.LoadData();
			}
		}

		foreach ( WorldData world in worlds )
		{
			world.checkIfUnlocked();
		}

		loaded = true;
	}

	private static int SavedStars ( List<WorldData> worlds )
	{
		GameSaverStorage storage = GameObjectSingleton<GameSaverStorage>.Instance;
		return worlds.SelectMany(w => w.levelDatas).Sum(l => Mathf.Clamp(storage.GetHighestStars(l.World, l.Level, l.SecretLevel), 0, 3));
	}

	/// <summary>
	/// Called when a level's best stars changed. Stars may open star-locked levels and worlds
	/// right away, each telling the player once.
	/// </summary>
	public void CalculateTotalStars ()
	{
		StarsOwned = mainWorlds.Sum(w => w.TotalCurrentWorldStars);

		foreach ( WorldData world in mainWorlds )
		{
			foreach ( LevelData level in world.levelDatas )
			{
				if ( ! level.Unlocked && level.starsNeededToUnlock > 0 && StarsOwned >= level.starsNeededToUnlock )
				{
					level.LoadData();
				}
			}
			world.checkIfUnlocked();
		}
	}

	public void CalculateTotalSecretStars ()
	{
		SecretStarsOwned = secretWorlds.Sum(w => w.TotalCurrentWorldStars);
	}

	/// <summary>
	/// The main world with that number, or null.
	/// </summary>
	public WorldData WorldDataFromIndex ( int world )
	{
		return mainWorlds.FirstOrDefault(w => w.World == world);
	}

	public bool IsWorldUnlocked ( int world )
	{
		WorldData data = WorldDataFromIndex(world);
		return data != null && data.Unlocked;
	}

	public bool IsLevelUnlocked ( int world, int level )
	{
		LevelData data = FindLevel(WorldDataFromIndex(world), level);
		return data != null && data.Unlocked;
	}

	public void SetWorld ( int world )
	{
		SelectWorld(WorldDataFromIndex(world), world);
	}

	public void SetSecretWorld ( int world )
	{
		SelectWorld(secretWorlds.FirstOrDefault(w => w.World == world), world);
	}

	public void SetLevel ( int world, int level )
	{
		SelectLevel(WorldDataFromIndex(world), world, level);
	}

	public void SetSecretLevel ( int world, int level )
	{
		SelectLevel(secretWorlds.FirstOrDefault(w => w.World == world), world, level);
	}

	/// <summary>
	/// The current level stays as it is, so the level select can still mark the last one played.
	/// </summary>
	private void SelectWorld ( WorldData data, int world )
	{
		if ( data == null )
		{
			Debug.LogWarning("There is no world "+world+"; the current world stays.");
			return;
		}
		CurrentWorldData = data;
	}

	/// <summary>
	/// A world or level that does not exist (e.g. one past the world's last level) changes
	/// nothing, so the current level stays playable.
	/// </summary>
	private void SelectLevel ( WorldData data, int world, int level )
	{
		LevelData levelData = FindLevel(data, level);
		if ( levelData == null )
		{
			Debug.LogWarning("There is no level "+world+"-"+level+"; the current level stays.");
			return;
		}
		CurrentWorldData = data;
		CurrentLevelData = levelData;
	}

	private static LevelData FindLevel ( WorldData world, int level )
	{
		return world == null ? null : world.levelDatas.FirstOrDefault(l => l.Level == level);
	}

	/// <summary>
	/// Kept in the save; DeviceName gives it back.
	/// </summary>
	public void SetName ( string name )
	{
		GameSaver.SaveString(playerNameKey, name);
	}

	public void PopupLevelUnlocked ( int world, int level )
	{
		WorldData data = WorldDataFromIndex(world);
		ShowPopup(Loca.Get("warning/level_unlocked"), world+" - "+level, data != null ? data.PlayerPlanet : null);
	}

	public void PopupWorldUnlocked ( int world )
	{
		WorldData data = WorldDataFromIndex(world);
		ShowPopup(Loca.Get("warning/world_unlocked"), data != null ? Loca.Get(data.WorldName) : string.Empty, data != null ? data.PlayerPlanet : null);
	}

	public void PopupSecretWorld ()
	{
		WorldData data = secretWorlds.FirstOrDefault();
		ShowPopup(Loca.Get("warning/secret_world"), data != null ? Loca.Get(data.WorldName) : string.Empty, data != null ? data.PlayerPlanet : null);
	}

	/// <summary>
	/// A message with a confirm button only, on the scene's WarningPrompt; with no prompt in the
	/// scene (e.g. a level started on its own) there is nobody to tell and it is dropped.
	/// </summary>
	private void ShowPopup ( string main, string sub, PlayerData planet )
	{
		if ( FindObjectOfType<WarningPrompt>() == null )
		{
			return;
		}

		WarningPrompt prompt = GameObjectSingleton<WarningPrompt>.Instance;
		prompt.SetText(main, sub, "warning/confirm", string.Empty, false);
		prompt.ShowPrompt(null, planet);
	}
}
