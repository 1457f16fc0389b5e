using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTheTitleWithItsTexts()
	{
		string output = GameRun.Play("wait 2", "show Title", "send DorteRiaAndroidManager GetFreeDiskspace");
		Assert.Contains("scene: MainScene", output);
		// The check covers the whole run, including the GetFreeDiskspace message sent to the
		// Android manager object.
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("tGuest \"text 201\"", output);
		Assert.Contains("_verText \"1.3.3\"", output);
		// The lobby background bundle came from the server stand-in, then the login buttons showed.
		Assert.Contains("_guageUINumText \"100.00%\"", output);
		Assert.Contains("g_GuestBtn", output);
		Assert.Contains("g_LoginBtn", output);
	}

	[Fact]
	public void GuestLoginReachesTheLobbyWithTheGuestsData()
	{
		string output = GameRun.InLobby("show LobbyUI");
		// The guest's starting coins are printed with a thousands separator, so 10000 shows as
		// "10,000".
		Assert.Contains("CoinCount \"10,000\"", output);
		Assert.Contains("JewelCount \"100\"", output);
	}

	[Fact]
	public void ASecondStartLogsTheSameGuestIn()
	{
		string dir = GameRun.NewDataDir();
		string[] login = { "send Title touchBtnGeust", "wait 5", "show LobbyUI" };
		Assert.Contains("CoinCount \"10,000\"", GameRun.PlayIn(dir, login));
		// The first login saved the device id here, and the server keys that guest as "guest:"
		// plus the id.
		string device = File.ReadAllText(Path.Combine(dir, "DeviceId.txt")).Trim();
		lock (GameRun.Server.Lock)
		{
			// A value the client could not have set itself, so seeing "12,345" on the second login
			// proves the existing guest was loaded rather than a new one created.
			GameRun.Server.Users["guest:" + device].coin = 12345;
		}
		Assert.Contains("CoinCount \"12,345\"", GameRun.PlayIn(dir, login));
	}

	[Fact]
	public void FacebookLoginReachesTheLobbyAndLogOutBringsBackTheLoginButtons()
	{
		string dir = GameRun.NewDataDir();
		string output = GameRun.PlayIn(dir, "wait 2", "send Title touchBtnLogin", "wait 5", "show LobbyUI");
		Assert.Contains("scene: WorldMap_Optimizing", output);
		Assert.Contains("CoinCount", output);
		output = GameRun.PlayIn(dir, "wait 2", "show Title", "send Title touchLogOutBtn", "wait 1", "show Title");
		// Splitting at the last "show Title" dump separates the title before log-out (with the
		// log-out button) from the one after it.
		int logout = output.LastIndexOf("Title\n");
		Assert.Contains("g_LogouyBtn", output.Substring(0, logout));
		Assert.DoesNotContain("g_LogouyBtn", output.Substring(logout));
		Assert.Contains("g_GuestBtn", output.Substring(logout));
	}

	[Fact]
	public void TheGuestButtonOnTheFacebookUsersDeviceLogsThatUserIn()
	{
		// Dropping any earlier Facebook user makes this run register it afresh in the shared
		// server.
		GameRun.Server.Users.Remove("fb");
		string dir = GameRun.NewDataDir();
		Assert.Contains("scene: WorldMap_Optimizing", GameRun.PlayIn(dir, "send Title touchBtnLogin", "wait 5"));
		GameRun.Server.Users["fb"].jewel = 77;
		// Comparing the count afterwards shows the guest login created no new user.
		int users = GameRun.Server.Users.Count;
		// Registration answers state 3 with the user's uid, which the guest login sends.
		string output = GameRun.PlayIn(dir, "wait 2", "send Title touchBtnGeust", "wait 5", "show LobbyUI");
		Assert.Contains("JewelCount \"77\"", output);
		Assert.Equal(users, GameRun.Server.Users.Count);
	}

	[Fact]
	public void AnOlderClientIsAskedToUpdateAndBelowTheOldestAllowedMustUpdate()
	{
		// The client sends userversion 133.
		GameRun.Server.CurrentVersion = 134;
		// The finally block puts both versions back to 0 so the shared server asks no other test
		// to update.
		try
		{
			string output = GameRun.Play("wait 3", "show UpdatePopup");
			// With CurrentVersion 134 above the client's 133, the popup shows with a close button,
			// so updating is optional.
			Assert.Contains("  Switch\n", output);
			Assert.Contains("closeBtn", output);
			// With OldestVersion also 134, the client is below the oldest allowed and the close
			// button is gone.
			GameRun.Server.OldestVersion = 134;
			output = GameRun.Play("wait 3", "show UpdatePopup");
			Assert.Contains("  Switch\n", output);
			Assert.DoesNotContain("closeBtn", output);
		}
		finally
		{
			GameRun.Server.CurrentVersion = 0;
			GameRun.Server.OldestVersion = 0;
		}
	}

	[Fact]
	public void QuitAsksThenEndsThePlayer()
	{
		string output = GameRun.Play("wait 2", "send Title QuitButton", "wait 1", "show GameOutPopUp", "send GameOutPopUp OutButton", "show Title");
		Assert.Contains("tquit \"text 33\"", output);
		Assert.Contains("Application.Quit", output);
		// The final "show Title" prints no title texts, so the player had already ended.
		Assert.DoesNotContain("_verText", output);
		// Quitting runs OnApplicationQuit: LocalPushManager schedules its notices through the Android stand-in.
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void BackKeyAsksItsCancelClosesAndBackThenOutQuits()
	{
		string output = GameRun.Play("wait 2", "key Escape", "wait 1", "show GameOutPopUp", "send GameOutPopUp Close", "wait 1",
			"show GameOutPopUp", "key Escape", "wait 1", "send GameOutPopUp OutButton");
		// parts[1] is the popup after the first Escape; parts[2] holds everything after the show
		// that follows Close, including the second Escape and the quit.
		string[] parts = output.Split("GameOutPopUp\n");
		Assert.Contains("BlackBg", parts[1]);
		Assert.Contains("tquit \"text 33\"", parts[1]);
		Assert.DoesNotContain("BlackBg", parts[2]);
		Assert.Contains("Application.Quit", parts[2]);
	}

	[Fact]
	public void AgreementChecksToggleAndBothAgreedShowTheLoginButtons()
	{
		string output = GameRun.Play("wait 2", "send Title clickAgree1", "send Title clickAgree1", "show Title",
			"send Title clickAgree1", "send Title clickAgree2", "show Title");
		int second = output.LastIndexOf("Title\n");
		// The first check was clicked twice, so it is off again in the first dump.
		Assert.DoesNotContain("_gameAgreeCheck1", output.Substring(0, second));
		Assert.Contains("_gameAgreeCheck1", output.Substring(second));
		Assert.Contains("_gameAgreeCheck2", output.Substring(second));
		Assert.Contains("g_GuestBtn", output.Substring(second));
	}

	[Fact]
	public void OfflinePlayFromSavedFilesIsSyncedWhenTheServerIsBack()
	{
		string dir = GameRun.NewDataDir();
		string[] login = { "send Title touchBtnGeust", "wait 5" };
		Assert.Contains("scene: WorldMap_Optimizing", GameRun.PlayIn(dir, login));
		// A file starting with 1012 is left in the data directory after an online login.
		Assert.Single(Directory.GetFiles(dir, "1012*"));
		// The same data directory against a URL with no server makes this login and level run from
		// the saved files.
		string offline = GameRun.Run(GameRun.DeadUrl(), dir, new Action[0], "send Title touchBtnGeust", "wait 5",
			"send GameStartPopup ShowPopup 1", "wait 1", "send GameStartPopup LevelStart", "wait 5",
			"down 360 280", "wait 0.1", "up 360 200", "?PopUp_End tComplete [Text_Complete_E]", "send PopUp_End ClosePopup", "wait 8");
		Assert.Contains("scene: GamePlay", offline);
		Assert.DoesNotContain("_FailedT", GameRun.LastShow(offline, "PopUp_End"));
		Assert.Contains("scene: WorldMap_Optimizing", offline.Substring(offline.IndexOf("scene: GamePlay")));
		// The offline win leaves one file starting with 1016, and the next online login removes
		// it.
		Assert.Single(Directory.GetFiles(dir, "1016*"));
		Assert.Contains("scene: WorldMap_Optimizing", GameRun.PlayIn(dir, login));
		Assert.Empty(Directory.GetFiles(dir, "1016*"));
		string device = File.ReadAllText(Path.Combine(dir, "DeviceId.txt")).Trim();
		lock (GameRun.Server.Lock)
		{
			// The synced level start took one life, and the synced win opened level 2.
			Assert.Equal(4, GameRun.Server.Users["guest:" + device].life);
			Assert.Equal(2, GameRun.Server.Users["guest:" + device].game_level);
		}
	}

	[Fact]
	public void ServerDownAtStartShowsConnectionLostAndRefreshRetriesTheDownload()
	{
		string url = GameRun.DeadUrl();
		GameServer.Server server = new GameServer.Server();
		try
		{
			// The server is started only through this action, so the first title dump has no guest
			// button and the one after Refresh does.
			string output = GameRun.Run(url, GameRun.NewDataDir(), new Action[] { () => server.Start(new Uri(url).Port) },
				"wait 2", "show Title", "show ConnetLostPopup", "#text 206", "send ConnetLostPopup RefreshButton", "wait 3", "show Title");
			int retry = output.LastIndexOf("Title\n");
			Assert.DoesNotContain("g_GuestBtn", output.Substring(0, retry));
			Assert.Contains("_guageUINumText \"100.00%\"", output.Substring(retry));
			Assert.Contains("g_GuestBtn", output.Substring(retry));
		}
		finally
		{
			// Stopping in finally frees the port even when an assertion fails.
			server.Stop();
		}
	}

	[Fact]
	public void LostConnectionAtLoginRetriesTheLoginOnRefresh()
	{
		string url = GameRun.DeadUrl();
		int port = new Uri(url).Port;
		GameServer.Server server = new GameServer.Server();
		// The server is up at start; the two actions stop it and start it again on the same port.
		server.Start(port);
		string output = GameRun.Run(url, GameRun.NewDataDir(), new Action[] { () => server.Stop(), () => server.Start(port) },
			"wait 2", "show Title", "#g_GuestBtn", "send Title touchBtnGeust", "wait 2", "show ConnetLostPopup", "#text 206",
			"send ConnetLostPopup RefreshButton", "wait 5");
		server.Stop();
		Assert.Contains("scene: WorldMap_Optimizing", output);
	}
}
