/// <summary>
/// Adds gid, result, score, remaining moves, reason and stars to the kept request.
/// </summary>
public class localPacketGameEnd : localPacket
{
	public ushort gid;
	public string result;
	public uint score;
	public ushort remainmoves;
	public ushort result_reason;
	public ushort star_point;
}
