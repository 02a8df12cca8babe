/*
 * Builds the level-select screen for the current world once data is found. It shows the world's
 * planet face and localized name, then creates one button per level entry under this transform,
 * either open or locked, and gives UI selection to one of them. Each button is set up through
 * LevelButton.CreateButton, and a coroutine then flattens the z position of every child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrolin;
using UnityEngine.UI;

public class LevelSelectConstructor : AbstractDataDependantConstructor {

	[SerializeField]
	Text worldTitle;

	[SerializeField]
	FaceConstructor planetFace;

	[SerializeField]
	GameObject levelButtonPrefab;

	[SerializeField]
	GameObject lockedLevelPrefab;

	public override void DataWasFound () {
		WorldData data = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData;

		planetFace.PlaceFace(data.PlayerPlanet);

		int world = data.World;
		string worldName = Loca.Get(data.WorldName);
		worldTitle.text = worldName;

		bool foundSelectedButton = false;

		foreach ( LevelData level in data.levelDatas ){

			int levelNumber = level.Level;

			GameObject buttonObject;

			bool isLocked = false;

			// Secret levels are never shown as locked here; only regular levels consult
			// IsLevelUnlocked.
			if(!level.SecretLevel)
				if( !GameObjectSingleton<GameInformation>.Instance.IsLevelUnlocked(world, levelNumber) )
					isLocked = true;

			if( !isLocked ){
				buttonObject = Instantiate(levelButtonPrefab, Vector3.zero, Quaternion.identity, transform);
				buttonObject.GetComponentInChildren<ButtonStarsConstructor>().setStars(level.HighestStarsAchieved, level.SecretLevel);

			} else {
				buttonObject = Instantiate(lockedLevelPrefab, Vector3.zero, Quaternion.identity, transform);
				// The star requirement is shown only when positive; a level locked with
				// starsNeededToUnlock of 0 keeps the plain locked prefab.
				if(level.starsNeededToUnlock > 0)
					buttonObject.GetComponent<LockedByStars>().SetLockedStars(level.starsNeededToUnlock);
			}
			buttonObject.GetComponent<LevelButton>().CreateButton(world, levelNumber, level.SecretLevel);

			buttonObject.name = "level button - " + levelNumber;
			Button button = buttonObject.GetComponent<Button>();
			// If the last played level is in this world, the button whose level number matches it
			// is selected; otherwise the first button created is selected, and later ones are
			// skipped by the flag.
			if( GameObjectSingleton<GameInformation>.Instance.CurrentLevelData != null && GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.World == world ){
				if( GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.Level == level.Level ){
					button.Select();
					foundSelectedButton = true;
				}
			} else {
				if(!foundSelectedButton){
					button.Select();
					foundSelectedButton = true;
				}
			}
			StartCoroutine(SetCorrectZAxis());
		}
	}

	// Sets all the childs of the container to 0
	IEnumerator SetCorrectZAxis() {
		yield return 0;
		foreach(Transform child in transform) {
			child.position = new Vector2(child.position.x, child.position.y);
		}
	}
}
