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
		float num = base.Progress;
		// The lift only moves when progress changes, which avoids a push on every frame.
		if (num != oldProgress)
		{
			actualPosition = Vector3.Lerp(initalLiftPosition, target.position, num);
			// Only the distance is used, so the move runs along lift.right, forward when activated
			// and backward when not, and not straight toward the target.
			float num2 = Vector3.Distance(lift.position, actualPosition);
			if (base.Activated)
			{
				rigidbody.MovePosition(lift.position + lift.right * num2);
			}
			else
			{
				rigidbody.MovePosition(lift.position - lift.right * num2);
			}
			oldProgress = num;
		}
	}
}
