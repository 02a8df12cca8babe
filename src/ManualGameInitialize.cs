using System;
using UnityEngine;

/// <summary>
/// Switches the game between editing and playing (level editor) and tells listeners.
/// </summary>
public class ManualGameInitialize : MonoBehaviour
{
	public event Action<bool> EditingStateChanged;

	public void SetEditing(bool editing)
	{
		Game.instance.CurrentlyEditing = editing;
		if ( EditingStateChanged != null )
		{
			EditingStateChanged(editing);
		}
	}
}
