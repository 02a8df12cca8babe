using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This component handles all the logic on the Resolution UI dropdown.
/// </summary>
public class ResolutionDropdown : MonoBehaviour {

	#region FIELDS
	[SerializeField] Toggle fullscreenToggle;
	[SerializeField] Dropdown resolutionDropdown;
	[SerializeField] List<Resolution> resolutions = new List<Resolution>();
	/// <summary>
	/// Both flags start true so that setting value and isOn in Start does not fire the callbacks
	/// and apply settings again.
	/// </summary>
	bool ignoreRes = true;
	bool ignoreFS = true;
	int index;
	#endregion

	#region UNITY
	void Start()
	{
		resolutionDropdown.ClearOptions();
		resolutions = Screen.resolutions.ToList();

		var opts = new List<string>();

		for(int i = 0; i < resolutions.Count; i++)
		{
			var r = resolutions[i];
			var str = r.width + "x" + r.height + " (" + r.refreshRate + ")";

			// The match uses the window size, not currentResolution, and the last matching entry
			// wins, so several refresh rates pick the highest index.
			if(r.width == Screen.width && r.height == Screen.height)
				index = i;

			opts.Add(str);
		}

		resolutionDropdown.AddOptions(opts);
		// If nothing matches, index stays 0 and the first entry is shown.
		resolutionDropdown.value = index;
		fullscreenToggle.isOn = Screen.fullScreen;

		ignoreRes = false;
		ignoreFS = false;
	}

	#endregion

	#region PUBLIC

	/// <summary>
	/// invoke from the monobehaviour dropdown callback
	/// </summary>
	public void NewValue(int val)
	{
		if(ignoreRes)
			return;

		index = val;

		SetResolutionFromIndex();
	}

	void SetResolutionFromIndex()
	{
		// Keeps the current fullscreen state and changes only size and refresh rate.
		Screen.SetResolution(resolutions[index].width, resolutions[index].height, Screen.fullScreen, resolutions[index].refreshRate);
	}

	/// <summary>
	/// Set if the game should be ran in full screen or not.
	/// Invoke from the monobehaviour toggle callback.
	/// </summary>
	public void SetFullscreen(bool state)
	{
		if(ignoreFS)
			return;

		Screen.fullScreen = state;
	}

	#endregion
}
