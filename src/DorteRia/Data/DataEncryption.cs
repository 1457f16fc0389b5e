using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encryption of the local save files (c_local): AES-256-CBC with the key SHA-256(key string)
/// and a random IV written before the cipher text; strings are UTF-8 in, base64 out. A file
/// that does not decrypt with the key gives an empty result, which c_local treats as no data.
/// </summary>
public static class DataEncryption
{
	public static string EncryptString(string plain, string key)
	{
		return Convert.ToBase64String(EncryptBytes(Encoding.UTF8.GetBytes(plain), key));
	}

	public static string DecryptString(string cipher, string key)
	{
		return Encoding.UTF8.GetString(DecryptBytes(Convert.FromBase64String(cipher), key));
	}

	public static byte[] EncryptBytes(byte[] plain, string key)
	{
		using (Aes aes = Create(key))
		{
			aes.GenerateIV();
			using (MemoryStream stream = new MemoryStream())
			{
				stream.Write(aes.IV, 0, aes.IV.Length);
				byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
				stream.Write(cipher, 0, cipher.Length);
				return stream.ToArray();
			}
		}
	}

	public static byte[] DecryptBytes(byte[] cipher, string key)
	{
		using (Aes aes = Create(key))
		{
			int ivLength = aes.BlockSize / 8;
			if (cipher.Length < ivLength * 2)
			{
				return new byte[0];
			}
			byte[] iv = new byte[ivLength];
			Buffer.BlockCopy(cipher, 0, iv, 0, ivLength);
			aes.IV = iv;
			try
			{
				return aes.CreateDecryptor().TransformFinalBlock(cipher, ivLength, cipher.Length - ivLength);
			}
			catch (CryptographicException)
			{
				return new byte[0];
			}
		}
	}

	private static Aes Create(string key)
	{
		Aes aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		return aes;
	}
}
