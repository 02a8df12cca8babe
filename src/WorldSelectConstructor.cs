/*
 * Builds the world-select screen once data is found. For each entry in worldDatas it creates
 * either an open world button showing the planet face or a locked world prefab, marking bonus
 * worlds on either kind. When user levels are enabled in the menu, it also adds a button for each
 * user world from the scene's UserLevelLoader, labeled with that world's name.
 */
using UnityEngine;
using System.Collections;
using Syrolin;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldSelectConstructor : AbstractDataDependantConstructor {

	[SerializeField]
    GameObject worldButtonPrefab;

	[SerializeField]
	GameObject lockedWorldPrefab;

	public override void DataWasFound () {
		foreach ( WorldData worldData in worldDatas ){

            // Called on each world before IsWorldUnlocked is consulted for it.
            worldData.checkIfUnlocked();

			int worldIndex = worldData.World;
			GameObject worldButtonObject;

			if ( GameObjectSingleton<GameInformation>.Instance.IsWorldUnlocked(worldIndex) ){
				worldButtonObject = Instantiate(worldButtonPrefab, worldButtonPrefab.transform.position, Quaternion.identity, transform);
			    worldButtonObject.GetComponent<WorldButton>().CreateButton(worldIndex, worldData.BonusWorld);
				worldButtonObject.GetComponentInChildren<FaceConstructor>().PlaceFace(worldData.PlayerPlanet);

			} else {
				worldButtonObject = Instantiate(lockedWorldPrefab, Vector3.zero, Quaternion.identity, transform);
                if (worldData.BonusWorld)
                {
                    worldButtonObject.GetComponent<BonusWorld>().Activate();
                }
			}
			StartCoroutine( SetCorrectZAxis() );
		}

	    if (GameObjectSingleton<GameInformation>.Instance.UserLevelsInMenuEnabled)
	    {
	        var loader = FindObjectOfType<UserLevelLoader>();
	        foreach (var userWorld in loader.UserWorlds)
	        {
                var worldButtonObject = Instantiate(worldButtonPrefab, worldButtonPrefab.transform.position, Quaternion.identity, transform);
	            var worldButton = worldButtonObject.GetComponent<WorldButton>();
	            worldButton.CreateButton(userWorld);

				worldButtonObject.GetComponentInChildren<Text> ().text = userWorld.name;

                StartCoroutine(SetCorrectZAxis());
	        }
	    }
	}

	// Sets all the childs of the container to 0
	IEnumerator SetCorrectZAxis() {
		// Waits one frame so that every button created in DataWasFound exists; assigning a Vector2
		// drops z. One copy starts per button, and each copy flattens all children.
		yield return 0;
		foreach(Transform child in transform) {
			child.position = new Vector2(child.position.x, child.position.y);
		}
	}
}
