/*
 * While activated, turns its child rigidbody, or its own transform when it is not rigidbody based,
 * in one direction. The spin direction and the bar points are saved to and loaded from the level's
 * XML pieces. Reset returns the rotation to zero.
 */
using UnityEngine;

public class OneWayRotator : AbstractInteractableLevelElement
{
	private Rigidbody2D myRigidbody;

	private Vector3 localRotation;

	private float originalRotation;

	public Bar[] bars;

	public float direction = -1f;

	public override SaveablePiece GetXmlPiece()
	{
		piece = base.GetXmlPiece();
		// Only the sign is saved. On load, Invert gives -1 and otherwise +1, so a direction of -2
		// comes back as -1.
		piece.Invert = ((direction < 0f) ? true : false);
		piece.BarPivotPoints = new Vector2[bars.Length];
		piece.BarEndPoints = new Vector2[bars.Length];
		for (int i = 0; i < bars.Length; i++)
		{
			piece.BarPivotPoints[i] = bars[i].transform.localPosition;
			piece.BarEndPoints[i] = bars[i].EndPoint.localPosition;
		}
		return piece;
	}

	public override void ApplyXmlPiece(SaveablePiece piece)
	{
		base.ApplyXmlPiece(piece);
		direction = ((!piece.Invert) ? 1 : (-1));
		// Loading expects the piece to have at least as many bar points as this rotator has bars.
		for (int i = 0; i < bars.Length; i++)
		{
			bars[i].transform.localPosition = piece.BarPivotPoints[i];
			bars[i].EndPoint.localPosition = piece.BarEndPoints[i];
		}
	}

	protected override void GameReset()
	{
		base.GameReset();
		localRotation = Vector3.zero;
		myRigidbody.transform.localEulerAngles = localRotation;
	}

	private void Start()
	{
		myRigidbody = GetComponentInChildren<Rigidbody2D>();
		Recalculate();
		pressedWaitTime = 1000f;
	}

	public override void Recalculate()
	{
		base.Recalculate();
	}

	protected override void ResetElement()
	{
		base.ResetElement();
		myRigidbody = GetComponentInChildren<Rigidbody2D>();
		localRotation = Vector3.zero;
		myRigidbody.transform.localEulerAngles = localRotation;
	}

	protected override void elementUpdates()
	{
		if (base.Activated)
		{
			if (base.RigidbodyBased)
			{
				// The angle builds up relative to the parent at speed × 100 degrees per second.
				// For example, speed 0.5 with a fixedDeltaTime of 0.02 adds 1 degree per call. The
				// parent's z angle is then added to give the world angle that MoveRotation takes.
				localRotation.z += direction * speed * Time.fixedDeltaTime * 100f;
				Vector3 worldRotation = localRotation;
				worldRotation.z += base.transform.eulerAngles.z;
				myRigidbody.MoveRotation(worldRotation.z);
			}
			else
			{
				trans().Rotate(Vector3.forward * direction * speed * Time.fixedDeltaTime * 100f);
			}
		}
	}
}
