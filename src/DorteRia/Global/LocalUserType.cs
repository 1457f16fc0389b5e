/// <summary>
/// Kind of the user whose data is saved on the device (PlayerPrefs "localUserType").
/// </summary>
public enum LocalUserType
{
	None,
	FBUser,
	GUser
}
