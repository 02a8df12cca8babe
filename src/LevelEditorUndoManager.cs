using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the editor's changes for undo and redo (the toolbar's undo and redo buttons call Undo and
/// Redo). Every change leaves the level unsaved and no longer approved.
/// </summary>
public class LevelEditorUndoManager : MonoBehaviour
{
	private readonly Stack<UndoAction> undoActions = new Stack<UndoAction>();
	private readonly Stack<UndoAction> redoActions = new Stack<UndoAction>();

	/// <summary>
	/// A new change drops the changes that were undone.
	/// </summary>
	public void QueueAction(UndoAction action)
	{
		undoActions.Push(action);
		redoActions.Clear();
		LevelChanged();
	}

	public void Undo()
	{
		if ( undoActions.Count == 0 )
		{
			return;
		}
		UndoAction action = undoActions.Pop();
		action.Undo();
		redoActions.Push(action);
		LevelChanged();
		RefreshSelection();
	}

	public void Redo()
	{
		if ( redoActions.Count == 0 )
		{
			return;
		}
		UndoAction action = redoActions.Pop();
		action.Restore();
		undoActions.Push(action);
		LevelChanged();
		RefreshSelection();
	}

	private void LevelChanged()
	{
		LevelEditorManager manager = GetComponent<LevelEditorManager>();
		if ( manager != null )
		{
			manager.UnsavedChanged = true;
			manager.ApprovedLevel = false;
		}
	}

	/// <summary>
	/// Announces the selection again so the setter panels show the restored values.
	/// </summary>
	private void RefreshSelection()
	{
		LevelEditorSelectionManager selection = GetComponent<LevelEditorSelectionManager>();
		if ( selection != null && selection.SelectedNode != null )
		{
			selection.SelectSelectionNodeFromTransform(selection.SelectedNode.transform);
		}
	}
}
