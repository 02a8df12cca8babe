/*
 * Marks every LevelData in Resources unlocked, then saves each one.
 */
using UnityEngine;

public class DebugUnlockAllLevels : MonoBehaviour 
{
	public void UnlockAllLevels ()
	{
		LevelData[] levelDatas = Resources.LoadAll<LevelData>(string.Empty);
		foreach ( LevelData data in levelDatas )
		{
			data.Unlocked = true;
			data.SaveData();
		}
	}
}
