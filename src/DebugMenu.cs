/*
 * Open/closed state for a panel. Every public method sets isOpen and goes through
 * SetContainerState, which updates the visuals and raises OnOpenStateChanged with the new state,
 * even when it has not changed.
 */
using System;
using UnityEngine;

public class DebugMenu : MonoBehaviour {
    public bool IsOpen {
        get { return isOpen; }
    }

    [SerializeField] private GameObject container;

    [SerializeField] private bool isOpen;

    [SerializeField] private Animator optionalAnimator;
    private readonly int containerActiveId = Animator.StringToHash("active");

    public event System.Action<bool> OnOpenStateChanged;

    void Start() {

    }

    public void Toggle() {
        isOpen = !isOpen;
        SetContainerState(isOpen);
    }

    public void ForceOpen() {
        isOpen = true;
        SetContainerState(isOpen);
    }

    public void ForceClosed() {
        isOpen = false;
        SetContainerState(isOpen);
    }

    public void ForceState(bool state) {
        isOpen = state;
        SetContainerState(isOpen);
    }

    private void SetContainerState(bool state) {
        // With an animator, the container stays active in both states and the "active" bool
        // decides how it shows; without one, the container itself is toggled.
        if (optionalAnimator != null) {
            container.SetActive(true);
            optionalAnimator.SetBool(containerActiveId, state);
        }
        else {
            container.SetActive(state);
        }

        if ( OnOpenStateChanged != null )
        {
            OnOpenStateChanged(state);
        }
    }
}
