/*
 * Moves and turns the lift from its starting pose toward the target's pose in proportion to the
 * element's progress. For example, progress 0.5 puts it halfway.
 */
using UnityEngine;

public class Lift : AbstractInteractableLevelElement
{
	public Transform lift;

	public Transform target;

	private Vector3 initalLiftPosition;

	private Quaternion initalLiftRotation;

	public override void Recalculate()
	{
		Debug.LogError("didnt recalculate");
	}

	private void Start()
	{
		initalLiftPosition = lift.position;
		initalLiftRotation = lift.rotation;
	}

	protected override void elementUpdates()
	{
		lift.rotation = Quaternion.Lerp(initalLiftRotation, target.rotation, base.Progress);
		lift.position = Vector3.Lerp(initalLiftPosition, target.position, base.Progress);
	}
}
