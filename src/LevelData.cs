/*
 * Asset for one level, holding its star time thresholds and, at runtime, its progress. Setting
 * RecentTimeAchieved runs calculateTimes, which updates the best time and stars, asks
 * GameInformation to recompute totals and saves. Progress is stored through GameSaverStorage under
 * world, level and secret flag. LoadData reads it back and decides whether the level is unlocked.
 */
using UnityEngine;
using Syrolin;

[CreateAssetMenu (fileName = "WORLDx - x", menuName = "LevelData", order = 1)]
public class LevelData : ScriptableObject 
{
	public bool SecretLevel;
	public bool CutsceneAfterLevel = false;
	public LevelXml levelXml;

	[Header("Stars (optional)")]
	public int starsNeededToUnlock = 0;

	[Header("Level number")]
	public int World;
	public int Level;

	[InspectorButton("AutoFill")]
	public bool autoFill;

	[Header("Saved asset")]
	public TextAsset XmlTextAsset;

	[Header("Star breakpoints")]
	public  float FirstStarTimeNeeded = 20;
	public float SecondStarTimeNeeded = 15;
	public float ThirdStarTimeNeeded  = 10;

	float recentTimeAchieved;

	[InspectorButton("FindTextAsset")]
	public bool findTextAsset;

	private string textPrefix = string.Empty;

	private void AutoFill ()
	{
	}

	public string GenerateLeaderboardName
	{
		get 
		{
			// A secret world 2 level 5 ends in sec_2_5; a normal one ends in 2_5.
			string mode = SecretLevel ? "sec_": string.Empty;
			return "com.syrolin.tinyplanet.lead."+mode+this.World+"_"+this.Level;
		}
	}

	public int HighestStarsAchieved
	{
		get;
		set;
	}

	public bool Unlocked
	{
		get;
		set;
	}

	public float FastestTimeAchieved
	{
		get; 
		set;
	}

	public float RecentTimeAchieved
	{
		get
		{
			return recentTimeAchieved;
		}
		set
		{
			recentTimeAchieved = value;

			calculateTimes();
		}
	}

	public int RecentStarsAchieved
	{
		get;
		set;
	}	

	private string levelNameKey
	{
		get
		{
			return textPrefix+"World"+this.World+"-"+this.Level;
		}
	}

	private void FindTextAsset ()
	{
	}

	private void calculateTimes ()
	{
		// A best time of 0 means never finished, so any time replaces it; the highscore flag is
		// set only when a real earlier time is beaten.
		if ( recentTimeAchieved < FastestTimeAchieved || FastestTimeAchieved == 0 ) 
		{
			if ( FastestTimeAchieved != 0 )
			{
				GameObjectSingleton<GameInformation>.Instance.NewHighscoreAchieved = true;
			}

			FastestTimeAchieved = recentTimeAchieved;
			HighestStarsAchieved = calculateStars(FastestTimeAchieved);

			if ( SecretLevel )
			{
				GameObjectSingleton<GameInformation>.Instance.CalculateTotalSecretStars();
			}
			else
			{
				GameObjectSingleton<GameInformation>.Instance.CalculateTotalStars();
			}
		}

		// Recent stars are recomputed and saved on every run, even when the time is not a new
		// best.
		RecentStarsAchieved = calculateStars(recentTimeAchieved);
		SaveData();
	}

	/// <summary>
	/// Uses strict less-than; with 15/10 thresholds, 9.9 gives 3, 10 gives 2 and 15 gives 1.
	/// FirstStarTimeNeeded is not read, so any finish earns at least one star.
	/// </summary>
	private int calculateStars ( float time )
	{
		int stars;
		if ( time < ThirdStarTimeNeeded ) 
		{
			stars = 3;
		}
		else if ( time < SecondStarTimeNeeded ) 
		{
			stars = 2;
		}
		else 
		{
			stars = 1;
		}
		return stars;
	}
	
	private void OnEnable ()
	{
		if ( SecretLevel )
		{
			// The prefix keeps secret and normal levels with the same numbers apart in
			// levelNameKey.
			textPrefix = "secret";
		}
		else
		{
			textPrefix = string.Empty;
		}
	}

	public void SaveData ()
	{
		GameObjectSingleton<GameSaverStorage>.Instance.SetBestTime(World, Level, SecretLevel, FastestTimeAchieved);
		GameObjectSingleton<GameSaverStorage>.Instance.SetHighestStars(World, Level, SecretLevel, HighestStarsAchieved);
		GameObjectSingleton<GameSaverStorage>.Instance.SaveData();
	}

	public void LoadData ()
	{
		// Resets first so no value from an earlier load survives.
		FastestTimeAchieved = 0;
		HighestStarsAchieved = 0;
		Unlocked = false;
		
		HighestStarsAchieved = Mathf.Clamp(GameObjectSingleton<GameSaverStorage>.Instance.GetHighestStars(World, Level, SecretLevel), 0, 3);
		FastestTimeAchieved  = GameObjectSingleton<GameSaverStorage>.Instance.GetBestTime(World, Level, SecretLevel);

		string reserv = levelNameKey+"IssUnlocked";		
		// Star-gated levels unlock from StarsOwned at call time; the popup appears only if storage
		// did not already have the level unlocked.
		if ( starsNeededToUnlock > 0 )
		{
			bool alreadyUnlocked = GameObjectSingleton<GameSaverStorage>.Instance.IsLevelUnlocked(World, Level, SecretLevel);

			Unlocked = GameObjectSingleton<GameInformation>.Instance.StarsOwned >= starsNeededToUnlock;
			if ( Unlocked ) 
			{
				if ( ! alreadyUnlocked )
				{
					GameObjectSingleton<GameInformation>.Instance.PopupLevelUnlocked(World, Level);
				}
				SaveData();
			}
		}
		else
		{
			Unlocked = GameObjectSingleton<GameSaverStorage>.Instance.IsLevelUnlocked(World, Level, SecretLevel);
		}

		// Level 1 and secret levels always end up unlocked and are written as unlocked, whatever
		// came before.
		if ( Level == 1 || SecretLevel ) 
		{						
			Unlocked = true;
			GameObjectSingleton<GameSaverStorage>.Instance.UnlockLevel(World, Level, SecretLevel);
		}
	}
}
