/*
 * Rebuilds each WorldData's level list from all LevelData assets in Resources whose World matches,
 * in load order, secret and normal levels together.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class DebugFindAllLevels : MonoBehaviour 
{
	public void FindAllLevels ()
	{
		var worldDatas = Resources.LoadAll<WorldData>(string.Empty);
		var levelDatas = Resources.LoadAll<LevelData>(string.Empty);

		foreach ( WorldData worldData in worldDatas )
		{
			worldData.levelDatas = levelDatas.Where(t => t.World == worldData.World).ToList();
		}
	}
}
