using System;
using System.Security.Cryptography;

namespace SYMETRO.SaveX {
	/// <summary>
	/// The save file's cipher: AES-256-CBC with a key derived from the password (PBKDF2-SHA256 over
	/// a random salt). The result is Base64 of salt, IV and ciphertext, so equal texts encrypt
	/// differently each time.
	/// </summary>
	public static class Helper {
		private const int saltSize = 16;
		private const int ivSize = 16;
		private const int keySize = 32;
		private const int iterations = 1000;

		public static string EncryptString (string plainText, string password) {
			byte[] salt = RandomNumberGenerator.GetBytes (saltSize);
			using (Aes aes = Aes.Create ()) {
				aes.Key = DeriveKey (password, salt);
				byte[] iv = RandomNumberGenerator.GetBytes (ivSize);
				byte[] cipher = aes.EncryptCbc (ToBytes (plainText), iv);

				byte[] result = new byte[saltSize + ivSize + cipher.Length];
				salt.CopyTo (result, 0);
				iv.CopyTo (result, saltSize);
				cipher.CopyTo (result, saltSize + ivSize);
				return Convert.ToBase64String (result);
			}
		}

		/// <summary>
		/// Text that is not ours (edited by hand, or under another password) gives an empty string.
		/// </summary>
		public static string DecryptString (string cipherText, string password) {
			try {
				byte[] data = Convert.FromBase64String (cipherText);
				byte[] salt = data.AsSpan (0, saltSize).ToArray ();
				using (Aes aes = Aes.Create ()) {
					aes.Key = DeriveKey (password, salt);
					return FromBytes (aes.DecryptCbc (data.AsSpan (saltSize + ivSize), data.AsSpan (saltSize, ivSize)));
				}
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException) {
				return string.Empty;
			}
		}

		private static byte[] DeriveKey (string password, byte[] salt) {
			return Rfc2898DeriveBytes.Pbkdf2 (password, salt, iterations, HashAlgorithmName.SHA256, keySize);
		}

		/// <summary>
		/// The UTF-16 code units as they are: CryptoDecorator's xor step can leave lone surrogates,
		/// which a text encoding would replace.
		/// </summary>
		private static byte[] ToBytes (string text) {
			byte[] bytes = new byte[text.Length * 2];
			Buffer.BlockCopy (text.ToCharArray (), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		private static string FromBytes (byte[] bytes) {
			char[] chars = new char[bytes.Length / 2];
			Buffer.BlockCopy (bytes, 0, chars, 0, chars.Length * 2);
			return new string (chars);
		}
	}
}
