using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In selection mode a press on a handle selects it and dragging moves it (snapped); the selection
/// is announced through OnNewNodeSelected (null when nothing is selected).
/// </summary>
public class LevelEditorSelectionManager : MonoBehaviour
{
	[SerializeField]
	private LayerMask selectableLayerMask;

	private LevelEditorManager manager;
	private DrawPlatformCanvasButton canvasButton;
	private bool selectingMode;

	public SelectableNode SelectedNode { get; private set; }

	public event Action<SelectableNode> OnNewNodeSelected;

	void Start()
	{
		canvasButton = FindObjectOfType<DrawPlatformCanvasButton>();
		manager = GetComponent<LevelEditorManager>();
		manager.OnSelectModeStateChange += SelectModeStateChanged;
	}

	private void SelectModeStateChanged(bool state)
	{
		selectingMode = state;
		if ( !state )
		{
			StopAllCoroutines();
			if ( SelectedNode != null )
			{
				Select(null);
			}
		}
	}

	void Update()
	{
		// A handle that was undone or cleared away cannot stay selected.
		if ( SelectedNode != null && !SelectedNode.gameObject.activeInHierarchy )
		{
			Select(null);
		}

		if ( selectingMode && Input.GetMouseButtonDown(0) && canvasButton.readyToDraw )
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if ( Physics.Raycast(ray, out hit, float.MaxValue, selectableLayerMask) )
			{
				SelectableNode node = hit.transform.GetComponentInParent<SelectableNode>();
				if ( node != null )
				{
					Select(node);
					StartCoroutine(DragNode(node));
				}
			}
		}
	}

	/// <summary>
	/// Selects the handle on target, or the handle whose Target is target.
	/// </summary>
	public void SelectSelectionNodeFromTransform(Transform target)
	{
		SelectableNode node = target.GetComponent<SelectableNode>();
		if ( node == null )
		{
			foreach ( SelectableNode other in FindObjectsOfType<SelectableNode>() )
			{
				if ( other.Target == target )
				{
					node = other;
				}
			}
		}
		Select(node);
	}

	private void Select(SelectableNode node)
	{
		if ( node != null && !node.gameObject.activeInHierarchy )
		{
			node = null;
		}
		if ( SelectedNode != null )
		{
			SelectedNode.Selected = false;
		}
		SelectedNode = node;
		if ( node != null )
		{
			node.Selected = true;
		}
		if ( OnNewNodeSelected != null )
		{
			OnNewNodeSelected(node);
		}
	}

	private IEnumerator DragNode(SelectableNode node)
	{
		while ( Input.GetMouseButton(0) )
		{
			yield return null;
			Vector3 position = manager.MousePos();
			if ( node.Target != null && position != node.transform.position )
			{
				MoveNode(node, position);
				manager.UnsavedChanged = true;
			}
		}
	}

	/// <summary>
	/// The node and its target go to position; the targets of related handles stay where they are,
	/// so moving a bar's start (its pivot) leaves its end point in place.
	/// </summary>
	private void MoveNode(SelectableNode node, Vector3 position)
	{
		List<Transform> keptTargets = new List<Transform>();
		List<Vector3> keptPositions = new List<Vector3>();
		foreach ( Transform related in node.RelatedTransforms )
		{
			SelectableNode other = related.GetComponent<SelectableNode>();
			if ( other != null && other.Target != null )
			{
				keptTargets.Add(other.Target);
				keptPositions.Add(other.Target.position);
			}
		}

		node.transform.position = position;
		node.Target.position = position;

		for ( int i = 0; i < keptTargets.Count; i++ )
		{
			keptTargets[i].position = keptPositions[i];
		}
	}
}
