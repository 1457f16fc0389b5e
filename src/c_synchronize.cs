using System.Collections.Generic;
using UnityEngine;
using DorteRia.Networks;

/// <summary>
/// On "SyncManager": turns request parameters into the JSON that is sent 3DES-encrypted as
/// decrypt_param, and sends the results kept on the device while offline.
/// </summary>
public class c_synchronize : MonoBehaviour
{
	/// <summary>
	/// {"gid":"5",...}: one string member per parameter.
	/// </summary>
	public string MakeJson(Dictionary<string, string> param)
	{
		return LitJson.JsonMapper.ToJson(param);
	}

	/// <summary>
	/// Sends the local packet file (as JSON) to the server, when there is one.
	/// </summary>
	public void MakeJsonToSync()
	{
		c_xml.SyncLocalPacket();
	}
}
