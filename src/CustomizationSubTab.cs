/*
 * Shows or hides a group of setter panels for the element being edited. When Element is set, it is
 * first handed to every panel, and then each panel's IsActive is read. The tab is shown when any
 * panel is active.
 */
using UnityEngine;

public class CustomizationSubTab : MonoBehaviour {
	[SerializeField]
	private AbstractSetterPanel[] panelsInGroup;

	public EditableElement Element { get; set; }

	public void CheckIfShouldBeShown() {
		bool show = false;
		foreach (var panel in panelsInGroup) {
			if(Element != null) {
				// Element is assigned before IsActive is read, so the check reflects the current
				// element. A null Element leaves each panel's earlier one in place.
				panel.Element = Element;
			}
			if(panel.IsActive) {
				show = true;
			}
		}

		// An empty panel array leaves show false, so the tab is hidden.
		transform.GetComponent<DebugMenu>().ForceState(show);
	}

	public void ForceHide() {
		transform.GetComponent<DebugMenu>().ForceState(false);
	}

	public void SetState(bool state) {
		if(state) {
			foreach (var panel in panelsInGroup) {
				if (Element != null) {
					panel.Element = Element;
				}
				panel.GetComponent<DebugMenu>().ForceState(panel.IsActive);
			}
		}
		else {
			foreach (var panel in panelsInGroup) {
				panel.GetComponent<DebugMenu>().ForceState(false);
			}
		}
	}
}
