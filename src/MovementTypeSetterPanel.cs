/*
 * Panel that picks an element's movement curve from a fixed set through a row of toggles, where
 * toggle i stands for curves[i]. GrabValues finds which stored curve the selected element uses and
 * turns that toggle on. SetValue applies a newly chosen curve and queues an undo step holding the
 * old and the new index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementTypeSetterPanel : AbstractSetterPanel {

    [SerializeField]
    private AnimationCurve[] curves;
    [SerializeField]
    private Toggle[] buttons;

    private int oldValue;

    public override string ModifiedNameString {
        get {
            return "editor/modified_movement_type";
        }
    }

    public override bool IsActive {
        get {
            if (Element == null)
                return false;
            return Element.CurveChangeable;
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

    protected override void SetContextualValue(float val) {
        Element.Curve = curves[(int)val];
    }

    /// <summary>
    /// Matches only by the in-tangents of the first two keyframes, so every stored curve and the
    /// element's curve need at least two keys. When nothing matches, or no changeable element is
    /// selected, it logs and returns index 0.
    /// </summary>
    protected override float propertyToRead {
        get {
            if (Element != null && levelEditorSelectionManager.SelectedNode != null && Element.CurveChangeable) {
                Keyframe[] elementKeys = levelEditorSelectionManager.SelectedNode.Element.Curve.keys;
                for (int i = 0; i < curves.Length; i++) {
                    if (curves[i].keys[0].inTangent == elementKeys[0].inTangent && curves[i].keys[1].inTangent == elementKeys[1].inTangent)
                        return i;
                }
            }
            Debug.Log("not matching");
            return 0;
        }
    }

    public override void SetValueToElement(float val, EditableElement elem) {
        elem.Curve = curves[(int)val];
    }

    public override void SetValue(float val) {
        // Ignores the call unless the toggle at that index is on, so a toggle being switched off
        // changes nothing.
        if (buttons[(int)val].isOn) {
            if (initialized) {
                CreateUndoQueueAction(this, val, oldValue);
                SetContextualValue(val);
                oldValue = (int)val;
            }
            else
                initialized = true;
        }
    }

    public override void GrabValues() {
        Element = levelEditorSelectionManager.SelectedNode.Element;
        if (Element != null) {
            // The toggle's change fired by the grab is swallowed; a toggle already on fires none.
            initialized = false;
            buttons[(int)propertyToRead].isOn = true;
            initialized = true;
        }
        // Also runs when no element is selected; in that case propertyToRead returns 0.
        oldValue = (int)propertyToRead;
    }

}
