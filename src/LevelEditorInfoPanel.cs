/*
 * Shows the position and rotation of the node chosen in the selection manager and drives the
 * customization sub-tabs. It subscribes to the selection event at Start and unsubscribes on
 * destroy. A non-null node opens the panel through an animator bool, sets rotation visibility and
 * the sub-tabs from the node's element, and makes each setter panel re-read its values. A null
 * selection clears the texts, hides the tabs and closes the panel. Update refreshes the
 * coordinates every frame while a node is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorInfoPanel : MonoBehaviour
{
	[SerializeField]
	private Text xText;
	[SerializeField]
	private Text yText;
	[SerializeField]
	private Text rotationText;
	[SerializeField]
	private GameObject rotationTextContainer;
	[SerializeField]
	private Transform panelsSearchTransform;

	private AbstractSetterPanel[] panels;
	private CustomizationSubTab[] subTabs;

	[SerializeField]
	private ToggleGroup subPanelToggleGroup;

	private bool customizable;

	/// <summary>
	/// Hashed once so each SetBool call avoids hashing the string again.
	/// </summary>
	private readonly int containerActiveId = Animator.StringToHash("active");
	private Animator animator;

	private SelectableNode selectedNode;
	private LevelEditorSelectionManager levelEditorSelectionManager;

	void Start()
	{
		animator = GetComponent<Animator>();

		// Gathered once at Start; the default overload skips inactive children, so only objects
		// active at that moment are found.
		panels = panelsSearchTransform.GetComponentsInChildren<AbstractSetterPanel>();
		subTabs = panelsSearchTransform.GetComponentsInChildren<CustomizationSubTab>();

		levelEditorSelectionManager = FindObjectOfType<LevelEditorSelectionManager>();
		if (levelEditorSelectionManager != null)
		{
			levelEditorSelectionManager.OnNewNodeSelected += OnNewNodeSelected;
		}
	}

	void OnDestroy()
	{
		if (levelEditorSelectionManager != null)
		{
			levelEditorSelectionManager.OnNewNodeSelected -= OnNewNodeSelected;
		}
	}

	private void OnNewNodeSelected(SelectableNode node)
	{
		selectedNode = node;
		if (selectedNode != null)
		{
			animator.SetBool(containerActiveId, true);

			EditableElement element = selectedNode.Element;
			if (element != null)
			{
				SetRotationTextPanel(element.CanRotate);
			}
			else
			{
				SetRotationTextPanel(false);
			}

			// The element is passed even when null, and each tab decides for itself whether to
			// show.
			SetMiniTabs(element);

			foreach (AbstractSetterPanel panel in panels)
			{
				panel.GrabValues();
			}
		}
		else if (selectedNode == null)
		{
			customizable = false;
			SetRotationTextPanel(false);
			HideAllMiniTabs();
			xText.text = string.Empty;
			yText.text = string.Empty;

			animator.SetBool(containerActiveId, false);
		}
	}

	void Update()
	{
		if (selectedNode != null)
		{
			Vector3 pos = selectedNode.transform.position;

			xText.text = "x: " + pos.x;
			yText.text = "y: " + pos.y;

			if (selectedNode.Customizable)
			{
				// The rotation is cast to int, so 89.7 shows as 89.
				rotationText.text = Loca.Get("editor/rotation_short") + (int)selectedNode.Element.Rotation + "°";
			}
		}
	}

	public void SetRotationTextPanel(bool value)
	{
		rotationTextContainer.SetActive(value);
	}

	public void SetMiniTabs(EditableElement element)
	{
		foreach (CustomizationSubTab tab in subTabs)
		{
			tab.Element = element;
			tab.CheckIfShouldBeShown();
		}
	}

	public void HideAllMiniTabs()
	{
		subPanelToggleGroup.SetAllTogglesOff();
		foreach (CustomizationSubTab subPanel in subTabs)
		{
			subPanel.ForceHide();
		}
	}
}
