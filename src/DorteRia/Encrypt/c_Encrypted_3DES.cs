using System;
using System.Security.Cryptography;
using System.Text;

namespace DorteRia.Encrypt
{
	/// <summary>
	/// TripleDES (ECB, PKCS7) of UTF-8 text, cipher text in base64. The key is the UTF-8 bytes of
	/// the key string, or their MD5 hash when useHashing is set.
	/// </summary>
	public static class c_Encrypted_3DES
	{
		public static string EncryptString(string plain, bool useHashing, string key)
		{
			byte[] data = Encoding.UTF8.GetBytes(plain);
			using (TripleDES tdes = Create(useHashing, key))
			{
				return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		public static string DecryptString(string cipher, bool useHashing, string key)
		{
			byte[] data = Convert.FromBase64String(cipher);
			using (TripleDES tdes = Create(useHashing, key))
			{
				return Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		private static TripleDES Create(bool useHashing, string key)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			if (useHashing)
			{
				keyBytes = MD5.HashData(keyBytes);
			}
			TripleDES tdes = TripleDES.Create();
			tdes.Key = keyBytes;
			tdes.Mode = CipherMode.ECB;
			tdes.Padding = PaddingMode.PKCS7;
			return tdes;
		}
	}
}
