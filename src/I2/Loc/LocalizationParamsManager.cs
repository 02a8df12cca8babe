/*
 * Keeps a per-object list of named parameter values that localization reads through
 * ILocalizationParamsManager. Lookups and updates scan the list and take the first matching name.
 * Setting a value can also re-run the Localize component on the same GameObject, so its text picks
 * up the new value right away.
 */
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		[System.Serializable]
		public struct ParamValue
		{
			public string Name;
			public string Value;
		}
		[SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();
		
		/// <summary>
		/// Returns null both when the list is null and when no entry has this name.
		/// </summary>
		public string GetParameterValue( string ParamName )
		{
			if (_Params!=null)
                for (int i = 0, imax = _Params.Count; i < imax; i++)
                    if (_Params[i].Name == ParamName)
						return _Params[i].Value;
			return null;
		}
		
		public void SetParameterValue (string ParamName, string ParamValue, bool localize = true)
		{
			bool found = false;
            for (int i = 0, imax = _Params.Count; i < imax; i++)
                if (_Params[i].Name == ParamName)
                {
                    // ParamValue is a struct, so the list indexer yields a copy; the edited copy
                    // must be written back or the change is lost.
                    var valuePair = _Params[i];
                    valuePair.Value = ParamValue;
                    _Params[i] = valuePair;
					found = true;
					break;
				}

			// An unknown name is appended as a new entry rather than ignored.
			if (!found)
				_Params.Add (new ParamValue(){Name=ParamName, Value=ParamValue});
			
			if (localize)
				OnLocalize();
		}
		
		public void OnLocalize ()
		{
			Localize localize = GetComponent<Localize>();
			if (localize != null)
				localize.OnLocalize (true);
		}
	}
}
