using UnityEngine;

/// <summary>
/// A drawn bar with its two handles: undo hides them, redo puts them back from start to end.
/// </summary>
public class DrewLineAction : UndoAction
{
	private readonly Vector3 startPoint;
	private readonly Vector3 endPoint;
	private readonly Transform bar;
	private readonly Transform startNode;
	private readonly Transform endNode;

	public DrewLineAction(Vector3 startPoint, Vector3 endPoint, Transform bar, Transform startNode, Transform endNode)
	{
		this.startPoint = startPoint;
		this.endPoint = endPoint;
		this.bar = bar;
		this.startNode = startNode;
		this.endNode = endNode;
	}

	public override void Restore()
	{
		SetActive(true);
		bar.position = startPoint;
		bar.GetComponent<Bar>().EndPoint.position = endPoint;
		startNode.position = startPoint;
		endNode.position = endPoint;
	}

	public override void Undo()
	{
		SetActive(false);
	}

	private void SetActive(bool state)
	{
		bar.gameObject.SetActive(state);
		startNode.gameObject.SetActive(state);
		endNode.gameObject.SetActive(state);
	}
}
