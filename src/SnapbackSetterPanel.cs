/*
 * Slider panel for an element's snapback. The range comes from MinSnapback and MaxSnapback, while
 * the value is read from and written to SnapbackMultiplier. It is active when SnapbackChangeable
 * is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnapbackSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_snapback";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.SnapbackChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinSnapback;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxSnapback;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.SnapbackMultiplier = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.SnapbackMultiplier = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.SnapbackMultiplier;
        }
    }

}
