// Stand-in for the game's server: the 3DES the client uses for signed_key and decrypt_param
// (TripleDES ECB, PKCS7, UTF8 text, base64 cipher text, key = the UTF8 bytes of the key string).
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class Crypto
	{
		public const string USER_KEY = "YOUR_NETWORK_DECRYPT_KEY";

		public static string Encrypt(string plain, string key)
		{
			using (TripleDES des = Create(key))
			{
				byte[] data = Encoding.UTF8.GetBytes(plain);
				return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		public static string Decrypt(string cipher, string key)
		{
			using (TripleDES des = Create(key))
			{
				byte[] data = Convert.FromBase64String(cipher);
				return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// A 24-character key whose three 8-byte parts differ, as TripleDES requires.
		/// </summary>
		public static string NewNetworkKey()
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			while (true)
			{
				char[] key = new char[24];
				for (int i = 0; i < key.Length; i++)
				{
					key[i] = chars[RandomNumberGenerator.GetInt32(chars.Length)];
				}
				string text = new string(key);
				if (text.Substring(0, 8) != text.Substring(8, 8) && text.Substring(8, 8) != text.Substring(16, 8))
				{
					return text;
				}
			}
		}

		private static TripleDES Create(string key)
		{
			TripleDES des = TripleDES.Create();
			des.Key = Encoding.UTF8.GetBytes(key);
			des.Mode = CipherMode.ECB;
			des.Padding = PaddingMode.PKCS7;
			return des;
		}
	}
}
