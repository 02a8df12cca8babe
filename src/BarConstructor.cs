/*
 * Draws a wire through a list of rivet transforms and builds a matching polygon collider around
 * it. GenerateLine copies the rivets' local x and y into pivotPoints and passes them to the
 * LineRenderer at a fixed zDepth. GeneratePolygonCollider then walks consecutive point pairs and
 * offsets each point by half the wire width to both sides. It joins those sides into one outline.
 * Start runs the two in that order, because the collider reads the pivotPoints and polygonCollider
 * that GenerateLine sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Syrolin;

public class BarConstructor : MonoBehaviour {

    [SerializeField]
    private List<Transform> rivets;

    [InspectorButton("GenerateLine")]
    public bool clickMe;

    private List<Vector2> pivotPoints;
    private Vector3[] points3D;

    private LineRenderer lineRenderer;
    private PolygonCollider2D polygonCollider;

    /// <summary>
    /// Angle of the previous segment, kept so the offset at a joint can be the average of both
    /// segments.
    /// </summary>
    private float lastAngle;

    [SerializeField]
    private float zDepth;

    [SerializeField]
    private float wireWidth;

    /// <summary>
    /// Outline with bottom points inserted at the front and top points appended, so it runs along
    /// one side and back along the other; it is not cleared between calls.
    /// </summary>
    private List<Vector2> edgePoints = new List<Vector2>();

    public List<Transform> Rivets
    {
        get {
            return rivets;
        }
        set{
            rivets = value;
        }
    }

    void GenerateLine()
    {
        pivotPoints = new List<Vector2>();

        for (int i = 0; i < rivets.Count; i++)
        {
            Vector2 point = new Vector2(rivets[i].localPosition.x, rivets[i].localPosition.y);
            pivotPoints.Add(point);
        }

        lineRenderer = GetComponent<LineRenderer>();

        polygonCollider = GetComponent<PolygonCollider2D>();

        lineRenderer.startWidth = wireWidth;
        points3D = ListToArray(pivotPoints);
        lineRenderer.positionCount = points3D.Length;
        lineRenderer.SetPositions(points3D);
    }

    void GeneratePolygonCollider()
    {
        // With fewer than two rivets the loop does not run and the collider receives an empty
        // point array.
        for (int i = 0; i < pivotPoints.Count-1 ; i++)
        {
            float angle = AngleBetween(pivotPoints[i], pivotPoints[i + 1]);
            float ellipseRotation;
            if (i == 0)
            {
                ellipseRotation = angle;
            }
            else
            {
                // Equals the mean of this and the previous segment angle, for example 0 and 90
                // give 45, so the offset at a joint lies between both segments.
                ellipseRotation = angle + ((lastAngle - angle) / 2f) ;
            }

            Vector2 top = rotateVector(pivotPoints[i], ellipseRotation);
            Vector2 bottom = rotateVector(pivotPoints[i], ellipseRotation + 180);
            edgePoints.Insert(0, bottom);
            edgePoints.Add(top);

            // On the last segment the far end point is added too, offset by that segment's own
            // angle since nothing follows it.
            if (i == pivotPoints.Count-2)
            {
                ellipseRotation = angle;
                top = rotateVector(pivotPoints[i + 1], ellipseRotation);
                bottom = rotateVector(pivotPoints[i + 1], ellipseRotation + 180);
                edgePoints.Insert(0, bottom);
                edgePoints.Add(top);
            }

            lastAngle = angle;
        }
        polygonCollider.points = edgePoints.ToArray();
    }

	// Use this for initialization
	void Start () {
        GenerateLine();
        GeneratePolygonCollider();
	}
	
    Vector3[] ListToArray (List<Vector2> inputList) {

        Vector3[] outputArray = new Vector3[inputList.Count];

        for (int i = 0; i < inputList.Count; i++)
        {
            outputArray[i] = new Vector3(inputList[i].x, inputList[i].y, zDepth);
        }
        return outputArray;
    }

    float AngleBetween(Vector2 vec1, Vector2 vec2) {
        Vector2 difference = vec2 - vec1;
        // Vector2.Angle is unsigned, 0 to 180, so the sign comes from whether the second point is
        // lower; a segment going down-right at 45 degrees yields -45.
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, difference) * sign;
    }

    Vector2 rotateVector(Vector2 point, float rotation)
    {
        // Shifts the point by half the wire width along a direction set by rotation: at 0 it moves
        // straight down and at 180 straight up.
        point.y += (-wireWidth / 2f) * Mathf.Cos(Mathf.Deg2Rad * rotation);
        point.x += (wireWidth / 2f) * Mathf.Sin(Mathf.Deg2Rad * rotation);
        return point;
    }
}
