/*
 * Slider panel for an element's button channel. It is shown when the element allows the channel to
 * change, and it is bounded by the element's MinButtonChannel and MaxButtonChannel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChannelSetterPanel : AbstractSliderSetterPanel {

    public override string ModifiedNameString {
        get {
            return "editor/modified_button_channel";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.ButtonChannelChangeable;
        }
    }

    protected override float minValue {
        get {
            return Element.MinButtonChannel;
        }
    }

    protected override float maxValue {
        get {
            return Element.MaxButtonChannel;
        }
    }

    protected override void SetContextualValue(float val) {
        Element.ButtonChannel = val;
    }

    /// <summary>
    /// Writes to the element passed in rather than to the panel's Element, so a value can be
    /// applied to an element other than the one currently shown.
    /// </summary>
    public override void SetValueToElement(float val, EditableElement elem) {
        elem.ButtonChannel = val;
    }

    protected override float propertyToRead {
        get {
            return levelEditorSelectionManager.SelectedNode.Element.ButtonChannel;
        }
    }

}
