using UnityEngine;

/// <summary>
/// A placed element and its handle: undo hides both, redo shows them again.
/// </summary>
public class PlaceGenericPrefabAction : UndoAction
{
	private readonly Transform placed;
	private readonly Transform node;

	public PlaceGenericPrefabAction(Transform placed, Transform node)
	{
		this.placed = placed;
		this.node = node;
	}

	public override void Restore()
	{
		placed.gameObject.SetActive(true);
		node.gameObject.SetActive(true);
	}

	public override void Undo()
	{
		placed.gameObject.SetActive(false);
		node.gameObject.SetActive(false);
	}
}
