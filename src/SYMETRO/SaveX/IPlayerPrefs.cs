namespace SYMETRO.SaveX {
	/// <summary>
	/// A settings store with the calls of UnityEngine.PlayerPrefs (plus longs), so stores and
	/// decorators such as CryptoDecorator can be stacked.
	/// </summary>
	public interface IPlayerPrefs {
		bool HasKey (string key);
		void DeleteKey (string key);
		void DeleteAll ();
		void Save ();
		void SetInt (string key, int val);
		void SetLong (string key, long val);
		void SetString (string key, string val);
		void SetFloat (string key, float val);
		int GetInt (string key, int defaultValue = 0);
		long GetLong (string key, long defaultValue = 0L);
		string GetString (string key, string defaultValue = "");
		float GetFloat (string key, float defaultValue = 0.0f);
	}
}
