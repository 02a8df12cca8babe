using UnityEngine;

/// <summary>
/// One piece of a level as XmlSerializer writes it inside LevelXml.Pieces; the public fields are
/// the XML elements. A missing element keeps the default given here.
/// </summary>
[System.Serializable]
public class SaveablePiece
{
	public PieceType pieceType;
	public Vector2 PivotPoint;
	public Vector2 EndPoint;
	public float Rotation;

	// OneWayRotator: turning direction and its bars' local points, in the order of its bars.
	public bool Invert;
	public Vector2[] BarPivotPoints;
	public Vector2[] BarEndPoints;

	// Settings of interactable elements, as the level editor's panels edit them.
	public float Speed = 1f;
	public float Snapback = 1f;
	public float PressedTime = 1f;
	public float ReleasedTime = 1f;
	public float TimeOffset;
	public bool Automated;
	public int ButtonChannel;
	public float AdditionalEulers;
	public float Distance;
	public float Size;

	// The movement curve's keys; none keeps the prefab's curve.
	public Keyframe[] Curve;
}
