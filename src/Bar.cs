using System.Collections.Generic;
using UnityEngine;
using Syrolin;

/// <summary>
/// Start and Update also run in the editor, so Start limits play-only work with
/// Application.isPlaying and Update keeps the line following moved points while editing.
/// </summary>
[ExecuteInEditMode]
public class Bar : AbstractSaveablePiece, IColorableMaterial {

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private Transform endPoint; // Reference to the end point

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private Transform extentionPoint; // Reference to an end point which is connected to a player but just extends the bar

    private Vector3 oldOriginPoint; // Old Position of the pivot
    private Vector3 oldEndPoint; // Old Position of the end point

    private Vector3 oldExtentionPoint; // Old Position of the extention point

    private Transform colliderContainer; // Parental object containing all line colliders

    private LineRenderer lineRenderer; // Reference to the LineRenderer which renders the line

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private float zDepth; // Where the line is z-wise placed

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private float wireWidth; // How thick the line is

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private bool hideBolts; // Whether or not the bolt sprites should be rendered

    [InspectorButton("SwapPivotPoint")]
    public bool swapPivotPoint; // Swaps the pivot point with the end point

    [SerializeField]
    private bool interactableColor;

    [ConditionalHide("hideAdvanced", true)]
    [SerializeField]
    private bool ignoreGeneratedColor;

    public override SaveablePiece GetXmlPiece()
    {
        // Only the pivot and end point world positions are stored, as a static bar; the extension
        // point is not saved.
        return new SaveablePiece{ pieceType = PieceType.StaticBar, PivotPoint = transform.position, EndPoint = endPoint.position };
    }

    public override void ApplyXmlPiece(SaveablePiece piece)
    {
        transform.position = piece.PivotPoint;
        endPoint.position = piece.EndPoint;
    }

    public Transform EndPoint
    {
        get {
            return endPoint;
        }
        set{
            endPoint = value;
        }
    }

    public bool InteractableColor
    {
        get
        {
            return interactableColor;
        }
    }

    public void SetInteractableColor(bool _interactable)
    {
        interactableColor = _interactable;

        // This is the only place lineRenderer is assigned, so it has to run before GenerateLine.
        lineRenderer = GetComponent<LineRenderer>();

        // With ignoreGeneratedColor set, the material is left untouched.
        if (!ignoreGeneratedColor)
        {
            // Searches the whole scene on every call; without a Level, only an error is logged.
            Level level = FindObjectOfType<Level>();
            if (level != null)
            {
                if(_interactable)
                {
                    if (Application.isPlaying)
                    {
                        // Player colours apply only in play mode and only for bars under an
                        // interactable element; other interactable bars get the shared
                        // interactable colour.
                        AbstractInteractableLevelElement interactable = GetComponentInParent<AbstractInteractableLevelElement>();
                        if (interactable != null)
                        {
                            if (TwoPlayerManager.Instance.TwoPlayerEnabled)
                            {
                                // Any player number other than 1 gets player 2's colour.
                                if (interactable.PlayerNumber == 1)
                                {
                                    lineRenderer.material = level.GetWorldData.GetPlayer1InteractableColor();
                                }
                                else
                                {
                                    lineRenderer.material = level.GetWorldData.GetPlayer2InteractableColor();
                                }
                            }
                            else
                            {
                                lineRenderer.material = level.GetWorldData.GetInteractableColor();
                            }
                        }
                        else
                        {
                            lineRenderer.material = level.GetWorldData.GetInteractableColor();
                        }
                    }
                    else
                    {
                        lineRenderer.material = level.GetWorldData.GetInteractableColor();
                    }
                }
                else
                {
                    // Non-interactable bars always take the static colour.
                    lineRenderer.material = level.GetWorldData.GetStaticColor();
                }
            }
            else
            {
                Debug.LogError("No Level script found, therefore no material was generated");
            }
        }
    }

    /// <summary>
    /// Swaps the position of this bar with the position of its end point
    /// </summary>
    private void SwapPivotPoint()
    {
        // Swaps only without an extension point, because Update otherwise moves the end point onto
        // the extension point again.
        if (endPoint != null && extentionPoint == null)
        {
            Vector3 pivotPosition = transform.position;
            Vector3 endPosition = endPoint.position;
            transform.position = endPosition;
            endPoint.position = pivotPosition;
        }
    }

