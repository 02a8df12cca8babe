/*
 * Destroys the GameInformation object before reloading WorldSelect, so it does not carry over.
 */
using UnityEngine;
using Syrolin;
using UnityEngine.SceneManagement;

public class DebugReloadGame : MonoBehaviour 
{
	public void ReloadGame ()
	{
		DestroyImmediate(GameObjectSingleton<GameInformation>.Instance.gameObject);
		
		SceneManager.LoadScene("WorldSelect");
	}
}
