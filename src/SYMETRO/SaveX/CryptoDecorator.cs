using System.Linq;
using System;
using System.Security.Cryptography;
using System.Text;

namespace SYMETRO.SaveX {
	/// <summary>
	/// Crypto decorator. Decorates IPlayerPrefs for crypted settings
	/// access.
	/// </summary>
	public class CryptoDecorator : AbstractSaveXDecorator {
		/// <summary>
		/// Mixed into every per-key password; changing it changes how all stored values are
		/// encrypted.
		/// </summary>
		private readonly string key;
		private readonly bool useXor;
		/// <summary>
		/// Created on the first hash and shared by all instances.
		/// </summary>
		private static SHA1Managed sha1;

		/// <summary>
		/// Initializes a new instance of the <see cref="SYMETRO.SaveX.CryptoDecorator"/> class.	
		/// </summary>
		/// <param name="input">Input.</param>
		public CryptoDecorator (IPlayerPrefs input) : this (input, "YOUR_SAVE_ENCRYPTION_KEY", true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SYMETRO.SaveX.CryptoDecorator"/> class.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="key">Key.</param>
		/// <param name="xor">If set to <c>true</c> xor.</param>
		public CryptoDecorator (IPlayerPrefs input, string key, bool xor) : base (input)
		{
			this.key = key;
			this.useXor = xor;
		}
		/// <summary>
		/// Sha1 hash function for value and key.
		/// </summary>
		/// <returns>The hash.</returns>
		/// <param name="stringToHash">String to hash.</param>
		public static string Sha1Hash(string stringToHash){
			if (sha1 == null) {
				sha1 = new SHA1Managed ();
			}
			// A SHA-1 digest is 20 bytes, so the Base64 text is always 28 characters and never
			// empty.
			return Convert.ToBase64String (sha1.ComputeHash (Encoding.UTF8.GetBytes (stringToHash)));
		}

		/// <summary>
		/// Stored keys are hashes, so the original key names cannot be listed back from the store.
		/// </summary>
		private string cryptedKey(string key){
			return Sha1Hash (key);
		}

		/// <summary>
		/// Determine if a particular setting exist or not.
		/// </summary>
		public override bool HasKey (string key)
		{
			return input.HasKey (cryptedKey(key));
		}

		/// <summary>
		/// Delete a particular setting.
		/// </summary>
		public override void DeleteKey (string key)
		{
			input.DeleteKey (cryptedKey(key));
		}

		/// <summary>
		/// Deletes all settings.
		/// </summary>
		public override void DeleteAll ()	
		{
			input.DeleteAll ();
		}

		/// <summary>
		/// Save file content to disk.
		/// </summary>
		public override void Save ()	
		{
			input.Save ();
		}

		/// <summary>
		/// Set a setting as int.
		/// </summary>
		public override void SetInt (string key, int val)	
		{
			// Numbers are stored as text, so the getters parse them back.
			SetString (key, val.ToString ());
		}

		/// <summary>
		/// Set a setting as long.
		/// </summary>
		public override void SetLong (string key, long val)	
		{
			SetString (key, val.ToString ());
		}

		private string encryptionPW(string key){
			return Sha1Hash (key + this.key);
		}

		private static int computeXorOperand(string cryptedKey) {
			// Sum of the character codes, with the first character counted twice.
			return cryptedKey.Sum(c => (int)c) + (int)(cryptedKey[0]);
		}

		private static int computePlusOperand(int xor) {
			// Bits set both in xor and in the position below, e.g. 6 (110) and 12 (1100) give 4
			// (100).
			return xor & (xor << 1);
		}

		/// <summary>
		/// Set a setting as string.
		/// </summary>
		public override void SetString (string key, string val)	
		{
			string ckey = cryptedKey (key);
			if (useXor) {
				int xor = computeXorOperand(ckey);
				int addiv = computePlusOperand(xor);
				// Since + binds before ^, each char becomes (c + addiv) ^ xor, cut to 16 bits;
				// GetString undoes these steps in reverse order.
				val = val
					.Select (c => (char)(c + addiv ^ xor))
						.Aggregate (string.Empty, (current, xoredChar) => current + xoredChar);
			}
			input.SetString (ckey, Helper.EncryptString (val, encryptionPW(ckey)));

		}

		/// <summary>
		/// Set a setting as float.
		/// </summary>
		public override void SetFloat (string key, float val)	
		{
			SetString (key, val.ToString ());
		}

		/// <summary>
		/// Get a setting as int.
		/// </summary>
		public override int GetInt (string key, int defaultValue = 0)	
		{
			string storedText = GetString (key, defaultValue.ToString ());
			int result;
			// Stored text that does not parse yields defaultValue.
			return int.TryParse (storedText, out result) ?
				result :
				defaultValue;
		}

		/// <summary>
		/// Get a setting as long.
		/// </summary>
		public override long GetLong (string key, long defaultValue = 0L)	
		{
			string storedText = GetString (key, defaultValue.ToString ());
			long result;
			return long.TryParse (storedText, out result) ?
				result :
				defaultValue;
		}

		/// <summary>
		/// Get setting as string.
		/// </summary>
		public override string GetString (string key, string defaultValue = "")	
		{
			// A missing key returns defaultValue as given, without decrypting.
			if (!HasKey (key)) {
				return defaultValue;
			}
			string ckey = cryptedKey (key);
			string cryptedResult = Helper.DecryptString (input.GetString (ckey, defaultValue), encryptionPW(ckey));
			string result = cryptedResult;
			if (useXor) {
				int xor = computeXorOperand(ckey);
				int  addiv = computePlusOperand(xor);
				result = cryptedResult
					.Select (c => (char)((xor ^ c) - addiv))
						.Aggregate (string.Empty, (current, realChar) => current + realChar);
			}
			return result;
		}

		/// <summary>
		/// Get setting as float.
		/// </summary>
		public override float GetFloat (string key, float defaultValue = 0.0f)	
		{
			string storedText = GetString (key, defaultValue.ToString ());
			float result;
			return float.TryParse (storedText, out result) ?
				result :
				defaultValue;
		}
	}
}
