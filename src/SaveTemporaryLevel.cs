/*
 * Stores the current level as a temporary user level named "Temp". It makes sure the Temp world
 * exists, deletes any earlier Temp.xml, then waits one frame before creating the level again.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SaveTemporaryLevel : MonoBehaviour {

	public void Save()
	{
		StartCoroutine (DeleteThenSave());
	}

	IEnumerator DeleteThenSave()
	{
		Syrolin.GameObjectSingleton<UserLevelLoader>.Instance.CreateUserWorld ("Temp");

		var sl = System.IO.Path.DirectorySeparatorChar;
		string fullPathName = XmlUtility.userDataPath + sl + "UserLevels" + sl + "Temp" + sl + "Temp.xml";
		Debug.Log ("Deleting file at " + fullPathName);
		File.Delete (fullPathName);
		yield return null;

		Syrolin.GameObjectSingleton<UserLevelLoader>.Instance.CreateUserLevel ("Temp", "Temp");

	}
}
