/// <summary>
/// A turn of an element with its rotation handle.
/// </summary>
public class RotateGenericNodeAction : UndoAction
{
	private readonly RotationNode node;
	private readonly float oldRotation;
	private readonly float newRotation;

	public RotateGenericNodeAction(RotationNode node, float oldRotation, float newRotation)
	{
		this.node = node;
		this.oldRotation = oldRotation;
		this.newRotation = newRotation;
	}

	public override void Restore()
	{
		node.Rotation = newRotation;
	}

	public override void Undo()
	{
		node.Rotation = oldRotation;
	}
}
