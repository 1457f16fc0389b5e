/// <summary>
/// The kept request with only gid added to pt and ver.
/// </summary>
public class localPacketGamePlay : localPacket
{
	public ushort gid;
}
