public static class SOCIAL
{
	/// <summary>
	/// The kind of c_user: 0 the Facebook player, 1 a friend, 2 a guest.
	/// </summary>
	public enum ETYPE
	{
		DAILYSPIN = 0,
		FRIEND = 1,
		TORCH = 2
	}
}
