using UnityEngine;

namespace SYMETRO.SaveX {
	/// <summary>
	/// The game's save stores: SaveFile writes PlayerPrefs as they are, CryptedSaveFile encrypts
	/// keys and values on top of it. Every change asks the BatchSaver to write the file at the end
	/// of the frame, so a frame's changes reach the disk in one write.
	/// </summary>
	public static class SaveFactory {
		private static IPlayerPrefs saveFile;
		private static IPlayerPrefs cryptedSaveFile;
		private static BatchSaver batchSaver;

		public static IPlayerPrefs SaveFile {
			get {
				if (saveFile == null) {
					saveFile = new PlayerPrefsSaveFile ();
				}
				return saveFile;
			}
		}

		public static IPlayerPrefs CryptedSaveFile {
			get {
				if (cryptedSaveFile == null) {
					cryptedSaveFile = new CryptoDecorator (SaveFile);
				}
				return cryptedSaveFile;
			}
		}

		/// <summary>
		/// Made on first use on an object of its own that survives scene loads, and made again
		/// when that object was destroyed.
		/// </summary>
		public static BatchSaver BatchSaver {
			get {
				if (batchSaver == null) {
					GameObject saverObject = new GameObject ("BatchSaver");
					Object.DontDestroyOnLoad (saverObject);
					batchSaver = saverObject.AddComponent<BatchSaver> ();
				}
				return batchSaver;
			}
		}

		/// <summary>
		/// PlayerPrefs has no longs, so they are kept as text.
		/// </summary>
		private class PlayerPrefsSaveFile : IPlayerPrefs {
			public bool HasKey (string key) {
				return PlayerPrefs.HasKey (key);
			}

			public void DeleteKey (string key) {
				PlayerPrefs.DeleteKey (key);
				BatchSaver.RequestSave ();
			}

			public void DeleteAll () {
				PlayerPrefs.DeleteAll ();
				BatchSaver.RequestSave ();
			}

			public void Save () {
				PlayerPrefs.Save ();
			}

			public void SetInt (string key, int val) {
				PlayerPrefs.SetInt (key, val);
				BatchSaver.RequestSave ();
			}

			public void SetLong (string key, long val) {
				SetString (key, val.ToString ());
			}

			public void SetString (string key, string val) {
				PlayerPrefs.SetString (key, val);
				BatchSaver.RequestSave ();
			}

			public void SetFloat (string key, float val) {
				PlayerPrefs.SetFloat (key, val);
				BatchSaver.RequestSave ();
			}

			public int GetInt (string key, int defaultValue = 0) {
				return PlayerPrefs.GetInt (key, defaultValue);
			}

			public long GetLong (string key, long defaultValue = 0L) {
				long result;
				return long.TryParse (PlayerPrefs.GetString (key, string.Empty), out result) ? result : defaultValue;
			}

			public string GetString (string key, string defaultValue = "") {
				return PlayerPrefs.GetString (key, defaultValue);
			}

			public float GetFloat (string key, float defaultValue = 0.0f) {
				return PlayerPrefs.GetFloat (key, defaultValue);
			}
		}
	}
}
