/*
 * Hashes a string, Int32, UInt16 or UInt32 with MD5 and returns the 16-byte digest as 32 lowercase
 * hex characters; any other type logs an error and returns null. c_local uses the result to name
 * each user's files.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Text;
using System.Security.Cryptography;

namespace DorteRia.Util
{
    public class MD5Data
    {

        private static System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        public static string GetMD5Hash<T>(T value)
        {
            MD5 md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] bytes;

            // Strings are encoded as ASCII, so non-ASCII characters become '?' before hashing;
            // numbers hash their BitConverter bytes in the machine's byte order.
            if (value.GetType() == typeof(string))
                bytes = System.Text.Encoding.ASCII.GetBytes((string)((object)value));
            else if (value.GetType() == typeof(Int32))
                bytes = BitConverter.GetBytes((Int32)((object)value));
            else if (value.GetType() == typeof(UInt16))
                bytes = BitConverter.GetBytes((UInt16)((object)value));
            else if (value.GetType() == typeof(UInt32))
                bytes = BitConverter.GetBytes((UInt32)((object)value));
            else
            {
                Debug.LogError("Unsupported type : " + value.GetType().ToString());
                return null;
            }

            byte[] array = md5CryptoServiceProvider.ComputeHash(bytes);

            // The shared builder is cleared before each use so earlier hashes do not leak into the
            // result.
            stringBuilder.Length = 0;

            foreach (var b in array)
                stringBuilder.AppendFormat("{0:x2}", b);

            return stringBuilder.ToString();
        }
    }
}
