/*
 * Gives UI focus to a default button whenever nothing is selected. Start caches the current
 * EventSystem and, if SelectOnStart is set, selects one frame later. Update retries whenever a
 * direction is pressed while nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class DefaultSelectedObject : MonoBehaviour {
	[SerializeField]
	private bool SelectOnStart;
	[SerializeField]
	private Button defaultObject;
	[SerializeField]
	private Button secondaryObject;
	[SerializeField]
	private Button defaultStandaloneObject;
	[SerializeField]
	private Button defaultMobileObject;
	[SerializeField]
	private Button defaultSwitchObject;

	private EventSystem system;

	private void Start() {
		system = EventSystem.current;
		if(SelectOnStart) {
			StartCoroutine(delayedSelect());
		}
	}

	IEnumerator delayedSelect() {
		yield return null;
		SelectDefaultObject();
	}

	public void SelectDefaultObject() {
		// Selection happens only while the warning prompt is hidden and currentSelectedGameObject
		// is null, so an existing selection is kept.
		if(!Syrolin.GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible && 
			system.currentSelectedGameObject == null ) {
			// Falls back to secondaryObject when the default is unassigned or not active and
			// enabled. If neither qualifies, nothing is selected.
			if (defaultObject != null && defaultObject.isActiveAndEnabled) {
				defaultObject.Select();
			}
			else if (secondaryObject != null && secondaryObject.isActiveAndEnabled) {
				secondaryObject.Select();
			}
		}
	}

    private void Update()
    {
        if(InputManager.UpPressed || InputManager.DownPressed || InputManager.LeftPressed || InputManager.RightPressed)
        {
            if(system.currentSelectedGameObject == null)
            {
                SelectDefaultObject();
            }
        }
    }
}
