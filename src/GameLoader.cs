/*
 * Static helpers that turn world and level numbers into scene names and load those scenes.
 * Background scenes load additively and asynchronously on top of the current scene. Level and
 * world-select loads replace the current scene after storing the choice in GameInformation.
 */
using Syrolin;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour {
    public static void LoadWorldBackground(int world, bool secretWorld = false) {
        // World 2 gives "_WORLD2", or "_SECRETWORLD2" when secret. Unloading builds the same name,
        // so a load and an unload with equal arguments refer to the same scene.
        string scene = (secretWorld) ? "_SECRETWORLD" + world : "_WORLD" + world;
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
    }

    public static void UnloadWorldBackground(int world, bool secretWorld = false) {
        string scene = (secretWorld) ? "_SECRETWORLD" + world : "_WORLD" + world;
        SceneManager.UnloadSceneAsync(scene);
    }

    public static void LoadLevel(int world, int level, bool secretWorld) {
        string scene;
        // When levels come from XML, every level shares the "WORLD_Dynamic" scene and the chosen
        // level is only recorded in GameInformation. Otherwise world 3, level 5 loads "WORLD3 -
        // 5".
        if (GameObjectSingleton<GameInformation>.Instance.LoadfromXml) {
            if (secretWorld) {
                GameObjectSingleton<GameInformation>.Instance.SetSecretLevel(world, level);
            } else {
                GameObjectSingleton<GameInformation>.Instance.SetLevel(world, level);
            }
            scene = "WORLD_Dynamic";
        } else {
            if (secretWorld) {
                scene = "SECRETWORLD" + world + " - " + level;
            } else {
                scene = "WORLD" + world + " - " + level;
            }
        }
        SceneManager.LoadScene(scene);
    }

    public static void LoadWorldSelect(int world, bool secretWorld = false) {
        if (secretWorld) {
            GameObjectSingleton<GameInformation>.Instance.SetSecretWorld(world);
        } else {
            GameObjectSingleton<GameInformation>.Instance.SetWorld(world);
        }
        SceneManager.LoadScene("LevelSelect");
    }
}
