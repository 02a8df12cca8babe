/*
 * Holds the editor's current edit mode and broadcasts mode changes. Each Select method sets the
 * mode, calls ResetStates to send false to all four mode events, and then sends true to the chosen
 * one, so listeners see every mode switched off before the new one switches on. Platform,
 * selection and elements modes also turn their toolbar toggle on; camera pan and SelectNothing
 * change no toggle. The class also converts the pointer to world space with and without grid snap,
 * attaches selectable nodes, and saves and restores the edit mode.
 */
using Rewired;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorManager : MonoBehaviour
{
	[SerializeField]
	private bool approvedLevel;
	public bool ApprovedLevel
	{
		get
		{
			return approvedLevel;
		}
		set
		{
			approvedLevel = value;
			// The indicator turns green when the level is approved and white otherwise.
			approvedLevelIndicator.color = approvedLevel ? Color.green : Color.white;
		}
	}

	public bool UnsavedChanged { get; set; }

	[SerializeField]
	private EditMode currentEditMode;
	public EditMode CurrentEditMode
	{
		get
		{
			return currentEditMode;
		}
		set
		{
			currentEditMode = value;
		}
	}

	private EditMode temporaryEditMode;

	public event Action<bool> OnCameraModeStateChange;
	public event Action<bool> OnPlatformModeStateChange;
	public event Action<bool> OnSelectModeStateChange;
	public event Action<bool> OnElementsModeStateChange;

	[SerializeField]
	private Toggle selectToolButton;

	[SerializeField]
	private Toggle drawToolButton;

	[SerializeField]
	private Toggle elementsToolButton;

	[SerializeField]
	private Image approvedLevelIndicator;

	private Camera mainCamera;

	[SerializeField]
	private LevelEditorGrid levelEditorGrid;

	void Start()
	{
		mainCamera = Camera.main;
	}
	public bool DemoMode { get; set; }

	public void SetDemoMode(bool state)
	{

		DemoMode = state;
		// Demo toggling acts only in Selecting mode: turning it on marks the selected node
		// Selected again, and turning it off stops the demo on every interactable in the scene.
		if (currentEditMode == EditMode.Selecting)
		{
			if (state)
			{
				LevelEditorSelectionManager levelEditorSelectionManager = FindObjectOfType<LevelEditorSelectionManager>();
				levelEditorSelectionManager.SelectedNode.Selected = true;
			}
			else
			{
				AbstractInteractableLevelElement[] allInteractables = FindObjectsOfType<AbstractInteractableLevelElement>();
				foreach (AbstractInteractableLevelElement element in allInteractables)
				{
					element.StopDemo();
				}
			}
		}
	}


	public void RestoreTemporarySavedEditMode()
	{
		// A saved None has no branch and ends in the error log.
		if (temporaryEditMode == EditMode.CameraPan)
		{
			SelectCameraPan();
		}
		else if (temporaryEditMode == EditMode.DrawPlatform)
		{
			SelectPlatformMode();
		}
		else if (temporaryEditMode == EditMode.Elements)
		{
			SelectElementsMode();
		}
		else if (temporaryEditMode == EditMode.Selecting)
		{
			SelectSelectionMode();
		}
		else
		{
			Debug.LogError("cant restore temporary edit mode because it is not known");
		}

	}
	public void SaveTemporaryEditMode()
	{
		temporaryEditMode = currentEditMode;
	}

	public Vector3 MousePos()
	{
		Vector3 position = mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Snapping happens before z is zeroed, so the placed piece sits on the editor plane at z
		// 0.
		position = levelEditorGrid.TryToSnapPosition(position);
		position.z = 0;
		return position;
	}

	public Vector3 MousePosNoSnap()
	{
		Vector3 position = mainCamera.ScreenToWorldPoint(Input.mousePosition);
		position.z = 0;
		return position;
	}

	private void ResetStates()
	{
		if (OnCameraModeStateChange != null)
		{
			OnCameraModeStateChange(false);
		}
		if (OnPlatformModeStateChange != null)
		{
			OnPlatformModeStateChange(false);
		}
		if (OnSelectModeStateChange != null)
		{
			OnSelectModeStateChange(false);
		}
		if (OnElementsModeStateChange != null)
		{
			OnElementsModeStateChange(false);
		}
	}

	public SelectableNode AttachSelectableTo(GameObject prefab, Transform target, Transform piecesContainer)
	{
		// The node is spawned at the target's position under the container, not as a child of the
		// target; it refers to the target through Target.
		GameObject newGameObject = Instantiate(
			prefab,
			target.position,
			Quaternion.identity,
			piecesContainer
		);
		SelectableNode newNode = newGameObject.GetComponent<SelectableNode>();
		newNode.Target = target;

		return newNode;
	}

	public void SelectNothing()
	{
		// Only false events are sent, so every mode listener is switched off.
		currentEditMode = EditMode.None;
		ResetStates();
	}

	public void SelectCameraPan()
	{
		currentEditMode = EditMode.CameraPan;
		ResetStates();
		if (OnCameraModeStateChange != null)
		{
			OnCameraModeStateChange(true);
		}
	}

	public void SelectPlatformMode()
	{
		currentEditMode = EditMode.DrawPlatform;
		ResetStates();
		if (OnPlatformModeStateChange != null)
		{
			OnPlatformModeStateChange(true);
		}
		drawToolButton.isOn = true;
	}

	public void SelectSelectionMode()
	{
		currentEditMode = EditMode.Selecting;
		ResetStates();
		if (OnSelectModeStateChange != null)
		{
			OnSelectModeStateChange(true);
		}
		selectToolButton.isOn = true;
	}

	public void SelectElementsMode()
	{
		currentEditMode = EditMode.Elements;
		ResetStates();
		if (OnElementsModeStateChange != null)
		{
			OnElementsModeStateChange(true);
		}
		elementsToolButton.isOn = true;
	}
}
