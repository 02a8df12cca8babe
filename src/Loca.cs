/*
 * Looks up localized text for a key. A missing or empty translation comes back as the key with a
 * "!" prefix, e.g. "!editor/modified_size". exists reports whether a translation is present.
 */
using UnityEngine;
using I2.Loc;

public static class Loca {
    public static string Get(string key) {
        string translation = LocalizationManager.GetTermTranslation(key);
        return (string.IsNullOrEmpty(translation) ? "!" + key : translation);
    }

    public static bool exists(string key) {
        string translation = LocalizationManager.GetTermTranslation(key);
        return (!string.IsNullOrEmpty(translation));
    }
}
