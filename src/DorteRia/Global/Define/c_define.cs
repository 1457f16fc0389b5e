namespace DorteRia.Global.Define
{
	/// <summary>
	/// Screen of the 640x960 design; the scale is width / height (0.5625 for 9:16, 0.625 for 10:16).
	/// </summary>
	public static class c_define
	{
		public static float SCREEN_WIDTH = 640.0f;
		public static float SCREEN_HEIGHT = 960.0f;
		public static float DEFAULT_SCALE = 640.0f / 960.0f;
		public static float SCREEN_SCALE = SCREEN_WIDTH / SCREEN_HEIGHT;
	}
}
