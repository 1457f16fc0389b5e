/*
 * End-to-end tests that drive the game through scripted command lists (taps sent to named objects,
 * touches, waits, focus changes and "show" dumps of objects) and then assert on the text the run
 * prints, the PlayerPrefs.txt it saves and the in-process server's user records. Runs share one
 * static GameRun.Server, so a test that changes its offer settings restores them in a finally
 * block. Many tests log in twice with the same data folder: the first run creates the player, the
 * helpers then edit that player's server record or saved prefs, and the second run checks how the
 * lobby reacts. Each dump lists an object's name on its own line followed by its indented
 * children.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using Xunit;

/// <summary>
/// The helpers near the middle build the two-run scenarios; GameRun.Server.Users holds every user
/// the server has made, keyed by id, with "fb" for the signed-in test user.
/// </summary>
public class LobbyTests
{
	[Fact]
	public void MapShowsTheStagesWithOpenAndLockedLevelBalls()
	{
		// The heart count of 5 and 100 jewels are the defaults a fresh guest gets, which later
		// tests reduce from.
		string output = GameRun.InLobby("show BGScroll", "show HeartManager", "show LobbyUI");
		Assert.Contains("Stage_1", output);
		Assert.Contains("Stage_2", output);
		Assert.Contains("_levelText \"1\"", output);
		// Open levels show the lit ball icon; locked ones use the "_Off" variant, so both kinds
		// must be present on the first map.
		Assert.Contains("_LevelBall [Icon_LVBall5]", output);
		Assert.Contains("_CloseLevelBall [Icon_LVBall3_Off]", output);
		Assert.Contains("_levelText \"25\"", output);
		Assert.Contains("Label_HeartCount \"5\"", output);
		Assert.Contains("JewelCount \"100\"", output);
	}

	[Fact]
	public void SwipingUpTheMapLoadsTheNextStagesAndHomeBringsItBack()
	{
		// The first swipe drags 940 pixels upward, far enough to scroll into the next stage; after
		// Home the second drag is only 600 pixels.
		string output = GameRun.InLobby("down 320 10", "wait 0.1", "up 320 950", "wait 1", "show BGScroll", "show StarGauge",
			"send BGScroll HomeButton", "wait 3", "down 320 100", "wait 0.1", "up 320 700", "wait 1", "show BGScroll", "show StarGauge");
		// Splitting at each StarGauge header gives three parts: [0] holds the first BGScroll dump,
		// [1] the first gauge plus the second BGScroll dump, [2] the second gauge.
		string[] parts = output.Split("StarGauge\n");
		Assert.Contains("_levelText \"26\"", parts[0]);
		Assert.Contains("HomeButtonObj", parts[0]);
		// 0/15 is the next area's gate requirement, which the gauge shows only after the swipe
		// moved the map there.
		Assert.Contains("StarNum \"0/15\"", parts[1]);
		// Home brought the map back to the first stage, so a shorter swipe stays within it.
		Assert.DoesNotContain("HomeButtonObj", parts[1]);
		// Back on the first stage, the gauge again reads the first gate's 0/10.
		Assert.Contains("StarNum \"0/10\"", parts[2]);
	}

	[Fact]
	public void LevelBallOpensTheStartPopupAndLevelStartSpendsAHeart()
	{
		string dataDir = GameRun.NewDataDir();
		string output = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5",
			"send LevelBall1 clickLevelBall", "wait 1", "show GameStartPopup",
			"send GameStartPopup LevelStart", "wait 3");
		// The start popup must show the level's mission before LevelStart is sent.
		Assert.Contains("MissionTest \"Score 50 points!\"", output);
		Assert.Contains("scene: GamePlay", output);
		// Starting a level costs one of the five hearts, and the saved count must already read 4
		// in the prefs file.
		Assert.Contains("iLifeCnt\t4", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt")));
	}

	[Fact]
	public void AHeartComesBackOnceTheRegenerationTimeHasPassed()
	{
		string dataDir = GameRun.NewDataDir();
		GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5",
			"send LevelBall1 clickLevelBall", "wait 1", "send GameStartPopup LevelStart", "wait 3");
		// A second run on the same data folder shows whether the spent heart persisted and whether
		// the regeneration timer is running.
		string again = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "show HeartManager");
		Assert.Contains("Label_HeartCount \"4\"", again);
		// The timer is two digits, a colon and two digits (mm:ss).
		Assert.Matches("Label_HeartTime \"\\d\\d:\\d\\d\"", again);

		// The saved time of the last heart, 1300 s earlier.
		string prefs = Path.Combine(dataDir, "PlayerPrefs.txt");
		string text = File.ReadAllText(prefs);
		// Prefs are stored as "key<TAB>value" lines; the group captures LastHeartTime's digits.
		Match m = Regex.Match(text, "LastHeartTime\t(\\d+)");
		// The stored time is in 100-nanosecond ticks, so 1300 seconds is 1300 × 10,000,000 ticks;
		// moving the time back by that much makes the regeneration period look elapsed. The string
		// Replace swaps every occurrence of that digit string in the file.
		File.WriteAllText(prefs, text.Replace(m.Groups[1].Value, (long.Parse(m.Groups[1].Value) - 1300L * 10000000L).ToString()));
		string later = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "show HeartManager");
		// With enough time passed the fourth heart is topped back up to the full five.
		Assert.Contains("Label_HeartCount \"5\"", later);
	}

	[Fact]
	public void CoinAndHeartShopsExchangeJewelsOnTheServer()
	{
		// Each shop button's result is checked with a LobbyUI dump taken two seconds after the
		// tap, to leave time for the server's answer.
		string output = GameRun.InLobby("send LobbyUI ClickCoin", "wait 1", "send CoinShopPopUp ShopButton1", "wait 2",
			"show LobbyUI", "send CoinShopPopUp ClosePopUp", "wait 1",
			"send LobbyUI ClickHeart", "wait 1", "send HeartShopPopUp ShopButton1", "wait 2", "show LobbyUI", "show HeartManager");
		// The coin pack turns the default 10,000 coins into 15,000.
		Assert.Contains("CoinCount \"15,000\"", output);
		// 100 − 9 = 91 after the coin pack, then 91 − 9 = 82 after the heart pack; both jewel
		// counts must appear, one per LobbyUI dump.
		Assert.Contains("JewelCount \"91\"", output);
		Assert.Contains("JewelCount \"82\"", output);
		// The heart pack adds five hearts to the full five, giving 10.
		Assert.Contains("Label_HeartCount \"10\"", output);
	}

	[Fact]
	public void TooFewJewelsOpenTheJewelShopWhoseBillingAnswersUnpaid()
	{
		// WithLog adds the game's log to the output, which is where the billing result line
		// appears.
		string output = GameRun.WithLog(() => GameRun.InLobby("send LobbyUI ClickCoin", "wait 1", "send CoinShopPopUp ShopButton3", "wait 2",
			"show JewelShopPopUp", "send JewelShopPopUp ShopButton1", "wait 2", "show LobbyUI"));
		// ShopButton3 is too dear for 100 jewels, so the jewel shop opens instead; its first
		// pack's label has two spaces before the price.
		Assert.Contains("Pack1Text \"50 Jewels  USD 1.99\"", output);
		Assert.Contains("Purchase failed: ws_50_jewels", output);
		// The failed purchase leaves both balances at their defaults.
		Assert.Contains("CoinCount \"10,000\"", output);
		Assert.Contains("JewelCount \"100\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void DailySpinIsFreeOnceThenCostsJewels()
	{
		// The signed-in user (100 jewels and the sorry popup's 5).
		// A second tap on the paid spin before the answer spins and charges once.
		string output = Facebook(null, true, "send DailySpinButton buttonClick", "wait 1", "send DailySpinPopUp freeSpinButton", "wait 8",
			"show DailySpinPopUp", "show LobbyUI", "send DailySpinPopUp NoFreeSpinButton", "send DailySpinPopUp NoFreeSpinButton", "wait 8", "show LobbyUI");
		// The dump must name a prize: a number of at least 1 followed by a capitalised word.
		Assert.Matches("NameItem \"[1-9][0-9]* [A-Z][a-z]", output);
		Assert.Contains("JewelCount \"103\"", output);
		// The server's record must agree with the lobby's 103, which shows the second tap did not
		// charge a second time.
		Assert.Equal(103, GameRun.Server.Users["fb"].jewel);
	}

	[Fact]
	public void AGuestsSpinNamesNoPlayerAndIsRefused()
	{
		// The spin sends only the (empty) access token: the server finds no player, the lobby keeps
		// the guest's own jewels and no blank player is made.
		int users = 0;
		// The user count is captured inside change, after the first login made the guest, so the
		// assertion below detects any user the spin creates.
		string output = GuestAgain(u => { u.jewel = 91; users = GameRun.Server.Users.Count; },
			"show LobbyUI", "send DailySpinButton buttonClick", "wait 1", "send DailySpinPopUp freeSpinButton", "wait 8", "show ConnetLostPopup", "show LobbyUI");
		// The lost-connection popup reports the refusal with the same title the no-internet popup
		// uses.
		Assert.Contains("tTitle \"text 206\"", output);
		Assert.Contains("JewelCount \"91\"", output);
		// 100 would be a new player's default, so its absence shows the lobby did not take a blank
		// record's balance.
		Assert.DoesNotContain("JewelCount \"100\"", output);
		Assert.Equal(91, LastGuest().jewel);
		Assert.Equal(users, GameRun.Server.Users.Count);
	}

	[Fact]
	public void OptionsSaveTheSoundToggleShowHelpAndGoBackToTheTitle()
	{
		string dataDir = GameRun.NewDataDir();
		string output = GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5", "send LobbyUI ClickOptionButton", "wait 1",
			"send OptionPopUp ClickBGMButton", "wait 1", "send OptionPopUp ClickHelpButton", "wait 1",
			"send OptionPopUp ClickQuitButton", "wait 3");
		Assert.Contains("Helpshift: show FAQs", output);
		// Quitting from options must reach the title scene after the lobby scene was entered; the
		// last MainScene is compared, not the first, since the run also starts there.
		Assert.True(output.LastIndexOf("scene: MainScene") > output.IndexOf("scene: WorldMap_Optimizing"));
		// The BGM toggle is saved as 0 (off) in the prefs file.
		Assert.Contains("bBg_on\t0", File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt")));
	}

	// The guest the last login created.
	static GameServer.User LastGuest()
	{
		// ccid is compared as a number, so "10" sorts after "9"; a ccid that is not an integer
		// makes int.Parse throw.
		return GameRun.Server.Users.Values.Where(u => !u.facebook).OrderBy(u => int.Parse(u.ccid)).Last();
	}

	// A guest logs in once, the server's state for them is changed, then the player starts again
	// with the same data folder, logs in and runs the commands.
	static string GuestAgain(System.Action<GameServer.User> change, params string[] commands)
	{
		// No prefs edit: a null pref skips that step in GuestAgainWithPref.
		return GuestAgainWithPref(change, null, null, commands);
	}

	// The same, with one saved setting of the player's PlayerPrefs changed too.
	static string GuestAgainWithPref(System.Action<GameServer.User> change, string pref, string value, params string[] commands)
	{
		string dataDir = GameRun.NewDataDir();
		// This first run only logs in, so that the server has the guest and the data folder has
		// its prefs.
		GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5");
		// The change applies to the server's record before the second login reads it.
		change(LastGuest());
		if (pref != null)
		{
			string prefs = Path.Combine(dataDir, "PlayerPrefs.txt");
			// The pref name is used as a regex, followed by a tab and everything up to the line's
			// end, so the saved value is replaced whatever its old text was.
			File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), pref + "\t[^\n]*", pref + "\t" + value));
		}
		// The second run logs in again the same way before the test's own commands.
		return GameRun.PlayIn(dataDir, new[] { "send Title touchBtnGeust", "wait 5" }.Concat(commands).ToArray());
	}

	// Levels below the given one cleared with one star each.
	static void ClearedUpTo(GameServer.User u, int level)
	{
		// gid runs from 1 to level − 1, so ClearedUpTo(u, 13) records levels 1–12 and a level of 1
		// records nothing.
		for (int gid = 1; gid < level; gid++)
		{
			u.Record(gid, 100, 1, true);
		}
	}

	// The sign-in stand-in's test user, new to the server, signs in; the message centre and the
	// sorry popup it opens with are closed unless asked not to. The game's log shows what the
	// sign-in stand-in was asked to send.
	static string Facebook(System.Action<GameServer.User> change, bool closeOpeningPopups, params string[] commands)
	{
		// Removing "fb" first makes each call's sign-in create a new user with the default
		// balances, whatever earlier tests did to it.
		GameRun.Server.Users.Remove("fb");
		string[] login = { "send Title touchBtnLogin", "wait 5" };
		string[] close = { "send MessageCenterPopUp ClosePopUp", "wait 1", "send SorryPopUp OKButton", "wait 2" };
		if (change != null)
		{
			// Only when a change is wanted is there a preliminary run, whose sign-in creates the
			// user the change then edits.
			GameRun.Play(login.Concat(close).ToArray());
			change(GameRun.Server.Users["fb"]);
		}
		// With closeOpeningPopups false, the commands start with the message centre still open, as
		// the message-centre tests need.
		return GameRun.WithLog(() => GameRun.Play(login.Concat(closeOpeningPopups ? close : new string[0]).Concat(commands).ToArray()));
	}

	[Fact]
	public void BoostsPreviewTheCoinBalanceAndTooFewCoinsOpenTheCoinShop()
	{
		// Five thousand coins cover the first two boosters but not the third, per the asserted
		// previews.
		string output = GuestAgain(u => { ClearedUpTo(u, 13); u.coin = 5000; },
			"send LevelBall13 clickLevelBall", "wait 1", "send GameStartPopup ClickBoostItem1", "wait 1", "show LobbyUI",
			"send GameStartPopup ClickBoostItem2", "wait 1", "show LobbyUI", "send GameStartPopup ClickBoostItem3", "wait 2", "show CoinShopPopUp", "show LobbyUI");
		// 5,000 − 2,000 = 3,000 after the first booster, then 3,000 − 3,000 = 0 after the second.
		Assert.Contains("CoinCount \"3,000\"", output);
		Assert.Contains("CoinCount \"0\"", output);
		// Five moves (4000) is one booster too many: the coin shop opens and the balance is shown whole.
		Assert.Contains("Coin1Text \"5,000 Coins\"", output);
		// The text is cut before the last JewelCount and the coin count must be the last line
		// left, so the final LobbyUI dump shows 5,000 again after the coin shop opened.
		Assert.EndsWith("CoinCount \"5,000\"", output.Substring(0, output.LastIndexOf("JewelCount")).TrimEnd());
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void EachChosenBoostIsCharged()
	{
		// The client sends each chosen boost's own number: five moves is special_ball_3 = "3". A tap
		// on the level's start popup while it slides out by itself adds the moves once (20 + 5).
		string output = GuestAgain(u => ClearedUpTo(u, 13),
			"send LevelBall13 clickLevelBall", "wait 1", "send GameStartPopup ClickBoostItem3", "wait 1", "send GameStartPopup LevelStart", "wait 2.3",
			"send StartPopup ClickStartPopup", "wait 3", "show Moves_Num");
		Assert.Contains("scene: GamePlay", output);
		// A guest starts with 10,000 coins; only the five-moves boost was picked, so 10,000 −
		// 4,000 = 6,000 confirms its own price was charged.
		Assert.Equal(6000, LastGuest().coin);
		// LastShow takes the final Moves_Num dump, in the GamePlay scene.
		Assert.Contains("Moves_Num \"25\"", GameRun.LastShow(output, "Moves_Num"));
	}

	[Fact]
	public void WithNoLivesLeftMoreLivesAreBoughtForJewels()
	{
		// iLifeCnt 0 in the saved prefs makes the second login start with no hearts.
		string output = GuestAgainWithPref(u => { }, "iLifeCnt", "0",
			"show HeartManager", "send LevelBall1 clickLevelBall", "wait 1", "send MoreLifePopUp BuyLifeButton", "wait 2", "show HeartManager", "show LobbyUI");
		Assert.Contains("Label_HeartCount \"0\"", output);
		// Buying lives refills to five, and 100 − 9 = 91 jewels remain.
		Assert.Contains("Label_HeartCount \"5\"", output);
		Assert.Contains("JewelCount \"91\"", output);
		Assert.Equal(91, LastGuest().jewel);
	}

	[Fact]
	public void ClosingMoreLivesShowsTheCrossPromotionWhoseIconOpensTheStore()
	{
		// Closing with Close2 rather than Close leads to the cross-promotion popup.
		string output = GuestAgainWithPref(u => { }, "iLifeCnt", "0",
			"send LevelBall1 clickLevelBall", "wait 1", "send MoreLifePopUp Close2", "wait 3", "show XmotionPopUp", "send XmotionPopUp Clicktouch", "wait 1");
		// Its background dump must hold a Sprite, so the promotion image was loaded.
		Assert.Contains("  _mainBg\n    SpriteCollection\n    Sprite\n", output);
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.promotedapp", output);
	}

	[Fact]
	public void TooFewJewelsForLivesOrKeysOpenTheJewelShop()
	{
		// Zeroing level 10's entry leaves nine stars, one short of the first gate; with 8 jewels
		// neither the 9-jewel lives nor the 18-jewel keys are affordable.
		string output = GuestAgainWithPref(u => { ClearedUpTo(u, 11); u.scores[10][1] = 0; u.jewel = 8; }, "iLifeCnt", "0",
			"send LevelBall1 clickLevelBall", "wait 1", "send MoreLifePopUp BuyLifeButton", "wait 2", "show JewelShopPopUp", "send JewelShopPopUp ClosePopUp", "wait 2",
			"send MoreLifePopUp Close", "wait 2", "send Stage_1 FlagButton", "wait 2", "send UnlockNextPopUp BuyAndOpenButton", "wait 2", "show JewelShopPopUp", "show LobbyUI");
		// Both shortfalls must open the jewel shop, so its pack label appears twice.
		Assert.Equal(2, Regex.Matches(output, "Pack1Text \"50 Jewels  USD 1.99\"").Count);
		Assert.Contains("JewelCount \"8\"", output);
		Assert.Equal(8, LastGuest().jewel);
		// The failed key purchase opened no gate.
		Assert.Empty(LastGuest().opened_gates);
	}

	[Fact]
	public void StarterPackAndCohortOfferPurchasesAnswerUnpaid()
	{
		// These switch on the starter pack and a ten-minute cohort offer for this test only;
		// finally puts back 0 so later tests sharing the server see no offers.
		GameRun.Server.StarterPack = 1;
		GameRun.Server.CohortSeconds = 600;
		try
		{
			// The offers queued at the first lobby visit show last first: the cohort offer, then the starter pack.
			string output = GameRun.WithLog(() => GameRun.InLobby("show CohortPopUp", "send CohortPopUp buyCohortItem", "wait 2", "send CohortPopUp Close", "wait 2",
				"show StarterPackPopUp", "send StarterPackPopUp buyStarterPack", "wait 2", "send StarterPackPopUp Close", "wait 2", "show StarterPackPopUp", "show Loading", "show LobbyUI"));
			// The cohort popup's dump holds a Switch line here, which these tests read as the
			// popup being shown.
			Assert.Contains("  Switch\n", GameRun.LastShow(output, "CohortPopUp"));
			// starter[1] is the dump before buying and closing, starter[2] the one after Close.
			string[] starter = output.Split("\nStarterPackPopUp\n");
			Assert.Contains("  Switch\n", starter[1]);
			Assert.DoesNotContain("  Switch\n", starter[2]);
			Assert.Contains("nowJewelText \"165\"", output);
			Assert.Contains("jewelPriceText \"USD 3.99\"", output);
			// Both purchases reached the billing stand-in, which answered unpaid: the purchase
			// overlay is gone again and nothing is credited.
			Assert.Contains("Purchase failed: ws_200_jewels_cohort", output);
			Assert.Contains("Purchase failed: ws_starterpack", output);
			// No loading overlay may remain once the billing answer came back unpaid.
			Assert.DoesNotContain("_Loading", output);
			Assert.Contains("JewelCount \"100\"", output);
			Assert.Equal(100, LastGuest().jewel);
		}
		finally
		{
			GameRun.Server.StarterPack = 0;
			GameRun.Server.CohortSeconds = 0;
		}
	}

	[Fact]
	public void ASaleRunningWhenThePlayerComesBackIsOfferedAndItsShopAnswersUnpaid()
	{
		// A short sale: the one the login brought has ended by the time the player comes back.
		GameRun.Server.SaleSeconds = 60;
		try
		{
			// "focus 0", a 301 s wait and "focus 1" put the app in the background and bring it
			// back, which makes the lobby ask for the sale again.
			string output = GameRun.WithLog(() => GuestAgain(u => ClearedUpTo(u, 20), "focus 0", "wait 301", "focus 1", "wait 2", "show SaleEventPopUp",
				"send SaleEventPopUp OKButton", "wait 2", "show JewelShopPopUp", "send JewelShopPopUp ShopButton1", "wait 2", "show LobbyUI"));
			string sale = GameRun.LastShow(output, "SaleEventPopUp");
			Assert.Contains("  Switch\n", sale);
			Assert.Contains("tTitle \"Jewel Sale\"", sale);
			// The returning player is offered a 50 percent jewel sale whose OK button leads to the
			// jewel shop.
			Assert.Contains("tPercent \"50\"", sale);
			Assert.Contains("Purchase failed: ws_50_jewels", output);
			Assert.Contains("JewelCount \"100\"", output);
		}
		finally
		{
			GameRun.Server.SaleSeconds = 0;
		}
	}

	[Fact]
	public void TheFlagOpensTheNextAreaWithBoughtKeys()
	{
		string output = GuestAgain(u => { ClearedUpTo(u, 11); u.scores[10][1] = 0; },
			"send Stage_1 FlagButton", "wait 2", "show UnlockNextPopUp", "send UnlockNextPopUp BuyAndOpenButton", "wait 2",
			"send OpenNewStageUnlock OpenNewStage", "wait 3", "show NewStageUnlock", "show LobbyUI");
		// Nine of the ten stars the first gate needs, so the popup offers keys instead.
		Assert.Contains("StarNum \"9/10\"", output);
		Assert.Contains("JewelPrice \"18\"", output);
		Assert.Contains("tdes2 \"text 50:\"", output);
		// 100 − 18 = 82 after paying the keys' price.
		Assert.Contains("JewelCount \"82\"", output);
		// The server recorded gate 1 as opened.
		Assert.Contains(1, LastGuest().opened_gates);

		// The keys' price is taken from the balance the game keeps: 8 jewels left buy no coins.
		output = GuestAgain(u => { ClearedUpTo(u, 11); u.scores[10][1] = 0; u.jewel = 26; },
			"send Stage_1 FlagButton", "wait 2", "send UnlockNextPopUp BuyAndOpenButton", "wait 2",
			"send LobbyUI ClickCoin", "wait 1", "send CoinShopPopUp ShopButton1", "wait 2", "show JewelShopPopUp");
		Assert.Contains("Pack1Text \"50 Jewels  USD 1.99\"", output);
		Assert.Equal(8, LastGuest().jewel);
	}

	[Fact]
	public void MessageCentreAcceptsLivesAndCoinsAndInvitesFriends()
	{
		// Each sendMessage goes to the first matching friend slot; the life is accepted first,
		// then the coins, then the invite goes out.
		string output = Facebook(null, false, "show MessageCenterPopUp", "show HeartManager", "send Prefab_Friend_slot(Clone) sendMessage", "wait 1", "show HeartManager",
			"send Prefab_Friend_slot(Clone) sendMessage", "wait 2", "show MessageCenterPopUp", "send Prefab_Friend_slot(Clone) sendMessage", "wait 2");
		// Accepting the life takes the count from 5 to 6, above the usual full five.
		Assert.Contains("Label_HeartCount \"6\"", output);
		Assert.Contains("RecieveText \"1 friend have sent coins\"", output);
		// The invite is sent as one app request to both friend ids.
		Assert.Contains("FB app request (normal) to 2000001,2000002: Here is a life for you.", output);
		GameServer.User fb = GameRun.Server.Users["fb"];
		Assert.Equal(10500, fb.coin);
		// The accepted coin message is gone from the server's list.
		Assert.DoesNotContain(fb.messages, m => m[0] == "coin");
		// Only the final MessageCenterPopUp dump is searched, taken after the coins were accepted.
		string list = output.Substring(output.LastIndexOf("MessageCenterPopUp"));
		Assert.DoesNotContain("sent coins", list);
	}

	[Fact]
	public void AfterAFacebookLoginTheFriendOnTheMapAndTheMessageSenderShowTheirPicture()
	{
		string output = Facebook(null, false, "show MessageCenterPopUp", "show LevelBall4");
		// The slot of the life the friend sent: the picture takes the place of the frame.
		string slot = output.Substring(output.IndexOf("RecieveText \"1 friend have sent a life\""));
		slot = slot.Substring(0, slot.IndexOf("Prefab_Friend_slot(Clone)"));
		// Eight spaces of indent put the Sprite inside the slot's picture object.
		Assert.Contains("        Sprite\n", slot);
		Assert.DoesNotContain("User_frame", slot);
		// The friend is at level 4.
		Assert.Contains("\n  photo_v_4\n", output.Substring(output.LastIndexOf("\nLevelBall4\n")));
		// Asked for by the level ball and both of the friend's slots, fetched once.
		Assert.Single(Regex.Matches(output, "FB get " + GameServer.Replies.FRIEND_UID + "/picture"));
	}

	[Fact]
	public void AnAcceptedLifeDoesNotComeBackAtTheNextLogin()
	{
		string output = Facebook(null, false, "show MessageCenterPopUp", "send Prefab_Friend_slot(Clone) sendMessage", "wait 1", "show HeartManager");
		Assert.Contains("RecieveText \"1 friend have sent a life\"", output);
		Assert.Contains("Label_HeartCount \"6\"", output);
		// A plain second login, keeping the same "fb" user and its server messages.
		output = GameRun.Play("send Title touchBtnLogin", "wait 5", "show MessageCenterPopUp");
		Assert.DoesNotContain("sent a life", output);
		Assert.Contains("RecieveText \"1 friend have sent coins\"", output);
	}

	[Fact]
	public void TheBoosterUnlockRewardIsPaidOnce()
	{
		// At level 13 the unlock popup (as the lobby shows it after level 12) asks for the five
		// moves' reward each time it shows.
		string output = Facebook(u => ClearedUpTo(u, 13), true, "send BoostItemUnlockPopUp ShowPopUp", "wait 2", "send BoostItemUnlockPopUp ClosePopUp", "wait 2",
			"send BoostItemUnlockPopUp ShowPopUp", "wait 2", "show LobbyUI");
		// Splitting on the request URL gives three pieces for two occurrences: both showings ask
		// for the reward.
		Assert.Equal(3, output.Split("url=" + GameRun.Server.BaseUrl + "item_reward").Length);
		// A signed-in user starts with 10,000 coins; 14,000 means the reward was credited once,
		// not twice.
		Assert.Contains("CoinCount \"14,000\"", output);
		Assert.Equal(14000, GameRun.Server.Users["fb"].coin);
	}

	[Fact]
	public void LevelPopupRanksFriendsWhoGetLivesAndAsksFriendsForLives()
	{
		// SendHeart goes to a friend in the level's ranking; the ask goes to the friend list
		// opened from the heart shop.
		string output = Facebook(null, true, "send LevelBall1 clickLevelBall", "wait 3", "show RankingFriend", "send Prefab_Friend_slot(Clone) SendHeart", "wait 2",
			"send GameStartPopup CloseButton", "wait 1", "send LobbyUI ClickHeart", "wait 1", "send HeartShopPopUp ClickAskForFriends", "wait 2", "send FriendScroll SendButton", "wait 2");
		Assert.Contains("UserName \"Friend\"", output);
		Assert.Contains("ScoreText \"1,000\"", output);
		Assert.Contains("UserName \"Andrew\"", output);
		Assert.Contains("FB app request (normal) to 1000002: Here is a life for you.", output);
		// Sending and asking use different app request kinds, shown as normal and request.
		Assert.Contains("FB app request (request) to 1000002: Please send me a life.", output);
	}

	[Fact]
	public void BadgeBookMovesTheMapToAStage()
	{
		// Levels 1–25 cleared and both gates opened put the player on stage 3.
		string output = GuestAgain(u => { ClearedUpTo(u, 26); u.opened_gates.Add(1); u.opened_gates.Add(2); },
			"show BGScroll", "send BadgeBookPopUp ClickBadge", "wait 1", "show BadgeBookPopUp", "send Badge2 clickButton", "wait 2", "show BGScroll");
		// The badge book lists stage star totals; this one must read 15 of 45.
		Assert.Contains("starText \"15/45\"", output);
		// The map left the player's own stage (3) for stage 2, so the home button shows.
		Assert.DoesNotContain("HomeButtonObj", output.Substring(0, output.IndexOf("BadgeBookPopUp")));
		Assert.Contains("HomeButtonObj", output.Substring(output.IndexOf("BadgeBookPopUp")));
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void LobbyTutorialsPointAtLevelTwoAndTheBoostersAndCanBeSkipped()
	{
		string output = GuestAgain(u => ClearedUpTo(u, 2),
			"show WSLobby", "send LevelBall2 clickLevelBall", "wait 2", "show WSLobby", "send WSLobby ClickTutorialSkip", "wait 1", "show WSLobby", "show GameStartPopup");
		// parts[1] is the first WSLobby dump, parts[2] the one after tapping level 2, and parts[3]
		// the one after the skip together with the start popup.
		string[] parts = output.Split("WSLobby\n");
		Assert.Contains("LobbyTuto0", parts[1]);
		Assert.DoesNotContain("LobbyTuto0", parts[2]);
		Assert.Contains("_TutorialSkipButton", parts[2]);
		Assert.DoesNotContain("_TutorialSkipButton", parts[3]);
		// Skipping also removes the start popup's tutorial overlay.
		Assert.DoesNotContain("StartTuto", parts[3]);

		// The Cross Balloon tutorial at level 5 (signed-in players): picking the booster moves on to the start button.
		output = Facebook(u => ClearedUpTo(u, 5), true, "send LevelBall5 clickLevelBall", "wait 2", "show WSLobby", "send GameStartPopup ClickBoostItem1", "wait 1", "show GameStartPopup");
		// Only the last start popup dump, after the booster was picked, is searched.
		string popup = output.Substring(output.LastIndexOf("GameStartPopup\n"));
		Assert.Contains("_TutorialSkipButton", output.Substring(output.LastIndexOf("WSLobby")));
		Assert.DoesNotContain("Level5Tuto", popup);
		Assert.Contains("StartTuto", popup);
		Assert.Contains("_BoostItem1", popup);
	}

	[Fact]
	public void PopupWindowsAndTutorialOverlaysStayHiddenUntilDue()
	{
		// A bare "show" dumps everything at the start, while the start popup is still hidden.
		string output = GuestAgain(u => ClearedUpTo(u, 2), "show", "send LevelBall1 clickLevelBall", "wait 2", "show GameStartPopup",
			"send GameStartPopup CloseButton", "wait 2", "send LevelBall2 clickLevelBall", "wait 2", "show GameStartPopup");
		// parts[0] and parts[1] come from the bare dump; parts[2] is level 1's start popup and
		// parts[3] level 2's.
		string[] parts = output.Split("\nGameStartPopup\n");
		Assert.DoesNotContain("  Switch\n", parts[0] + parts[1]);
		Assert.Contains("  Switch\n", parts[2]);
		// None of the level tutorials may show on level 1.
		foreach (string overlay in new[] { "StartTuto", "Level5Tuto", "Level8Tuto", "Level13Tuto" })
		{
			Assert.DoesNotContain(overlay, parts[2]);
		}
		// The level 2 player opening level 2 gets the lobby tutorial's overlay.
		Assert.Contains("StartTuto", parts[3]);
	}

	[Fact]
	public void CandyRefreshMakesAPlayedCandyLevelACandyLevelAgain()
	{
		// Level 2 is already in played_candy_levels, so its start popup offers the refresh.
		string output = Facebook(u => { ClearedUpTo(u, 4); u.played_candy_levels.Add(2); }, true,
			"send LevelBall2 clickLevelBall", "wait 2", "show GameStartPopup", "send GameStartPopup refreshCandyButton", "wait 2", "show GameStartPopup", "show LobbyUI");
		Assert.Contains("CandyRefreshUI", output);
		Assert.Contains("CandyText \"0 / 10\"", output);
		// From the 105 jewels the sign-in leaves (100 plus the sorry popup's 5), the refresh
		// leaves 103.
		Assert.Contains("JewelCount \"103\"", output);
		// The server removed level 2 from the played list.
		Assert.DoesNotContain(2, GameRun.Server.Users["fb"].played_candy_levels);

		// With too few jewels the popup closes for the jewel shop.
		output = Facebook(u => { ClearedUpTo(u, 4); u.played_candy_levels.Add(2); u.jewel = 1; }, true,
			"send LevelBall2 clickLevelBall", "wait 2", "send GameStartPopup refreshCandyButton", "wait 2", "show JewelShopPopUp");
		Assert.Contains("Pack1Text \"50 Jewels  USD 1.99\"", output);
	}

	[Fact]
	public void PastTheLastLevelTheFlagSaysMoreLevelsAreComing()
	{
		// Levels 1–1180 recorded cleared, so the flag on Stage_79 is past the last level.
		string output = GuestAgain(u => ClearedUpTo(u, 1181), "send Stage_79 FlagButton", "wait 2", "show StageContinuePopUp");
		Assert.Contains("tTitle \"text 281\"", output);
	}

	[Fact]
	public void SorryRewardIsClaimedOnce()
	{
		string output = Facebook(null, false, "send MessageCenterPopUp ClosePopUp", "wait 1", "show SorryPopUp", "send SorryPopUp OKButton", "wait 2", "show LobbyUI");
		Assert.Contains("tdes1 \"Sorry for the trouble!\"", output);
		// 100 + 5 = 105 after the sorry reward.
		Assert.Contains("JewelCount \"105\"", output);
		// The next login claims again: nothing more is paid.
		output = GameRun.Play("send Title touchBtnLogin", "wait 5", "send MessageCenterPopUp ClosePopUp", "wait 1", "send SorryPopUp OKButton", "wait 2", "show LobbyUI");
		Assert.Contains("JewelCount \"105\"", output);
		// The server's balance also stays 105.
		Assert.Equal(105, GameRun.Server.Users["fb"].jewel);
	}

	[Fact]
	public void ClearingTheLevelBeforeABoosterAsksForAReviewAndUnlocksTheBoosterOnceWithACoinReward()
	{
		// Level 12 (a bring-down level: one swap brings the piece down) cleared at level 12, then
		// replayed at level 13.
		string[] play12 = { "send LevelBall12 clickLevelBall", "wait 2", "send GameStartPopup LevelStart", "wait 5",
			"down 360 280", "wait 0.1", "up 360 200", "?PopUp_End tComplete [Text_Complete_E]", "send PopUp_End ClosePopup", "wait 5" };
		// The first play clears level 12 and raises the game level to 13; the review and unlock
		// popups come between the two plays.
		string output = Facebook(u => ClearedUpTo(u, 12), true, play12.Concat(new[] { "send ReviewPopUp clickReview", "wait 2",
			"show BoostItemUnlockPopUp", "send BoostItemUnlockPopUp ClosePopUp", "wait 2" }).Concat(play12).ToArray());
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.dorteria.watersplash", output);
		Assert.Contains("_ItemName \"text 37\"", output);
		// Regex.Escape keeps the dots and slashes of the base URL literal; both plays reported
		// their end to the server.
		Assert.Equal(2, Regex.Matches(output, "url=" + Regex.Escape(GameRun.Server.BaseUrl) + "game_end").Count);
		// Only one reward request, even though level 12 was cleared twice.
		Assert.Single(Regex.Matches(output, "url=" + Regex.Escape(GameRun.Server.BaseUrl) + "item_reward"));
		Assert.Equal(13, GameRun.Server.Users["fb"].game_level);
	}

	[Fact]
	public void WithNoConnectionTheShopsSayThereIsNoInternet()
	{
		string dataDir = GameRun.NewDataDir();
		// The first, online run saves the guest's data in the folder.
		GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 5");
		string output = PlayOffline(dataDir, "send Title touchBtnGeust", "wait 5", "send LobbyUI ClickCoin", "wait 2", "show NoInternetPopUp", "show LobbyUI");
		// The offline login still reaches the lobby from the saved data.
		Assert.Contains("scene: WorldMap_Optimizing", output);
		Assert.Contains("tTitle \"text 206\"", output);
		// The coin shop cannot open, so the coin count stays at the default 10,000.
		Assert.Contains("CoinCount \"10,000\"", output);
	}

	[Fact]
	public void LeavingTheAppReschedulesTheNoticesAndComingBackLaterRefreshesTheBalance()
	{
		// The variable is set for the whole process, so finally clears it for the tests that
		// follow.
		System.Environment.SetEnvironmentVariable("GAME_LOG", "1");
		try
		{
			// Backgrounding the app for 301 s, then bringing it back, triggers the refresh this
			// test looks for.
			string output = GameRun.InLobby("focus 0", "wait 301", "focus 1", "wait 2");
			// The refresh request marks where coming back starts in the log.
			int back = output.IndexOf("jewel_refresh_nf");
			Assert.True(back > 0, "no balance refresh on coming back");
			// The local notice is scheduled before the refresh, that is while the app is away, and
			// cancelled after it.
			Assert.Contains("Oris needs you!", output.Substring(0, back));
			Assert.Contains("Android: CancelLocalNotification", output.Substring(back));
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("GAME_LOG", null);
		}
	}

	// The player with the saved data of dataDir and the server's address a local port nothing
	// listens on.
	static string PlayOffline(string dataDir, params string[] commands)
	{
		// No setup actions are passed, so only the dead server address separates this run from an
		// ordinary one.
		return GameRun.Run(GameRun.DeadUrl(), dataDir, new System.Action[0], commands);
	}
}
