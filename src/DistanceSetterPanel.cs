/*
 * Slider panel for an element's distance. It is active when the element has DistanceChangeable
 * set, and it is bounded by MinDistance and MaxDistance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_distance";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.DistanceChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinDistance;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxDistance;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.Distance = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.Distance = val;
    }

    /// <summary>
    /// Reads from the current selection rather than from Element. GrabValues sets Element from that
    /// same selection just before reading, so the two agree there.
    /// </summary>
    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.Distance;
        }
    }

}
