/*
 * Slider panel for an element's speed. It is active when SpeedChangeable is true and is bounded by
 * MinSpeed and MaxSpeed; snapping and undo come from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_speed";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.SpeedChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinSpeed;
        }
    }

    /// <summary>
    /// Reads Element, so it depends on GrabValues having set a non-null element first.
    /// </summary>
    protected override float maxValue {
        get {
            return Element.MaxSpeed;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.Speed = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.Speed = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.Speed;
        }
    }

}
