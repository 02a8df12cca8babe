/*
 * Slider panel for an element's time offset. It is active when TimeOffsetChangeable is true and is
 * bounded by MinTimeOffset and MaxTimeOffset; snapping and undo come from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeOffsetSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_time_offset";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.TimeOffsetChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinTimeOffset;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxTimeOffset;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.TimeOffset = val;
    }

    /// <summary>
    /// Sets the given element directly, bypassing the snapping and clamping that SetValue applies.
    /// </summary>
    public override void SetValueToElement(float val, EditableElement elem) {
        elem.TimeOffset = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.TimeOffset;
        }
    }

}
