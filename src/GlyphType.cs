/*
 * Names the button glyphs; values run 0 to 6 in declaration order.
 */
using System;

[Serializable]
public enum GlyphType
{
	button_navigate,
	button_confirm,
	button_cancel,
	button_retry,
	button_action,
	button_p1action,
	button_p2action
}
