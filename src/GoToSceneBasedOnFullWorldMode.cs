/*
 * Chooses the destination at load time: the regular scene normally, or fullWorldScene while
 * FullWorldModeManager reports full-world mode.
 */
using UnityEngine.SceneManagement;

public class GoToSceneBasedOnFullWorldMode : GoToScene {

    [UnityEngine.SerializeField] private string fullWorldScene;

    protected override void LoadSceneWithSceneManager()
    {
        if (!FullWorldModeManager.Instance.FullWorldMode)
        {
            SceneManager.LoadScene(scene);
        }
        else
        {
            SceneManager.LoadScene(fullWorldScene);
        }
    }
}
