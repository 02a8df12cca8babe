/*
 * Registers itself as a global parameter source while enabled, adding itself to the manager's list
 * at most once and re-localizing everything when it does. Subclasses override GetParameterValue,
 * since the base returns null for every name.
 */
namespace I2.Loc
{
	using UnityEngine;

	public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
	{
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll(true);
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue(string ParamName)
        {
           return null;
        }
       
	}
}
