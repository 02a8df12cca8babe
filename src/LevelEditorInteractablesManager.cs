/*
 * Places element prefabs in Elements mode. The prefab is spawned at the snapped pointer position
 * and follows the pointer while the button is held. On release it gets a selectable node and an
 * undoable placement action, tagged with its piece name when it has one. A separate coroutine then
 * switches to selection mode and selects the new piece, waiting a frame before each step.
 */
using UnityEngine;
using System.Collections;

public class LevelEditorInteractablesManager : MonoBehaviour {

	private LevelEditorManager manager;

	private LevelEditorUndoManager levelEditorUndoManager;

	private LevelEditorSelectionManager levelEditorSelectionManager;

	[SerializeField]
	private Transform piecesContainer;

	[SerializeField]
	private GameObject SelectablePrefab;

	[SerializeField]
	private GameObject LiftPrefab;

	[SerializeField]
	private GameObject TurningCrossConstantPrefab;

	void Start()
	{
		levelEditorUndoManager = GetComponent<LevelEditorUndoManager>();
		levelEditorSelectionManager = GetComponent<LevelEditorSelectionManager>();

		manager = GetComponent<LevelEditorManager>();
		manager.OnElementsModeStateChange += InteractablesModeStateChanged;
	}

	public void StartPlacingPrefab(GameObject prefab)
	{
		// Calls outside Elements mode are ignored.
		if (manager.CurrentEditMode == EditMode.Elements)
		{
			StartCoroutine(PlacePrefab(prefab));
		}
	}

	IEnumerator PlacePrefab(GameObject prefab)
	{
		GameObject newInteractable = Instantiate(
			prefab,
			Vector3.zero,
			Quaternion.identity,
			piecesContainer
		);
		newInteractable.transform.position = manager.MousePos();
		// Unlike line drawing, a second finger does not cancel placement.
		while (Input.GetMouseButton(0))
		{
			yield return null;
			newInteractable.transform.position = manager.MousePos();
		}

		SelectableNode pointNode = manager.AttachSelectableTo(
			SelectablePrefab,
			newInteractable.transform,
			piecesContainer
		);

		pointNode.RelatedTransforms.Add(newInteractable.transform);

		PlaceGenericPrefabAction placePrefabAction = new PlaceGenericPrefabAction(newInteractable.transform, pointNode.transform);

		EditorPieceName pieceName = newInteractable.GetComponent<EditorPieceName>();

		if (pieceName != null)
		{
			// Context is set only when the piece has an EditorPieceName component.
			placePrefabAction.Context = pieceName.PieceName;
		}

		levelEditorUndoManager.QueueAction(placePrefabAction);

		StartCoroutine(SelectPlacedPrefab(pointNode.transform));
	}

	private IEnumerator SelectPlacedPrefab(Transform target)
	{
		// One frame passes after the placement finishes before the mode switches to selection.
		yield return null;

		manager.SelectSelectionMode();
		// we need an extra yield here to let the customization panel reset itself and create its tabs
		yield return null;

		levelEditorSelectionManager.SelectSelectionNodeFromTransform(target);
	}

	private void InteractablesModeStateChanged(bool state)
	{
	}

	void Update()
	{
	}
}
