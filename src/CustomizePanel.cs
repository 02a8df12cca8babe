/*
 * Sets up the customization panel for the element selected in the level editor each time its
 * DebugMenu opens. OnEnable subscribes to the menu's open-state event. On opening, ApplyStates
 * shows the speed, movement-type and distance setters according to the selected element's flags,
 * and then every child setter panel grabs its values. Closing does nothing.
 */
using UnityEngine;

public class CustomizePanel : MonoBehaviour {
	[SerializeField]
	private DebugMenu SpeedSetterPanel;
	[SerializeField]
	private GameObject MovementTypeSetterPanel;
	[SerializeField]
	private GameObject DistanceSetterPanel;

	private DebugMenu menu;
	private AbstractSetterPanel[] panels;

	private LevelEditorSelectionManager levelEditorSelectionManager;

	private void Start() {
		levelEditorSelectionManager = FindObjectOfType<LevelEditorSelectionManager>();
		// Without includeInactive, GetComponentsInChildren only collects panels on objects that
		// are active when Start runs.
		panels = GetComponentsInChildren<AbstractSetterPanel>();
	}

	private void OnEnable() {
		menu = GetComponent<DebugMenu>();

		if (menu != null) {
			menu.OnOpenStateChanged += OnOpenStateChanged;
		}
	}

	private void OnDisable() {
		if (menu != null) {
			menu.OnOpenStateChanged -= OnOpenStateChanged;
		}
	}

	private void OnOpenStateChanged(bool state) {
		if(state) {
			ApplyStates();
			foreach (var panel in panels) {
				panel.GrabValues();
			}
		}
	}

	private void ApplyStates() {
		var element = levelEditorSelectionManager.SelectedNode.Element;

		this.SpeedSetterPanel.ForceState(element.SpeedChangeable);
		this.MovementTypeSetterPanel.SetActive(element.CurveChangeable);
		this.DistanceSetterPanel.SetActive(element.DistanceChangeable);
	}
}
