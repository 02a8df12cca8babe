/*
 * Base for the level-editor property panels. Each subclass ties one float property of the selected
 * EditableElement to UI controls and reports through IsActive whether the element supports that
 * property. Edits are recorded as undo actions. Start caches the selection and undo managers, so
 * members that use those managers only work after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractSetterPanel : MonoBehaviour {

    public EditableElement Element;
    protected bool initialized;

    protected LevelEditorSelectionManager levelEditorSelectionManager;
    private LevelEditorUndoManager levelEditorUndoManager;

    public abstract string ModifiedNameString { get; }
    protected abstract float minValue { get; }
    protected abstract float maxValue { get; }

    protected virtual void Start() {
        levelEditorSelectionManager = FindObjectOfType<LevelEditorSelectionManager>();
        levelEditorUndoManager = FindObjectOfType<LevelEditorUndoManager>();
    }

    protected abstract void SetContextualValue(float val);
    protected abstract float propertyToRead { get; }

    public abstract bool IsActive { get; }
    public abstract void GrabValues();
    public abstract void SetValue(float val);
    public abstract void SetValueToElement(float val, EditableElement elem);

    /// <summary>
    /// Builds the undo record from the new and the previous value and labels it with the panel's
    /// ModifiedNameString. If the element has an EditorPieceName, the record also gets the piece
    /// name. The record is queued and then Restore is called on it. Element must already be set.
    /// </summary>
    public void CreateUndoQueueAction(AbstractSetterPanel panel, float value, float originalValue) {
        ModifyFloatPropertyAction action = new ModifyFloatPropertyAction(Element, panel, value, originalValue);
        action.baseContext = panel.ModifiedNameString;

        EditorPieceName editorPieceName = Element.GetComponent<EditorPieceName>();
        if (editorPieceName != null) {
            action.Context = editorPieceName.PieceName;
        }

        levelEditorUndoManager.QueueAction(action);
        action.Restore();
    }

}
