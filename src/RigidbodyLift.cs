/*
 * Pushes the lift's rigidbody along the lift's own right axis. When progress changes, it measures
 * how far the lift is from the point that progress picks between its start and the target. It then
 * moves that distance forward if activated or backward otherwise.
 */
using UnityEngine;

public class RigidbodyLift : AbstractInteractableLevelElement
{
	public Transform lift;

	public Transform target;

	private float oldProgress;

	private Rigidbody2D rigidbody;

	private Vector3 actualPosition;

	private Vector3 initalLiftPosition;

	private void Start()
	{
		initalLiftPosition = lift.position;
		rigidbody = lift.GetComponent<Rigidbody2D>();
	}

	public override void Recalculate()
	{
		Debug.LogError("didnt recalculate");
	}

	protected override void elementUpdates()
	{
		float progress = base.Progress;
		// Unchanged progress leaves the body where it is. For example, at progress 0.5 with the
		// lift 2 units from that point, it shifts 2 units along its right axis.
		if (progress != oldProgress)
		{
			actualPosition = Vector3.Lerp(initalLiftPosition, target.position, progress);
			float distance = Vector3.Distance(lift.position, actualPosition);
			if (base.Activated)
			{
				rigidbody.MovePosition(lift.position + lift.right * distance);
			}
			else
			{
				rigidbody.MovePosition(lift.position - lift.right * distance);
			}
			oldProgress = progress;
		}
	}
}
