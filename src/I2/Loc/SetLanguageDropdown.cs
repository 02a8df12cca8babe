using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
	public class SetLanguageDropdown : MonoBehaviour 
	{
		void OnEnable()
		{
			var dropdown = GetComponent<UnityEngine.UI.Dropdown>();
			if (dropdown == null) return;

			// Record Current Language
			string CurrentLanguage = LocalizationManager.CurrentLanguage;

			// No sources have been initialized yet
			if (LocalizationManager.Sources.Count == 0)
				LocalizationManager.UpdateSources();

			// Add an option for each language
			List<string> Languages = LocalizationManager.GetAllLanguages (true);
			dropdown.ClearOptions();
			dropdown.AddOptions (Languages);
			// IndexOf returns -1 when the current language is not in the list.
			dropdown.value = Languages.IndexOf (CurrentLanguage);

			// Make sure the callback is added only once
			dropdown.onValueChanged.RemoveListener(OnValueChanged);
			dropdown.onValueChanged.AddListener(OnValueChanged);
		}

		private void OnValueChanged (int index)
		{
			var dropdown = GetComponent<UnityEngine.UI.Dropdown>();

			if (index < 0)
			{
				index = 0;
				dropdown.value = index;
			}

			// The option text is used as the language name, so options must hold the names exactly
			// as GetAllLanguages returns them.
			LocalizationManager.CurrentLanguage = dropdown.options[index].text;
		}
	}
}
