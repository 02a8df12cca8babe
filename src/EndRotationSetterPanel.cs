/*
 * Slider panel for an element's end rotation. It is active when CanChangeEndRotation is true and
 * is bounded by MinEndRotation and MaxEndRotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndRotationSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_end_rotation";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.CanChangeEndRotation;
        }
    }

    /// <summary>
    /// Reads Element, so it needs a selected element; GrabValues checks for null before reaching
    /// this.
    /// </summary>
    protected override float minValue {
        get {
            return Element.MinEndRotation;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxEndRotation;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.EndRotation = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.EndRotation = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.EndRotation;
        }
    }

}
