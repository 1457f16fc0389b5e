/// <summary>
/// The kept request with only tid added to pt and ver.
/// </summary>
public class localPacketOpenGate : localPacket
{
	public ushort tid;
}
