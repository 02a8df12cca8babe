/*
 * Loads the background scene "_WORLD" plus the world number additively and asynchronously.
 */
using UnityEngine;

public class World : MonoBehaviour {
	public static void loadWorld (int world) {
		  string sceneName = "_WORLD" + world;
		  Application.LoadLevelAdditiveAsync(sceneName);
	}
}
