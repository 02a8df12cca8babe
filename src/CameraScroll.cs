/*
 * Keeps an orthographic camera within a box around a start position and writes that box into the
 * ProCamera2D numeric boundaries. originPosition plus the four additional extents give the limits
 * for the camera centre. SetBorder widens those limits by half the view width before handing them
 * to the boundaries component. CorrectZoom zooms out on screens narrower than the base width and
 * fixes one gameplay orthographic size. FindBounds recentres the origin on the level's transforms
 * and sizes the extents so the level fits. SetTargetPlayer registers the player and can snap the
 * camera onto it inside the box.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections.Generic;

public class CameraScroll : MonoBehaviour
{
    [SerializeField]
    private GameObject blackOverlayPrefab;


	bool startCentered = false;
	Vector3 originPosition;
	Vector3 myPosition;
	Vector3 targetPosition;
	Transform targetPlayer;
	
	/// <summary>
	/// World units the camera centre may travel past originPosition on each side; FindBounds
	/// overwrites all four.
	/// </summary>
	public float additionalUp, additionalDown, additionalLeft, additionalRight;

    [SerializeField]
	private float boundary_right;
    [SerializeField]
	private float boundary_left;
    [SerializeField]
	private float boundary_up;
    [SerializeField]
	private float boundary_down;

	/// <summary>
	/// Serves both as the reference zoom for narrow screens and as the half-height added to the
	/// vertical boundaries.
	/// </summary>
	private const float maximumCameraZoom = 2.5f;
	private const float baseHorizontalSize = 3.333333f;
	private const float baseVerticalSize = 5f;

	private float verticalSize;
	private float horizontalSize;

	[SerializeField]
	private Transform[] searchTransforms;

	[SerializeField]
	private Vector3 camCenterPoint = new Vector3(0, 0, 0);

	[SerializeField]
	private float camLength;

	[SerializeField]
	private float camHeight;

    /// <summary>
    /// -1 means not yet recorded: the first CorrectZoom stores the current size here, and later
    /// calls restore it.
    /// </summary>
    public float gameplayOrthographicSize = -1f;

	[SerializeField]
	private float padding = 0.2f;

	[SerializeField]
	private float extraTopPadding = 0.5f;

	void Start ()
    {
		originPosition = transform.position;
        Instantiate(blackOverlayPrefab);

        // GetBoundaries runs while horizontalSize is still zero, so its SetBorder applies no width
        // pull; CorrectZoom then measures the view and calls SetBorder again.
        GetBoundaries();
		
		CorrectZoom();
	}

	public void RevertToOrigionalPosition ()
	{
		transform.position = originPosition;
		myPosition = originPosition;
	}

	public void SetTargetPlayer ( Transform player )
	{
		GetComponent<ProCamera2D>().AddCameraTarget(player);

		targetPlayer = player;
		// The origin moves to wherever the camera is now, so RevertToOrigionalPosition later
		// returns here.
		originPosition = transform.position;
		myPosition = originPosition;
		
		if ( startCentered ) 
		{
			ForceSnapToTarget();
		}
	}

	public void CorrectZoom ()
	{
		Camera camera = GetComponent<Camera>();
		// Example: size 2.5 on a 9:16 screen gives height 5 and width 2.8125, below 3.333; ratio
		// 0.84375 makes the size 2.5/0.84375 ≈ 2.963.
		float viewHeight = camera.orthographicSize*2;
		float viewWidth = viewHeight*Screen.width/Screen.height;

		if ( viewWidth < baseHorizontalSize )
		{
			float zoomRatio = viewWidth/baseHorizontalSize;
			float maxCameraZoom = maximumCameraZoom/zoomRatio;

			if ( maxCameraZoom > maximumCameraZoom )
			{
				camera.orthographicSize = maxCameraZoom;
			}
		}

		verticalSize = camera.orthographicSize*2;
		// Width comes from the height measured before the zoom change above and feeds the pull in
		// SetBorder.
		horizontalSize = viewHeight*Screen.width/Screen.height;

		if (gameplayOrthographicSize == -1) 
		{
			gameplayOrthographicSize = camera.orthographicSize;
		} 
		else 
		{
			camera.orthographicSize = gameplayOrthographicSize;
		}
		
		SetBorder();
	}

	/// <summary>
	/// On screens wider than the base, the boundaries are pulled inward by half the extra width but
	/// never past the origin. For example, width 4.333 moves each side by 0.5. The pull starts from
	/// the sides that GetBoundaries sets, so calling this again moves nothing further.
	/// </summary>
	void SetBorder ()
	{
		ProCamera2DNumericBoundaries cameraBoundaries = GetComponent<ProCamera2DNumericBoundaries>();

		float snapToDevice = Mathf.Clamp((horizontalSize-baseHorizontalSize)/2, 0, float.MaxValue);
		boundary_left  = Mathf.Clamp(originPosition.x - additionalLeft+snapToDevice, float.MinValue, originPosition.x);
		boundary_right = Mathf.Clamp(originPosition.x + additionalRight-snapToDevice, originPosition.x, float.MaxValue);

		// Half the view width is added outward so the camera centre itself can reach
		// boundary_left/right; vertically the 2.5 constant serves as the half-height.
		cameraBoundaries.LeftBoundary = boundary_left-horizontalSize/2;
		cameraBoundaries.RightBoundary = boundary_right+horizontalSize/2;
		cameraBoundaries.BottomBoundary = -maximumCameraZoom +boundary_down;
		cameraBoundaries.TopBoundary = maximumCameraZoom+boundary_up;
	}

	public void GetBoundaries () 
	{
		boundary_right = originPosition.x + additionalRight;
		boundary_left  = originPosition.x - additionalLeft;
		boundary_up    = originPosition.y + additionalUp;
		boundary_down  = originPosition.y - additionalDown;

		SetBorder();
	}

	public void ForceSnapToTarget () 
	{
		// The transform is then set directly to the player's x and y clamped into the box, keeping
		// z; player x 12 with boundary_right 8 gives x 8. targetPlayer must be set first.
		GetComponent<ProCamera2D>().CenterOnTargets();
		
		myPosition.x = targetPlayer.position.x;
		myPosition.y = targetPlayer.position.y;
		
		myPosition.x = Mathf.Clamp(myPosition.x, boundary_left, boundary_right);
		myPosition.y = Mathf.Clamp(myPosition.y, boundary_down, boundary_up);
		
		transform.position = myPosition;
	}

	public void FindBounds ()
	{
		List<Transform> levelChildren = new List<Transform>();
		// GetComponentsInChildren also returns each root transform itself.
		foreach ( Transform trans in searchTransforms )
		{
			levelChildren.AddRange(trans.GetComponentsInChildren<Transform>());
		}

		// Sentinel start values: with no transforms at all, both sizes come out -20000, the centre
		// is (0, 0) and every extent clamps to 0.
		float valueLeft = 10000;
		float valueRight = -10000;
		float valueBottom = 10000;
		float valueTop = -10000;

		foreach ( Transform trans in levelChildren )
		{
			Vector3 pos = trans.position;

			valueLeft = Mathf.Min(valueLeft, pos.x);
			valueBottom = Mathf.Min(valueBottom, pos.y);
			valueRight = Mathf.Max(valueRight, pos.x);
			valueTop = Mathf.Max(valueTop, pos.y+extraTopPadding);
		}

		camLength = valueRight-valueLeft;
		camHeight = valueTop -valueBottom;

		camCenterPoint.x = valueLeft + camLength/2;
		camCenterPoint.y = valueBottom + camHeight/2;

		originPosition.x = camCenterPoint.x;
		originPosition.y = camCenterPoint.y;

		RevertToOrigionalPosition();

		// correct camera border

		float widthExtendTo = Mathf.Clamp(camLength+padding-baseHorizontalSize, 0, float.MaxValue);
		// Only size beyond the base view plus padding becomes travel, split evenly: length 5 gives
		// 5.2 - 3.333 = 1.867, so 0.933 each way.
		float heightExtendTo =Mathf.Clamp(camHeight+padding-baseVerticalSize, 0, float.MaxValue);

		additionalRight = widthExtendTo /2;
		additionalLeft = widthExtendTo /2;
		additionalUp = heightExtendTo /2;
		additionalDown = heightExtendTo /2;

		// GetBoundaries rebuilds the box from the new origin and extents and already calls
		// SetBorder.
		GetBoundaries();
		SetBorder();
	}
	
	void Update ()
    {
	}
}
