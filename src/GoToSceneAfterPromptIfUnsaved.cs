/*
 * Level editor variant: asks for confirmation only when LevelEditorManager reports unsaved
 * changes, otherwise leaves at once. It always clears Game.instance.CurrentlyEditing before
 * loading.
 */
using UnityEngine;

public class GoToSceneAfterPromptIfUnsaved : GoToSceneAfterPrompt {

    public override void ShowPrompt()
    {
        LevelEditorManager manager = FindObjectOfType<LevelEditorManager>();

        if (manager.UnsavedChanged)
        {
            base.ShowPrompt();
        }
        else
        {
            LoadEverything();
        }
    }

    protected override void LoadEverything()
    {
        Game.instance.CurrentlyEditing = false;
        base.LoadEverything();
    }
}
