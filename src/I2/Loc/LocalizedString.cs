/*
 * Serializable wrapper around a term that converts implicitly to and from string, translating on
 * conversion and then applying localization parameters.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	[Serializable]
	public struct LocalizedString
	{
		public string 	 mTerm;
        public bool mRTL_IgnoreArabicFix;
        public int mRTL_MaxLineLength;
        public bool mRTL_ConvertNumbers;

		public static implicit operator string(LocalizedString s)
		{
			return s.ToString();
		}

		public static implicit operator LocalizedString( string term )
		{
			return new LocalizedString() { mTerm = term };
		}

		public override string ToString()
		{
            // Both flags are inverted: with default field values the Arabic fix is applied,
            // numbers are ignored and the max line length is 0.
            string res = LocalizationManager.GetTermTranslation(mTerm, !mRTL_IgnoreArabicFix, mRTL_MaxLineLength, !mRTL_ConvertNumbers);
            LocalizationManager.ApplyLocalizationParams (ref res);
            return res;
		}
	}
}
