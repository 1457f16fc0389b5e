using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTheTitleWithItsTexts()
	{
		string output = GameRun.Play("show Title");
		Assert.Contains("scene: MainScene", output);
		Assert.Contains("tGuest \"text 201\"", output);
	}

	[Fact]
	public void GuestLoginReachesTheLobbyWithTheGuestsData()
	{
		string output = GameRun.InLobby("show LobbyUI");
		Assert.Contains("CoinCount \"10,000\"", output);
	}
}
