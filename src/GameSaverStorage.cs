using UnityEngine;
using Syrolin;
using SYMETRO.SaveX;

/// <summary>
/// Each level's saved best time, highest stars and unlock flag, kept through GameSaver under keys
/// like LevelData's own ("World1-2", "secretWorld3-1") behind the two-player Modifier, so each
/// mode has its own progress. A level never played reads as 0 and locked.
/// </summary>
public class GameSaverStorage : GameObjectSingleton<GameSaverStorage>
{
	public float GetBestTime ( int world, int level, bool secret )
	{
		return GameSaver.LoadFloat(LevelKey(world, level, secret)+"BestTime");
	}

	public void SetBestTime ( int world, int level, bool secret, float time )
	{
		GameSaver.SaveFloat(LevelKey(world, level, secret)+"BestTime", time);
	}

	public int GetHighestStars ( int world, int level, bool secret )
	{
		return GameSaver.LoadInt(LevelKey(world, level, secret)+"HighestStars");
	}

	public void SetHighestStars ( int world, int level, bool secret, int stars )
	{
		GameSaver.SaveInt(LevelKey(world, level, secret)+"HighestStars", stars);
	}

	public bool IsLevelUnlocked ( int world, int level, bool secret )
	{
		return GameSaver.LoadBool(LevelKey(world, level, secret)+"IssUnlocked");
	}

	public void UnlockLevel ( int world, int level, bool secret )
	{
		GameSaver.SaveBool(LevelKey(world, level, secret)+"IssUnlocked", true);
	}

	/// <summary>
	/// Callers open a level by setting its Unlocked flag and then saving (the next level after a
	/// win, a level reached by stars, the debug unlock), so every unlocked level is written before
	/// the file is requested; a flag is never taken back here.
	/// </summary>
	public void SaveData ()
	{
		foreach ( LevelData data in Resources.LoadAll<LevelData>(string.Empty) )
		{
			if ( data.Unlocked && ! IsLevelUnlocked(data.World, data.Level, data.SecretLevel) )
			{
				UnlockLevel(data.World, data.Level, data.SecretLevel);
			}
		}

		SaveFactory.BatchSaver.RequestSave();
	}

	private static string LevelKey ( int world, int level, bool secret )
	{
		string prefix = secret ? "secret" : string.Empty;
		return GameObjectSingleton<TwoPlayerManager>.Instance.Modifier+prefix+"World"+world+"-"+level;
	}
}
