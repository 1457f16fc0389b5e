public static class AchievementDefine
{
	/// <summary>
	/// Special balloons made by combining special blocks (c_facebook.OpenGraphForSpecialBalloon).
	/// </summary>
	public enum SpecialBalloonType
	{
		COMBINE3,
		COMBINE5,
		COMBINE6,
		COMBINE7,
		COMBINE8,
		COMBINE9,
		COMBINE10
	}
}
