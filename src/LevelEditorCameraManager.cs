/*
 * Drives the level editor camera from two-finger touch input while any edit mode is active: each
 * LateUpdate pans first and then zooms. Panning anchors the world point under the two-finger
 * midpoint when the gesture starts and moves the camera so that point stays under the fingers.
 * Zoom is clamped to a fixed range and also rescales an on-screen box that shows the gameplay view
 * size. SaveTemporaryPosition and RestoreTemporarySavedPosition store and reapply position and
 * orthographic size as a pair, and the portal jumps keep the camera's current z.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorCameraManager : MonoBehaviour {

	[SerializeField]
	private ToggleBasedSetting showCameraBoxToggle;

	private LevelEditorManager manager;

	private CameraScroll cameraScroll;

	private Camera mainCamera;
	private Vector3 resetCamera;

	//zoom clamp
	private float orthographicSizeCurrent;
	private const float orthographicSizeMin = 1f;
	private const float orthographicSizeMax = 6f;

	//contoller
	Vector3 Origin;
	Vector3 Difference;
	private Vector3 temporarySavedPosition;

	private float temporarySavedZoom;

	//How fast it zooms
	public float perspectiveZoomSpeed = 0.5f;
	public float orthoZoomSpeed = 0.5f;

	//camera drag
	private bool Drag;

	//camera size stuff
	[SerializeField]
	private RectTransform screenDimentionIndicatorBox;

	[SerializeField]
	private bool showCameraBox = true;

	/// <summary>
	/// Pinch deltas are divided by a hundredth of this value so zoom speed is similar across
	/// resolutions: on a 2203-pixel diagonal, a 50-pixel pinch changes the size by 50 * 0.5 /
	/// 22.03, about 1.13.
	/// </summary>
	private float screenSizeFactor;

	[SerializeField]
	private Transform startPortal;

	[SerializeField]
	private Transform endPortal;

	public float OrthographicSizeCurrent
	{
		get
		{
			return orthographicSizeCurrent;
		}
		set
		{
			orthographicSizeCurrent = value;
		}
	}

	void Start()
	{
		manager = GetComponent<LevelEditorManager>();
		cameraScroll = FindObjectOfType<CameraScroll>();

		mainCamera = Camera.main;
		resetCamera = mainCamera.transform.position;

		showCameraBoxToggle.IsOn = showCameraBox;
		// The toggle is set before the handler is added, so any change event raised by that
		// assignment does not reach SetCameraBox.
		showCameraBoxToggle.OnActiveChanged += SetCameraBox;

		// The factor below is the screen diagonal in pixels, e.g. 1920x1080 gives about 2203.
		int screenHeight =  Screen.height;
		int screenWidth =  Screen.width;
		Debug.Log("height " + screenHeight);
		Debug.Log("width " + screenWidth);
		screenSizeFactor = Mathf.Sqrt(screenHeight * screenHeight + screenWidth * screenWidth);
		Debug.Log(screenSizeFactor);
	}

	void LateUpdate()
	{
		// EditMode.None, which SelectNothing sets, freezes both pan and zoom.
		if (manager.CurrentEditMode != EditMode.None)
		{
			CalculateCameraPan();
			CalculateCameraZoom();
		}
	}

	public void RestoreIntendedCameraZoom()
	{
		cameraScroll.GetBoundaries();
		cameraScroll.CorrectZoom();
	}
	public void JumpToStartPortal() {
		mainCamera.transform.position = new Vector3(startPortal.position.x, startPortal.position.y, mainCamera.transform.position.z);
	}
	public void JumpToEndPortal() {
		mainCamera.transform.position = new Vector3(endPortal.position.x, endPortal.position.y, mainCamera.transform.position.z);
	}
	/// <summary>
	/// The box is shown or hidden again from the remembered setting, because SetTemporaryCameraBox
	/// may have hidden it without changing showCameraBox.
	/// </summary>
	public void RestoreTemporarySavedPosition()
	{
		mainCamera.transform.position = temporarySavedPosition;
		mainCamera.orthographicSize = temporarySavedZoom;
		SetTemporaryCameraBox(showCameraBox);
	}
	public void SaveTemporaryPosition()
	{
		temporarySavedPosition = mainCamera.transform.position;
		temporarySavedZoom = mainCamera.orthographicSize;
	}

	/// <summary>
	/// Changes only what is visible and leaves showCameraBox alone; SetCameraBox, the toggle's
	/// handler, changes both.
	/// </summary>
	public void SetTemporaryCameraBox(bool activeState)
	{
		screenDimentionIndicatorBox.gameObject.SetActive(activeState);
	}

	public void SetCameraBox(bool activeState)
	{
		SetTemporaryCameraBox(activeState);
		showCameraBox = activeState;
	}

	void CalculateCameraZoom()
	{
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Fingers moving closer give a positive difference, which grows the orthographic size
			// and zooms out.
			mainCamera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed / (screenSizeFactor/100);

			// Make sure the orthographic size never drops below zero.
			mainCamera.orthographicSize = Mathf.Max(mainCamera.orthographicSize, 0.1f);
		}

		// The clamp runs every frame even without a pinch, so a size set elsewhere, such as by
		// RestoreTemporarySavedPosition, is also forced into 1..6 while a mode is active.
		mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize, orthographicSizeMin, orthographicSizeMax);

		// The box scale is the gameplay size over the editor size: with a gameplay size of 5, an
		// editor size of 5 gives 1 and an editor size of 6 gives about 0.83.
		float screenScaleFactor = cameraScroll.gameplayOrthographicSize / mainCamera.orthographicSize;
		screenDimentionIndicatorBox.localScale = new Vector3(screenScaleFactor, screenScaleFactor, screenScaleFactor);

	}

	void CalculateCameraPan()
	{
		if (Input.touchCount == 2)
		{
			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			// Halfway point between the touches, computed as touch1 plus half the offset to
			// touch0; the Vector2 becomes a Vector3 with z 0.
			Vector3 midpoint = ((touch0.position - touch1.position) *0.5f) + touch1.position;
			Difference = mainCamera.ScreenToWorldPoint(midpoint)- mainCamera.transform.position;

			// Origin is captured only on the first frame of a gesture, and afterwards the camera
			// is set to Origin - Difference, which keeps that world point under the midpoint.
			if (Drag == false)
			{
				Drag = true;
				Origin = mainCamera.ScreenToWorldPoint(midpoint);
			}
		}
		else
		{
			// Any touch count other than two ends the gesture, so the next two-finger touch takes
			// a fresh anchor.
			Drag = false;
		}

		if (Drag)
		{
			mainCamera.transform.position = Origin - Difference;
		}
	}

}
