/*
 * Static read-only facade over the InputStateManager singleton, so callers can query input without
 * holding a reference. Each property reads the matching public field on every access, so values
 * reflect the most recent InputStateManager Update. Most Pressed values are true for a single
 * frame, but UpPressed and DownPressed stay true while the stick is held.
 */
using UnityEngine;
using Rewired;

public class InputManager {

	// --- Public properites
	public static bool LeftPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.LeftPressed;}}
	public static bool RightPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.RightPressed;}}
	public static bool UpPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.UpPressed;}}
	public static bool DownPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.DownPressed;}}
	public static bool CancelPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.CancelPressed;}}
	public static bool QuitPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.QuitPressed;}}
	public static bool SubmitPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.SubmitPressed;}}
	/// <summary>
	/// Reads the field AllPlayerAction under a different name.
	/// </summary>
	public static bool AllActionPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.AllPlayerAction;}}
	public static bool Action1Held{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.Action1Held;}}
	public static bool Action2Held{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.Action2Held;}}
	public static bool MenuPressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.MenuPressed;}}
	public static bool ExplodePressed{get{return Syrolin.GameObjectSingleton<InputStateManager>.Instance.ExplodePressed;}}
}
