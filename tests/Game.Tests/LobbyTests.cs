using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LobbyTests
{
	[Fact]
	public void MapShowsTheStagesWithOpenAndLockedLevelBalls()
	{
		string output = GameRun.InLobby("show BGScroll", "show HeartManager", "show LobbyUI");
		Assert.Contains("Stage_1", output);
		Assert.Contains("Stage_2", output);
		Assert.Contains("_levelText \"1\"", output);
		Assert.Contains("_LevelBall [Icon_LVBall5]", output);
		Assert.Contains("_CloseLevelBall [Icon_LVBall3_Off]", output);
		Assert.Contains("_levelText \"25\"", output);
		Assert.Contains("Label_HeartCount \"5\"", output);
		Assert.Contains("JewelCount \"100\"", output);
	}

	[Fact]
	public void LevelBallOpensTheStartPopupAndLevelStartSpendsAHeart()
	{
		string dataDir = GameRun.NewDataDir();
		string output = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5",
			"send LevelBall1 clickLevelBall", "wait 1", "show GameStartPopup",
			"send GameStartPopup LevelStart", "wait 3");
		Assert.Contains("MissionTest \"Score 50 points!\"", output);
		Assert.Contains("scene: GamePlay", output);
		Assert.Contains("iLifeCnt\t4", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt")));
	}

	[Fact]
	public void AHeartComesBackOnceTheRegenerationTimeHasPassed()
	{
		string dataDir = GameRun.NewDataDir();
		GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5",
			"send LevelBall1 clickLevelBall", "wait 1", "send GameStartPopup LevelStart", "wait 3");
		string again = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "show HeartManager");
		Assert.Contains("Label_HeartCount \"4\"", again);
		Assert.Matches("Label_HeartTime \"\\d\\d:\\d\\d\"", again);

		// The saved time of the last heart, 1300 s earlier.
		string prefs = Path.Combine(dataDir, "PlayerPrefs.txt");
		string text = File.ReadAllText(prefs);
		Match m = Regex.Match(text, "LastHeartTime\t(\\d+)");
		File.WriteAllText(prefs, text.Replace(m.Groups[1].Value, (long.Parse(m.Groups[1].Value) - 1300L * 10000000L).ToString()));
		string later = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "show HeartManager");
		Assert.Contains("Label_HeartCount \"5\"", later);
	}

	[Fact]
	public void CoinAndHeartShopsExchangeJewelsOnTheServer()
	{
		string output = GameRun.InLobby("send LobbyUI ClickCoin", "wait 1", "send CoinShopPopUp ShopButton1", "wait 2",
			"show LobbyUI", "send CoinShopPopUp ClosePopUp", "wait 1",
			"send LobbyUI ClickHeart", "wait 1", "send HeartShopPopUp ShopButton1", "wait 2", "show LobbyUI", "show HeartManager");
		Assert.Contains("CoinCount \"15,000\"", output);
		Assert.Contains("JewelCount \"91\"", output);
		Assert.Contains("JewelCount \"82\"", output);
		Assert.Contains("Label_HeartCount \"10\"", output);
	}

	[Fact]
	public void TooFewJewelsOpenTheJewelShopWhoseBillingAnswersUnpaid()
	{
		string output = GameRun.InLobby("send LobbyUI ClickCoin", "wait 1", "send CoinShopPopUp ShopButton3", "wait 2",
			"show JewelShopPopUp", "send JewelShopPopUp ShopButton1", "wait 2", "show LobbyUI");
		Assert.Contains("Pack1Text \"50 Jewels  USD 1.99\"", output);
		Assert.Contains("CoinCount \"10,000\"", output);
		Assert.Contains("JewelCount \"100\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void DailySpinIsFreeOnceThenCostsJewels()
	{
		string output = GameRun.InLobby("send DailySpinButton buttonClick", "wait 1", "send DailySpinPopUp freeSpinButton", "wait 8",
			"show DailySpinPopUp", "show LobbyUI", "send DailySpinPopUp NoFreeSpinButton", "wait 8", "show LobbyUI");
		Assert.Contains("NameItem \"", output);
		Assert.Contains("JewelCount \"98\"", output);
	}

	[Fact]
	public void OptionsSaveTheSoundToggleShowHelpAndGoBackToTheTitle()
	{
		string dataDir = GameRun.NewDataDir();
		string output = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "send LobbyUI ClickOptionButton", "wait 1",
			"send OptionPopUp ClickBGMButton", "wait 1", "send OptionPopUp ClickHelpButton", "wait 1",
			"send OptionPopUp ClickQuitButton", "wait 3");
		Assert.Contains("Helpshift: show FAQs", output);
		Assert.True(output.LastIndexOf("scene: MainScene") > output.IndexOf("scene: WorldMap_Optimizing"));
		Assert.Contains("bBg_on\t0", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt")));
	}
}
