/*
 * Lists the editing modes an editor can be in, from None to Elements.
 */
using System;

[Serializable]
public enum EditMode
{
	None,
	CameraPan,
	DrawPlatform,
	Selecting,
	CameraAndSelecting,
	Elements
}
