using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Remembers a button (the one selected when CacheSelectedButton runs, e.g. from the button that
/// opens a sub menu) so RestoreCachedSelectedButton can select it again.
/// </summary>
public class SelectedButtonCache : MonoBehaviour
{
	public Button CachedButton { get; set; }

	public void CacheSelectedButton ()
	{
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		if ( selected != null )
			CachedButton = selected.GetComponent<Button>();
	}
}
