/*
 * Fills a UI Dropdown on the same GameObject with the translations of a list of terms, one option
 * per term in list order. It refreshes on Start, on every OnEnable and whenever the localization
 * manager raises its localize event. Refreshes are skipped while the component is disabled or
 * inactive, or before a current language is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/Localize Dropdown")]
	public class LocalizeDropdown : MonoBehaviour
	{
		public List<string>   _Terms = new List<string>();
		
		#region MonoBehaviour
		
		public void Start()
		{
			LocalizationManager.OnLocalizeEvent += OnLocalize;
			OnLocalize();
		}
		
		public void OnDestroy()
		{
			// Unsubscribing stops the static event from calling into a destroyed component.
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}
		
		void OnEnable()
		{
			OnLocalize();
		}
		
		public void OnLocalize()
		{
			if (!enabled  ||  gameObject==null || !gameObject.activeInHierarchy) return;
			if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage)) return;
			
			UpdateLocalization ();
		}

		public void UpdateLocalization ()
		{
			var dropdown = GetComponent<UnityEngine.UI.Dropdown>();
			if (dropdown == null) return;

			// Options are rebuilt from scratch, so any options added elsewhere are dropped.
			dropdown.options.Clear();
			foreach (var term in _Terms)
			{
				var translation = LocalizationManager.GetTermTranslation(term);
				dropdown.options.Add (new UnityEngine.UI.Dropdown.OptionData(translation));
			}
			dropdown.RefreshShownValue ();
		}
		#endregion
}
}
