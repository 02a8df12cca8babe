using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor handle of a placed piece: Target is what it moves, RelatedTransforms the handles and
/// pieces that belong with it (a bar's other handle and the bar itself).
/// </summary>
public class SelectableNode : MonoBehaviour
{
	[SerializeField]
	private GameObject selectionIndicator;

	private bool selected;
	private List<Transform> relatedTransforms;

	public Transform Target { get; set; }

	/// <summary>
	/// The settings of the element this handle moves; null for bar handles.
	/// </summary>
	public EditableElement Element
	{
		get
		{
			return Target != null ? Target.GetComponent<EditableElement>() : null;
		}
	}

	public bool Customizable
	{
		get
		{
			return Element != null;
		}
	}

	public bool Selected
	{
		get
		{
			return selected;
		}
		set
		{
			selected = value;
			if ( selectionIndicator != null )
			{
				selectionIndicator.SetActive(value);
			}
		}
	}

	public List<Transform> RelatedTransforms
	{
		get
		{
			if ( relatedTransforms == null )
			{
				relatedTransforms = new List<Transform>();
			}
			return relatedTransforms;
		}
	}
}
