/*
 * Turns on culture-info switching in the localization manager when started.
 */
using UnityEngine;

namespace I2.Loc
{
	public class AutoChangeCultureInfo : MonoBehaviour 
	{
		public void Start()
		{
			LocalizationManager.EnableChangingCultureInfo(true);
		}
	}
}
