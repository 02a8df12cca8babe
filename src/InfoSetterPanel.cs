/*
 * Panel that is always active, even with nothing selected, and has an empty ModifiedNameString.
 * Every value member returns zero or does nothing, so it changes no element and queues no undo
 * step through the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoSetterPanel : AbstractSetterPanel {

    public override string ModifiedNameString {
        get {
            return string.Empty;
        }
    }

    public override bool IsActive {
        get {
            return true;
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
