/*
 * Wipes progress after a yes on the shared WarningPrompt. It resets each loaded level's stars,
 * best time and unlock flag in memory, then clears and saves the encrypted save file and quits.
 */
using System.Collections.Generic;
using UnityEngine;
using Syrolin;

public class DebugDeletePlayerPrefs : MonoBehaviour 
{
	[SerializeField]
    private List<string> objectsToDestroy;
	
	[SerializeField]
	private string promptMainText = "are_you_sure";
	[SerializeField]
	private string promptSubText = "something_will_happen";
	
	public void DeleteAll () 
	{
		foreach ( WorldData worldData in GameObjectSingleton<GameInformation>.Instance.WorldDatas )
		{
			foreach ( LevelData levelData in worldData.levelDatas )
			{
				levelData.HighestStarsAchieved = 0;
				levelData.FastestTimeAchieved = 0;
				levelData.Unlocked = false;
			}
		}
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.DeleteAll();
        SYMETRO.SaveX.SaveFactory.CryptedSaveFile.Save();
		// In the editor Application.Quit has no effect.
		Application.Quit();
	}

	public virtual void ShowPrompt ()
	{
		GameObjectSingleton<WarningPrompt>.Instance.SetText(promptMainText, promptSubText, true);

		System.Action yesAction = () => 
		{
			DeleteAll();
		};

		// No action is given for declining, so "no" only closes the prompt.
		GameObjectSingleton<WarningPrompt>.Instance.ShowPrompt(yesAction, null);
	}
}
