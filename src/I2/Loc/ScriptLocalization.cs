/*
 * Static shortcuts for fetching a term's translation with increasing control over right-to-left
 * handling; each overload forwards its arguments to LocalizationManager.GetTermTranslation.
 */
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		#region Public

		public static string Get (string Term)
		{
			// Applies the RTL fix only when the current language is right-to-left.
			return LocalizationManager.GetTermTranslation (Term, LocalizationManager.IsRight2Left);
		}

		public static string Get (string Term, bool FixForRTL)
		{
			return LocalizationManager.GetTermTranslation (Term, FixForRTL);
		}

		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL)
		{
			return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL);
		}

        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);
        }
        #endregion

    }
}
