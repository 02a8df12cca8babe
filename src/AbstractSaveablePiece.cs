using UnityEngine;

/// <summary>
/// A level piece that can be written into a level's XML and rebuilt from it.
/// </summary>
public abstract class AbstractSaveablePiece : MonoBehaviour
{
	[SerializeField]
	private PieceType pieceType;

	/// <summary>
	/// Stores the piece's type, position and z rotation.
	/// </summary>
	public virtual SaveablePiece GetXmlPiece()
	{
		return new SaveablePiece { pieceType = pieceType, PivotPoint = transform.position, Rotation = transform.eulerAngles.z };
	}

	public virtual void ApplyXmlPiece(SaveablePiece piece)
	{
		transform.position = new Vector3(piece.PivotPoint.x, piece.PivotPoint.y, transform.position.z);
		transform.eulerAngles = new Vector3(0f, 0f, piece.Rotation);
	}
}
