/*
 * Reloads the level the player is in, once the black bar transition has had time to run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class GoToCurrentLevel : MonoBehaviour
{

    [SerializeField] float hideDelay;

    public void LoadScene()
    {
        StartCoroutine(DelayBeforeScene());
    }

    IEnumerator DelayBeforeScene()
    {
        yield return new WaitForSeconds(hideDelay);

        BlackBarController blackBar = FindObjectOfType<BlackBarController>();

        // The total wait is hideDelay plus the bar's fade and black hold, e.g. 0.2 + 0.5 + 0.3 =
        // 1.0 seconds. These are scaled seconds, so they do not advance while Time.timeScale is
        // zero.
        yield return new WaitForSeconds(blackBar.FadeDuration + blackBar.BlackWait);

        GameInformation gameInfo = GameInformation.Instance;
        GameLoader.LoadLevel(gameInfo.CurrentWorldData.World, gameInfo.CurrentLevelData.Level, gameInfo.CurrentWorldData.SecretWorld);
    }
}
