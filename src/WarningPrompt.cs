/*
 * A singleton confirmation dialog. Callers set its texts with SetText; ShowPrompt then queues an
 * action, remembers and clears the current UI selection, shows a planet face and forces the menu
 * open. Confirm runs the queued actions and Cancel discards them; both then close the menu,
 * restore the remembered selection and hide both buttons. The cancel input also triggers Cancel
 * while the prompt is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrolin;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WarningPrompt : GameObjectSingleton<WarningPrompt> {
	[SerializeField]
	private DebugMenu menu;

	private const string defaultConfirmMessage = "warning/confirm";
	private const string defaultCancelMessage = "warning/cancel";

	public bool PromptIsVisible { get; private set; }

	[SerializeField]
	PlayerData defaultPlanet;

	[SerializeField]
	FaceConstructor faceConstructor;

	[SerializeField]
	Text mainTextBox;

	[SerializeField]
	Text subTextBox;

	[SerializeField]
	GameObject confirmButton;

	[SerializeField]
	Text confirmTextBox;

	[SerializeField]
	GameObject cancelButton;

	[SerializeField]
	Text cancelTextBox;

	[SerializeField]
	GameObject cachedSelectedObject;

	/// <summary>
	/// Set by ShowPrompt so that Update ignores cancel input on the frame the prompt opens, and
	/// that same press does not close it at once.
	/// </summary>
	bool skipaframe;

    readonly Queue<System.Action> actionQueue = new Queue<System.Action>();

	void Start() {
		PromptIsVisible = false;
		confirmButton.SetActive(false);
		cancelButton.SetActive(false);
	}

	void Update() {
		if (skipaframe) {
			skipaframe = false;
			return;
		}
		if (InputManager.CancelPressed && PromptIsVisible) {
			Cancel();
		}

	}

    public void ShowPrompt(System.Action act, PlayerData planet = null) {
		skipaframe = true;
		// Restored by Confirm or Cancel when it is not null.
		cachedSelectedObject = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(null);
		if (planet == null)
			planet = defaultPlanet;
		faceConstructor.PlaceFace(planet);

        if (act != null) {
            actionQueue.Enqueue(act); 
        }

		PromptIsVisible = true;
		menu.ForceState(true);

		// Selection goes to whichever button SetText left active, confirm first, so SetText has to
		// be called before ShowPrompt.
		if (confirmButton.activeInHierarchy) {
			confirmButton.GetComponent<Button>().Select();
		} else if(cancelButton.activeInHierarchy) {
			cancelButton.GetComponent<Button>().Select();
		}
	}

	public void SetText(string main, string sub, bool localize = true) {
		SetText(main, sub, defaultConfirmMessage, defaultCancelMessage, localize);
	}

	public void SetText(string main, string sub, string confirmMessage, string cancelMessage, bool localize = true) {

		if(localize) mainTextBox.text = Loca.Get(main);
		else mainTextBox.text = main;

		// An empty sub text hides its box and clears it.
		subTextBox.gameObject.SetActive(sub != string.Empty);
		if (sub == string.Empty) subTextBox.text = string.Empty;
		else if(localize) subTextBox.text = Loca.Get(sub);
		else subTextBox.text = sub;

		// An empty message hides its button, and that button's label is filled from the default
		// key instead.
		confirmButton.SetActive(confirmMessage != string.Empty);
		cancelButton.SetActive(cancelMessage != string.Empty);

		confirmTextBox.text = confirmMessage != string.Empty ? Loca.Get(confirmMessage) : Loca.Get(defaultConfirmMessage);
		cancelTextBox.text = cancelMessage != string.Empty ? Loca.Get(cancelMessage) : Loca.Get(defaultCancelMessage);
	
	}

	/// <summary>
	/// Execute the queue of commands after showing the prompt
	/// </summary>
	public void Confirm() {
		// Actions run in the order they were queued before the prompt is closed. Only those queued
		// before this confirm run; a follow-up prompt one of them shows stays open for its own.
		int confirmedCount = actionQueue.Count;
		PromptIsVisible = false;
		while (confirmedCount-- > 0) {
            System.Action act = actionQueue.Dequeue();
            act.Invoke();
		}
		// An action that called ShowPrompt set PromptIsVisible back to true, so returning here
		// leaves that prompt's buttons, menu and queue in place.
		if (PromptIsVisible) return;
		actionQueue.Clear();

		PromptIsVisible = false;
		menu.ForceState(false);

		if (cachedSelectedObject != null) {
			EventSystem.current.SetSelectedGameObject(cachedSelectedObject);
		}

		confirmButton.SetActive(false);
		cancelButton.SetActive(false);
	}

	public void Cancel() {
		actionQueue.Clear();
		PromptIsVisible = false;
		menu.ForceState(false);

		if (cachedSelectedObject != null) {
			EventSystem.current.SetSelectedGameObject(cachedSelectedObject);
		}

		confirmButton.SetActive(false);
		cancelButton.SetActive(false);
	}
}
