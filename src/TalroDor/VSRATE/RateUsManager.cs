using UnityEngine;

namespace TalroDor.VSRATE
{
	/// <summary>
	/// Holds the rate-us window (hidden, with its StarsManager) in the scene and shows it on request.
	/// </summary>
	public class RateUsManager : MonoBehaviour
	{
		[SerializeField]
		private GameObject rateUsWindow;

		/// <summary>
		/// Does nothing when the scene has no RateUsManager.
		/// </summary>
		public static void ShowRateUsWindows ()
		{
			RateUsManager manager = FindObjectOfType<RateUsManager>();
			if ( manager != null )
				manager.rateUsWindow.SetActive(true);
		}
	}
}
