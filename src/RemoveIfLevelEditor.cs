using UnityEngine;


/// <summary>
/// This component removes the gameobject if a <see cref="LevelEditorManager"/> exists
/// </summary>
public class RemoveIfLevelEditor : MonoBehaviour {

	void Awake()
	{
		// DestroyImmediate in Awake removes the object before Start or any Update runs on it.
		LevelEditorManager levelEditor = FindObjectOfType<LevelEditorManager>();

		if(levelEditor != null)
			DestroyImmediate(gameObject);
	}

}
