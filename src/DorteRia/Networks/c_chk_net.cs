/*
 * Samples Unity's internet reachability once in Awake and stores the result and time in c_gv.
 */
using UnityEngine;
using System.Net.NetworkInformation;

using DorteRia.Util;
using DorteRia.Global.GlobalVariable;

namespace DorteRia.Networks
{
	public class c_chk_net : MonoBehaviour
	{
		void Awake()
		{
			c_gv.tNettime = System.DateTime.Now;
			c_gv.bNetConn = bConnNet();
		}

		void Update()
		{				
		}

		bool bConnNet()
		{	
			// Any reachability other than NotReachable counts as connected.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				c_util.N_LOG("NET DIS");
				return false;
			}
			c_util.N_LOG("NET CONN");
			return true;
		}				
	}
}
