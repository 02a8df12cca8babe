using UnityEngine;
using I2.Loc;

/// <summary>
/// Thin lookup over I2 Localization.
/// </summary>
public static class Loca {
    public static string Get(string key) {
        string translatedKey = LocalizationManager.GetTermTranslation(key);
        // A missing term returns the key prefixed with "!", so untranslated text stays visible.
        return (string.IsNullOrEmpty(translatedKey) ? "!" + key : translatedKey);
    }

    public static bool exists(string key) {
        string translatedKey = LocalizationManager.GetTermTranslation(key);
        return (!string.IsNullOrEmpty(translatedKey));
    }
}
