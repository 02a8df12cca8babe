/*
 * Field attribute that stores a method name and a button width. The width starts from the static
 * kDefaultButtonWidth, 80, read when each attribute is created.
 */
using System;
using UnityEngine;


[AttributeUsage(AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute {
    public static float kDefaultButtonWidth = 80;
    public readonly string MethodName;
    float _buttonWidth = kDefaultButtonWidth;
    public InspectorButtonAttribute(string MethodName) {
        this.MethodName = MethodName;
    }
    public float ButtonWidth {
        get {
            return this._buttonWidth;
        }
        set {
            this._buttonWidth = value;
        }
    }
}
