/*
 * Decides which world and level the running scene represents and makes sure the matching
 * background world scene is loaded. The data comes from the inspector fields, from GameInformation
 * by index, or, when either field is empty, from GameInformation's current world and level.
 * LoadScene records inspector-set data in GameInformation and swaps background scenes through
 * GameLoader. sceneLoaded and secretSceneLoaded remember the loaded background, with 0 meaning
 * none, so repeated calls for the same world do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Syrolin;

public class Level : MonoBehaviour {
    [SerializeField]
    private WorldData worldData;
    [SerializeField]
    private LevelData levelData;
    [InspectorButtonAttribute("RefreshWorld")]
    public bool refreshWorld;

    private int sceneLoaded = 0;
    private bool secretSceneLoaded = false;

    public WorldData GetWorldData {
        get {
            return worldData;
        }
    }

    public LevelData GetLevelData {
        get {
            return levelData;
        }
    }

    /// <summary>
    /// Inspector-button handler. It does nothing outside play mode; otherwise it repeats
    /// LoadScene's background swap for the fields as they currently stand.
    /// </summary>
    private void RefreshWorld() {
        if (Application.isPlaying) {
            if (sceneLoaded != worldData.World || secretSceneLoaded != worldData.SecretWorld) {
                if (sceneLoaded != 0) {
                    GameLoader.UnloadWorldBackground(sceneLoaded, secretSceneLoaded);
                }
                GameLoader.LoadWorldBackground(worldData.World, worldData.SecretWorld);
                if (Game.exists()) {
                } else {
                    Game.loadLevel();
                }
                sceneLoaded = worldData.World;
                secretSceneLoaded = worldData.SecretWorld;
            }
        }
    }

    public void SetLevelDataFromIndex(int world, int level) {
        // Numbers are 1-based, so level 1 reads levelDatas[0]. A world or level of 0 or less skips
        // the lookup and keeps the current fields.
        if (world > 0 && level > 0) {

            worldData = GameObjectSingleton<GameInformation>.Instance.WorldDataFromIndex(world);
            levelData = worldData.levelDatas[level - 1];
        }

        LoadScene();
    }

    private void Awake() {
        LoadScene();
    }

    public void LoadScene() {
        if (worldData != null && levelData != null) {
            if (worldData.SecretWorld) {
                GameObjectSingleton<GameInformation>.Instance.SetSecretLevel(worldData.World, levelData.Level);
            } else {
                GameObjectSingleton<GameInformation>.Instance.SetLevel(worldData.World, levelData.Level);
            }
        }
        else {
            worldData = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData;
            levelData = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData;
        }
        // The secret flag is compared as well, because world 1 and secret world 1 are different
        // scenes. Game.loadLevel runs only when no Game exists yet.
        if (sceneLoaded != worldData.World || secretSceneLoaded != worldData.SecretWorld) {
            if (sceneLoaded != 0) {
                GameLoader.UnloadWorldBackground(sceneLoaded, secretSceneLoaded);
            }
            GameLoader.LoadWorldBackground(worldData.World, worldData.SecretWorld);
            if (Game.exists()) {
            } else {
                Game.loadLevel();
            }
            sceneLoaded = worldData.World;
            secretSceneLoaded = worldData.SecretWorld;
        }
    }
}
