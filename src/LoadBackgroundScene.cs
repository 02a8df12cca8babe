/*
 * On Start, adds the scene named in the inspector on top of the current one, loading it
 * asynchronously.
 */
using UnityEngine;

public class LoadBackgroundScene : MonoBehaviour {

	[SerializeField]
	private string SceneToLoad;

	// Use this for initialization
	void Start () {
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SceneToLoad, UnityEngine.SceneManagement.LoadSceneMode.Additive);
	}
}
