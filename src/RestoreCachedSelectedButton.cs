/*
 * Reselects the button held by a SelectedButtonCache in the scene, then clears it so it is
 * restored only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestoreCachedSelectedButton : MonoBehaviour {

	
	public void Restore()
	{
		SelectedButtonCache cache = FindObjectOfType<SelectedButtonCache>();

		if( cache != null )
			if( cache.CachedButton != null )
			{
				cache.CachedButton.Select();
				cache.CachedButton = null;
			}
	}

}
