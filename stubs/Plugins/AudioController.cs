// Stand-in for the AudioController sound plug-in (ClockStone Audio Toolkit): plays nothing.
public static class AudioController
{
	public static void Play(string audioID)
	{
	}

	public static void Stop(string audioID)
	{
	}

	public static void StopAll()
	{
	}
}
