/// <summary>
/// One undoable editor change. Restore puts the level into the state the change made (it runs
/// when the change is queued and on redo); Undo takes it back.
/// </summary>
public abstract class UndoAction
{
	// What was changed, e.g. the piece's editor name.
	public string Context;

	public abstract void Restore();

	public abstract void Undo();
}
