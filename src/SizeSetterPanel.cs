/*
 * Slider panel for an element's size. It is active when CanResize is true and is bounded by
 * MinSize and MaxSize; snapping and undo come from the base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_size";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.CanResize;
        }
    }

    protected override float minValue {
        get {
            return Element.MinSize;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxSize;
        }
    }

    /// <summary>
    /// Changes the element while the slider moves, so the resize is visible before the drag ends.
    /// </summary>
    protected override void SetContextualValue(float val) {
        Element.Size = val;
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.Size = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.Size;
        }
    }

}