    // Use this for initialization
    void Start () {
        // Runs first so the line renderer is assigned before GenerateLine uses it.
        SetInteractableColor(interactableColor);

        if (Application.isPlaying)
        {
            // The line is in local space, so the end point's local position is used as the far
            // end.
            GenerateLine(endPoint.localPosition); // Generate a line between the coordinates of this bar and the end point

            // The container is created only at runtime, so GenerateCollider cannot run before
            // Start has completed in play mode.
            colliderContainer = new GameObject("collider container").transform;
            colliderContainer.localPosition = Vector3.zero;
            colliderContainer.parent = transform;

            GenerateCollider(); // Generate the collider for this bar

            // Finds the bolt sprites if there are any and displays them if true or vice versa
            if (hideBolts)
            {
                // This disables every SpriteRenderer on the bar and its children, not only the
                // bolts.
                SpriteRenderer[] boltRenderers = GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer boltRenderer in boltRenderers)
                {
                    boltRenderer.enabled = false;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Redraws only when the origin or the tracked point has moved since the last frame. Only
        // the line follows; the collider stays as built until GenerateCollider is called again.
        if (endPoint)
        {
            // Check if the extention point exsists, if so generate the line between the origin point and the extention point
            if (extentionPoint)
            {
                if (transform.position != oldOriginPoint || extentionPoint.position != oldExtentionPoint)
                {
                    GenerateLine(transform.InverseTransformPoint(extentionPoint.position));
                    // While an extension point drives the line, the end point is moved onto it and
                    // hidden; without one it is shown again.
                    endPoint.position = extentionPoint.position;
                    endPoint.gameObject.SetActive(false);
                }
                oldExtentionPoint = extentionPoint.position;
            }
            else // Otherwise generate the line from the end point like normal
            {
                if (transform.position != oldOriginPoint || endPoint.position != oldEndPoint)
                {
                    GenerateLine(endPoint.localPosition);
                    endPoint.gameObject.SetActive(true);
                }
                oldEndPoint = endPoint.position;
            }
            oldOriginPoint = transform.position;
        }
    }

    /// <summary>
    /// Converts a list of Vector2 into a Vector3 array and returns it
    /// </summary>
    /// <param name="inputList"></param>
    /// <returns></returns>
    Vector3[] ListToArray(List<Vector2> inputList)
    {
        Vector3[] outputArray = new Vector3[inputList.Count];

        for (int i = 0; i < inputList.Count; i++)
        {
            // Every point takes zDepth as z, e.g. (1, 2) becomes (1, 2, zDepth).
            outputArray[i] = new Vector3(inputList[i].x, inputList[i].y, zDepth);
        }
        return outputArray;
    }

    /// <summary>
    /// Calculates the angle between this bar and another point
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <returns></returns>
    public static float CalculateAngle(Vector3 from, Vector3 to)
    {
        // The result is in degrees from 0 to 360, measured from up; a target directly to the right
        // gives 270.
        return Quaternion.FromToRotation(Vector3.up, to - from).eulerAngles.z;
    }

    /// <summary>
    /// Generates a line between the pivot point of this bar and the given point
    /// </summary>
    /// <param name="destination"></param>
    private void GenerateLine(Vector3 destination)
    {
        lineRenderer.useWorldSpace = false;
        lineRenderer.startWidth = wireWidth;
        // Positions are relative to the bar, so index 0 is always the bar's own origin.
        lineRenderer.SetPosition(0, AdjustZPosition(Vector3.zero));
        lineRenderer.SetPosition(1, AdjustZPosition(destination));
    }

    /// <summary>
    /// Assigns a z-axis value to the given z-axis value
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    private Vector3 AdjustZPosition(Vector3 position)
    {
        position.z = zDepth;
        return position;
    }

    /// <summary>
    /// Generates the capsure collider for this bar
    /// </summary>
    public void GenerateCollider()
    {
        // Destroys all previous colliders if any, in order not to create colliders ontop of each other
        foreach (Transform child in colliderContainer)
        {
            // Destroy is deferred to the end of the frame, so the old children still exist while
            // the new collider is added.
            Destroy(child.gameObject);
        }

        GameObject lineCollider = new GameObject("collider");
        lineCollider.transform.parent = colliderContainer; // Sets the parent of the collider
        lineCollider.layer = gameObject.layer; // Sets the collider to the same layer of the parent

        CapsuleCollider2D capsuleCollider2D = lineCollider.AddComponent<CapsuleCollider2D>();
        // The capsule sits at the pivot. The offset pushes it along local -y by half the distance,
        // and the angle minus 180 turns -y toward the target.
        capsuleCollider2D.transform.position = transform.position;


        // Determines which point to get out of the extention point or the regular end point
        Vector3 collisionPoint;
        if (extentionPoint)
        {
            collisionPoint = extentionPoint.position;
        }
        else
        {
            collisionPoint = endPoint.position;
        }

        // Vector2.Distance ignores z.
        float distance = Vector2.Distance(transform.position, collisionPoint); // Distance between the origin point and the collision point
        float angle = CalculateAngle(transform.position, collisionPoint) - 180; // Angle along z axis between the origin point and the collision point

        // Adding wireWidth extends each rounded cap half a width past its end. For example, a
        // pivot at (0,0), a target at (0,4) and a width of 0.5 give a size of (0.5, 4.5), an
        // offset of (0, -2) and an angle of -180, so the capsule spans y from -0.25 to 4.25.
        Vector2 colliderSize = new Vector2(wireWidth, distance + wireWidth);
        Vector2 colliderOffset = new Vector2(0f, -distance / 2f);

        capsuleCollider2D.size = colliderSize;
        capsuleCollider2D.offset = colliderOffset;

        capsuleCollider2D.transform.eulerAngles = new Vector3(0f, 0f, angle);
    }
}
