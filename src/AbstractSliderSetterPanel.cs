/*
 * Slider-and-text-field version of the setter panel. GrabValues loads the selected element's range
 * and value into the controls. SetValue snaps and clamps each new value and writes it to the
 * element at once. FinishedDragging turns a whole drag into one undo step by comparing against the
 * value held since the last grab or commit.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractSliderSetterPanel : AbstractSetterPanel {

    private float value;
    private float originalValue;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private InputField input;

    [SerializeField]
    private float sliderSnap = 10f;

    public override string ModifiedNameString {
        get {
            return string.Empty;
        }
    }

    public override bool IsActive {
        get {
            return false;
        }
    }

    public override void SetValueToElement(float val, EditableElement elem) {}

    /// <summary>
    /// A typed value goes as a finished drag; a text that is no number changes nothing.
    /// </summary>
    public void SetValue(string valString) {
        float val;
        if (float.TryParse(valString, out val)) {
            initialized = true;
            SetValue(val);
            FinishedDragging();
        }
    }

    /// <summary>
    /// Snaps to the nearest multiple of sliderSnap, then clamps to the range. With sliderSnap 10,
    /// 37 becomes 40, and 25 becomes 20 because Mathf.Round sends halves to the even integer. A max
    /// of 30 then turns 40 into 30. The first call after GrabValues only stores the value and arms
    /// the flag.
    /// </summary>
    public override void SetValue(float val) {
        value = val;
        if (initialized) {
            float snappedValue = Mathf.Round(value / sliderSnap) * sliderSnap;
            value = Mathf.Clamp(snappedValue, minValue, maxValue);
            SetContextualValue(value);
            input.text = value.ToString();
        }
        else
            initialized = true;
    }

    public void FinishedDragging() {
        if (value != originalValue)
            CreateUndoQueueAction(this, value, originalValue);
        originalValue = value;
    }

    public override void GrabValues() {
        Element = levelEditorSelectionManager.SelectedNode.Element;
        if (Element != null) {
            initialized = false;
            // The range is set before the value, so the slider does not clamp the new value
            // against the previous element's range.
            slider.minValue = minValue;
            slider.maxValue = maxValue;
            slider.value = propertyToRead;
            input.text = slider.value.ToString();

            originalValue = propertyToRead;
            value = originalValue;
        }
    }

}
