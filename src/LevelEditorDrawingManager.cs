/*
 * Lets the user draw bars in platform mode. A press starts a coroutine that spawns a bar at a
 * start point and drags its end with the pointer until release. It then attaches selectable nodes
 * to both ends, links the nodes and the bar so they move together, and queues an undoable action.
 * readyToDrawLine lets only one line be drawn at a time: the manager's platform-mode event sets
 * it, and a finished or cancelled draw sets it again. Clearing the level asks for confirmation
 * through a warning prompt and then runs an undoable delete-everything action.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LevelEditorDrawingManager : MonoBehaviour {

	private LevelEditorManager manager;

	private LevelEditorUndoManager levelEditorUndoManager;

	[SerializeField]
	private bool snapToNode;
	[SerializeField]
	private LayerMask snappingLayerMask;

	[SerializeField]
	private Transform piecesContainer;

	[SerializeField]
	private GameObject BarPrefab;

	[SerializeField]
	private GameObject SelectablePrefab;

	private bool readyToDrawLine;

	private DrawPlatformCanvasButton canvasButton;

	void Start()
	{
		canvasButton = FindObjectOfType<DrawPlatformCanvasButton>();
		levelEditorUndoManager = GetComponent<LevelEditorUndoManager>();
		manager = GetComponent<LevelEditorManager>();
		manager.OnPlatformModeStateChange += PlatformModeStateChanged;
	}

	/// <summary>
	/// Leaving platform mode stops any DrawLine coroutine that is running and blocks new draws.
	/// </summary>
	private void PlatformModeStateChanged(bool state)
	{
		if (state)
		{
			readyToDrawLine = true;
		}
		else
		{
			readyToDrawLine = false;
			StopAllCoroutines();
		}
	}

	private bool tooManyFingersDown
	{
		get
		{
			return Input.touchCount > 1;
		}
	}

	void Update()
	{
		// A draw starts only on a primary press with at most one touch, while the canvas button
		// reports ready and no other draw is in progress.
		if (Input.GetMouseButtonDown(0) && !tooManyFingersDown && canvasButton.readyToDraw && readyToDrawLine)
		{
			StartCoroutine(DrawLine());
			// Blocked right after starting, so presses during the drag start no second bar.
			readyToDrawLine = false;
		}
	}

	IEnumerator DrawLine()
	{
		Vector3 startPoint = Vector3.one;

		//first trying to snap to a node
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		// The raycast against snappingLayerMask lets a line start exactly on an existing node;
		// otherwise the grid-snapped pointer position is used.
		if (Physics.Raycast(ray, out hit, float.MaxValue, snappingLayerMask))
		{
			startPoint = hit.transform.position;
		}
		else
		{
			//intialize starting point
			startPoint = manager.MousePos();
		}
		GameObject newBar = Instantiate(
			BarPrefab,
			Vector3.zero,
			Quaternion.identity,
			piecesContainer
		);
		newBar.transform.position = startPoint;

		//grab the endpoint
		Transform attachedTransform = newBar.GetComponent<Bar>().EndPoint;
		// The end point starts on the start point, so the bar has zero length until the pointer
		// moves.
		attachedTransform.position = startPoint;

		//update the drawing
		while (Input.GetMouseButton(0))
		{

			yield return null;

			//break if a second finger is on the screen
			if (tooManyFingersDown)
			{
				// A second finger cancels the draw: the bar is destroyed, nothing is queued and
				// drawing is allowed again.
				Destroy(newBar);
				readyToDrawLine = true;
				yield break;
			}
			attachedTransform.position = manager.MousePos();
		}

		// Read again on the frame the button is found released, separately from the last position
		// given to the end transform.
		Vector3 endPoint = manager.MousePos();

		//attaching selectable so you could move the bloody lines
		SelectableNode startPointNode = manager.AttachSelectableTo(
			SelectablePrefab,
			newBar.transform,
			piecesContainer
		);
		SelectableNode endPointNode = manager.AttachSelectableTo(
			SelectablePrefab,
			attachedTransform,
			piecesContainer
		);

		//make sure that all points and the connection line is movable
		startPointNode.RelatedTransforms.Add(endPointNode.transform);
		startPointNode.RelatedTransforms.Add(newBar.transform);

		endPointNode.RelatedTransforms.Add(startPointNode.transform);
		endPointNode.RelatedTransforms.Add(newBar.transform);

		DrewLineAction drewLineAction = new DrewLineAction(startPoint, endPoint, newBar.transform, startPointNode.transform, endPointNode.transform);

		levelEditorUndoManager.QueueAction(drewLineAction);
		readyToDrawLine = true;
	}

	public void TryToClearLevel()
	{
		Syrolin.GameObjectSingleton<WarningPrompt>.Instance
			.SetText("warning/clear_level_main", "warning/clear_level_sub", true);

		System.Action action = () => {
			ClearLevel();
		};
		Syrolin.GameObjectSingleton<WarningPrompt>.Instance
			.ShowPrompt(action, null);
	}

	private void ClearLevel()
	{
		List<Transform> TransformsToClear = new List<Transform>();

		foreach(Transform child in piecesContainer)
		{
			TransformsToClear.Add(child);
		}

		DeleteEverythingAction deleteEverythingAction = new DeleteEverythingAction(TransformsToClear);

		levelEditorUndoManager.QueueAction(deleteEverythingAction);

		// The action is queued first and then applied by calling Restore, which performs the
		// deletion here.
		deleteEverythingAction.Restore();
	}
}
