using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle based setting
/// </summary>
public class ToggleBasedSetting : MonoBehaviour
{
    /// <summary>
    /// The toggle element
    /// </summary>
    [SerializeField]
    private Toggle toggle;

    /// <summary>
    /// Happens when the active value was changed
    /// </summary>
    public event Action<bool> OnActiveChanged;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is on
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is on; otherwise, <c>false</c>.
    /// </value>
    public bool IsOn
    {
        get
        {
            // The toggle reference must be assigned in the inspector, or both accessors fail.
            return toggle.isOn;
        }

        set
        {
            // Setting isOn may also raise the toggle's own onValueChanged listeners.
            toggle.isOn = value;
            if (OnActiveChanged != null)
            {
                // Listeners receive the value read back from the toggle, not the argument passed
                // in.
                OnActiveChanged(IsOn);
            }
        }
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public void SetValue(bool value)
    {
        // Only notifies listeners and leaves the toggle untouched, so it can serve as a toggle
        // callback without setting isOn again.
        if (OnActiveChanged != null)
        {
            OnActiveChanged(value);
        }
    }
}
