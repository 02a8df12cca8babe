/*
 * Switches time bomb mode on or off and saves it at once.
 */
using Syrolin;
using UnityEngine;

public class DebugHardcoreMode : MonoBehaviour
{
	public void Activate ()
	{
		TimeBombModeManager.Instance.TimeBombMode = true;
		TimeBombModeManager.Instance.SaveData();
	}

	public void Deactivate ()
	{
		TimeBombModeManager.Instance.TimeBombMode = false;
		TimeBombModeManager.Instance.SaveData();
	}
}
