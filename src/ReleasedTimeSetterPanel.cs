/*
 * Slider panel for an element's released time. It is active when ReleasedTimeChangeable is true
 * and is bounded by MinReleasedTime and MaxReleasedTime; snapping and undo come from the base
 * class.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReleasedTimeSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_released_time";
        }
    }

    /// <summary>
    /// Returns false with nothing selected, before reading any element flag.
    /// </summary>
    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.ReleasedTimeChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinReleasedTime;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxReleasedTime;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.ReleasedTime = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.ReleasedTime = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.ReleasedTime;
        }
    }

}
