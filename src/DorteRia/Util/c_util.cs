using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace DorteRia.Util
{
	public static class c_util
	{
		public static void N_LOG(string msg)
		{
			Debug.Log(msg);
		}

		public static void F_LOG(string msg)
		{
			Debug.Log(msg);
		}

		/// <summary>
		/// Time stamp of the last request sent.
		/// </summary>
		public static void setRequestTime()
		{
			GlobalVariable.c_gv.tStartRequesttime = DateTime.Now;
		}

		/// <summary>
		/// Time stamp of the last collect reply.
		/// </summary>
		public static void SetCollectTime()
		{
			GlobalVariable.c_gv.tCollecttime = DateTime.Now;
		}

		/// <summary>
		/// 1234567 gives "1,234,567".
		/// </summary>
		public static string SetCommaText(int value)
		{
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Fisher-Yates shuffle in place.
		/// </summary>
		public static void ShuffleList<T>(List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}
	}
}
