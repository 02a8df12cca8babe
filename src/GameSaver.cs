/*
 * Static wrapper over the encrypted save file. Every id passes through ExtendString first, so
 * callers use short ids while the stored keys carry a "tpl" prefix. Loads fall back to 0, false or
 * an empty string when a key is absent.
 */
using SYMETRO.SaveX;
using UnityEngine;

public class GameSaver : MonoBehaviour {
    public static void SaveInt(string id, int value) {
        id = ExtendString(id);
        SaveFactory.CryptedSaveFile.SetInt(id, value);
    }

    public static void SaveBool(string id, bool value) {
        id = ExtendString(id);
        int result = (value) ? 1 : 0;
        SaveFactory.CryptedSaveFile.SetInt(id, result);
    }

    public static void SaveFloat(string id, float value) {
        id = ExtendString(id);
        SaveFactory.CryptedSaveFile.SetFloat(id, value);
    }

    public static void SaveString(string id, string value) {
        id = ExtendString(id);
        SaveFactory.CryptedSaveFile.SetString(id, value);
    }

    public static int LoadInt(string id) {
        id = ExtendString(id);
        return SaveFactory.CryptedSaveFile.GetInt(id, 0);
    }

    public static bool LoadBool(string id) {
        id = ExtendString(id);
        int result = SaveFactory.CryptedSaveFile.GetInt(id, 0);
        // Only a stored 1 reads as true. A missing key gives the default 0 and so false, and so
        // does any other number saved under the same id with SaveInt.
        return (result == 1) ? true : false;
    }

    public static float LoadFloat(string id) {
        id = ExtendString(id);
        return SaveFactory.CryptedSaveFile.GetFloat(id, 0);
    }

    public static string LoadString(string id) {
        id = ExtendString(id);
        return SaveFactory.CryptedSaveFile.GetString(id, string.Empty);
    }

    public static bool HasKey(string id) {
        id = ExtendString(id);
        return SaveFactory.CryptedSaveFile.HasKey(id);
    }

    public static void Remove(string id) {
        id = ExtendString(id);
        SaveFactory.CryptedSaveFile.DeleteKey(id);
    }

    /// <summary>
    /// "coins" becomes "tplcoins". HasKey and Remove add the same prefix, so they see exactly the
    /// keys the setters wrote.
    /// </summary>
    public static string ExtendString(string original) {
        original = "tpl" + original;
        return original;
    }
}
