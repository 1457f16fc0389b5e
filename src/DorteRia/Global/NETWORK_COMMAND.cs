using DorteRia.Networks;

/// <summary>
/// Request types of the sync of offline results (c_xml.SyncLocalPacket).
/// </summary>
public static class NETWORK_COMMAND
{
	public const int LOCAL_SYNC_DATA_GUEST = c_network.TYPE_cs_comfirm;
	public const int LOCAL_SYNC_DATA_FB = c_network.TYPE_comeback_main;
}
