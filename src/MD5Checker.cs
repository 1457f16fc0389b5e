/*
 * Computes a file's MD5 hash and returns it as 32 uppercase hexadecimal characters, the form that
 * JsonData_Callback compares with the downloaded list.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class MD5Checker : MonoBehaviour {

	public static string GetMD5OfFile(string filepath){
		StringBuilder sb = new StringBuilder();
		FileStream fs = new FileStream(filepath,FileMode.Open);
		byte[] retVal = MD5.Create().ComputeHash(fs);
		fs.Close();

		for(int i=0; i<retVal.Length; i++)
		{
			sb.Append(retVal[i].ToString("X2"));
		}
		return sb.ToString();
	}

}
