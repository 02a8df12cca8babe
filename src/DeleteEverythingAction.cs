using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clearing the level: the pieces and handles are hidden, and undo shows again those that were
/// shown.
/// </summary>
public class DeleteEverythingAction : UndoAction
{
	private readonly List<Transform> transforms;
	private readonly List<Transform> cleared = new List<Transform>();

	public DeleteEverythingAction(List<Transform> transforms)
	{
		this.transforms = transforms;
	}

	public override void Restore()
	{
		cleared.Clear();
		foreach ( Transform piece in transforms )
		{
			// Pieces already hidden by an undo stay out of this clear.
			if ( piece != null && piece.gameObject.activeSelf )
			{
				cleared.Add(piece);
				piece.gameObject.SetActive(false);
			}
		}
	}

	public override void Undo()
	{
		foreach ( Transform piece in cleared )
		{
			if ( piece != null )
			{
				piece.gameObject.SetActive(true);
			}
		}
	}
}
