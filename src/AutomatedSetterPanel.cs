/*
 * Panel for the automate option. It is active only when an element is selected and that element's
 * CanAutomate is true. Every value member returns zero or does nothing, so this panel edits no
 * float property and queues no undo step through the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutomatedSetterPanel : AbstractSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_automated";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.CanAutomate;
        }
    }

    protected override float minValue {
        get {
            return 0;
        }
    }

    protected override float maxValue {
        get {
            return 0;
        }
    }

    protected override float propertyToRead {
        get {
            return 0;
        }
    }

    public override void GrabValues() {}

    public override void SetValue(float val) {}

    public override void SetValueToElement(float val, EditableElement elem) {}

    protected override void SetContextualValue(float val) {}

}
