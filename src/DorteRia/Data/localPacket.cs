/// <summary>
/// A request kept in the local packet file while offline (c_local), sent later by
/// c_xml.SyncLocalPacket; pt names the kind: "gs" game start, "ge" game end, "ot" open gate.
/// </summary>
public class localPacket
{
	public string pt;
	public ushort ver;
}
