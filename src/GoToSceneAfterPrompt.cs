/*
 * Adds a confirmation step before the scene load. The shared WarningPrompt shows the configured
 * text keys, and only confirming runs LoadEverything, which can start the black bar transition
 * before the delayed load.
 */
using UnityEngine;
using Syrolin;

public class GoToSceneAfterPrompt : GoToScene {

    [SerializeField] protected bool forceBlackBarTransition = true;
    [SerializeField] private string promptMainText = "are_you_sure";
    [SerializeField] private string promptSubText = "something_will_happen";

    public virtual void ShowPrompt()
    {
        
        GameObjectSingleton<WarningPrompt>.Instance.SetText(promptMainText, promptSubText, true);

        System.Action eventWhenConfirmed = delegate
        {
            LoadEverything();
        };

        GameObjectSingleton<WarningPrompt>.Instance.ShowPrompt(eventWhenConfirmed, null);
    }

    protected virtual void LoadEverything()
    {
        if (forceBlackBarTransition)
        {
            // While this flag is set, a ForceBlackBarTransition is expected on the same
            // GameObject.
            GetComponent<ForceBlackBarTransition>().HideBar();
        }

        LoadScene();
    }
}
