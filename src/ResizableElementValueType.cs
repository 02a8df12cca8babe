/*
 * Lists three modes, Normal, Invert and Absolute, for a resizable element's value.
 */
using System;

[Serializable]
public enum ResizableElementValueType {
	Normal,
	Invert,
	Absolute
}
