/*
 * Slider panel for an element's pressed time. It is active when PressedTimeChangeable is true and
 * is bounded by MinPressedTime and MaxPressedTime; snapping and undo come from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressedTimeSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_pressed_time";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.PressedTimeChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinPressedTime;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxPressedTime;
        }
    }

    /// <summary>
    /// Writes to the panel's Element at once during a drag; the undo step is only queued when the
    /// drag finishes.
    /// </summary>
    protected override void SetContextualValue(float val) {
        Element.PressedTime = val;
    }
    
    public override void SetValueToElement(float val, EditableElement elem) {
        elem.PressedTime = val;
    }
    
    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.PressedTime;
        }
    }
}
