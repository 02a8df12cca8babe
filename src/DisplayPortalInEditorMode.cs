/*
 * Mirrors the game's editing state into the Animator's "editor" bool. OnEnable subscribes to
 * ManualGameInitialize's change event and immediately applies Game.instance.CurrentlyEditing.
 * Without a ManualGameInitialize in the scene, the bool is never set.
 */
using UnityEngine;

public class DisplayPortalInEditorMode : MonoBehaviour {
	private Animator animator;
	private ManualGameInitialize manualGameInitialize;
	private readonly int portalEditorId = Animator.StringToHash("editor");

	private void OnEnable() {
		animator = GetComponent<Animator>();
		manualGameInitialize = FindObjectOfType<ManualGameInitialize>();

		if(manualGameInitialize != null) {
			manualGameInitialize.EditingStateChanged += EditingStateChanged;

			EditingStateChanged(Game.instance.CurrentlyEditing);
		}
	}

	private void OnDisable() {
		if(manualGameInitialize != null) {
			manualGameInitialize.EditingStateChanged -= EditingStateChanged;
		}
	}

	private void EditingStateChanged(bool state) {
		animator.SetBool(portalEditorId, state);
	}
}
