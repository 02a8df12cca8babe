/*
 * Loads a named scene either at once (also on Start when onStart is set) or after a delay matched
 * to the black bar transition. Both paths resume time through a TimeScaleController if one exists.
 * Subclasses choose the scene by overriding LoadSceneWithSceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class GoToScene : MonoBehaviour
{

    [SerializeField] float hideDelay;
    [SerializeField] protected string scene;
    [SerializeField] bool onStart;

    void Start()
    {
        if (onStart)
        {
            LoadSceneImmediately();
        }
    }

    public void LoadScene()
    {
        StartCoroutine(DelayBeforeScene());
    }

    public void LoadSceneImmediately()
    {
        // SceneManager.LoadScene takes effect at the next frame, so the TimeScaleController found
        // below still belongs to the current scene.
        LoadSceneWithSceneManager();

        TimeScaleController timeScaleController = FindObjectOfType<TimeScaleController>();

        if (timeScaleController != null)
        {
            timeScaleController.ResumeTime();
        }
    }

    IEnumerator DelayBeforeScene()
    {
        // Realtime waits let this run while the game is paused; the second wait spans the bar's
        // fade and black hold.
        yield return new WaitForSecondsRealtime(hideDelay);

        BlackBarController blackBar = FindObjectOfType<BlackBarController>();

        yield return new WaitForSecondsRealtime(blackBar.FadeDuration + blackBar.BlackWait);

        TimeScaleController timeScale = FindObjectOfType<TimeScaleController>();

        if (timeScale != null)
        {
            timeScale.ResumeTime();
        }

        LoadSceneWithSceneManager();
    }

    protected virtual void LoadSceneWithSceneManager()
    {
        SceneManager.LoadScene(scene);
    }
}
