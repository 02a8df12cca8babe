/*
 * Gives three stars to each level of each loaded world and saves each level.
 */
using UnityEngine;
using Syrolin;

public class DebugMillionStars : MonoBehaviour 
{
	public void GiveMillionStars ()
	{
		foreach ( WorldData data in GameObjectSingleton<GameInformation>.Instance.WorldDatas )
		{
			foreach ( LevelData levelData in data.levelDatas )
			{
				levelData.HighestStarsAchieved = 3;
				levelData.SaveData();
			}
		}
	}
}
