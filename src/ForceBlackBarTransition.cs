/*
 * Triggers the black bar after a configurable delay. ShowBar passes false and HideBar passes true
 * to the first BlackBarController found, each after its own delay.
 */
using System.Collections;
using UnityEngine;


public class ForceBlackBarTransition : MonoBehaviour
{

    [SerializeField] float showDelay;
    [SerializeField] float hideDelay;

    public void ShowBar()
    {
        StartCoroutine(DelayBeforeShow());
    }

    public void HideBar()
    {
        StartCoroutine(DelayBeforeHide());
    }

    IEnumerator DelayBeforeShow()
    {
        // Realtime waits keep counting even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(showDelay);

        BlackBarController blackBar = FindObjectOfType<BlackBarController>();
        blackBar.Show(false);
    }

    IEnumerator DelayBeforeHide()
    {
        yield return new WaitForSecondsRealtime(hideDelay);

        BlackBarController blackBar = FindObjectOfType<BlackBarController>();
        blackBar.Show(true);
    }
}
