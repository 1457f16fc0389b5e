using Xunit;

// The game jobs run from the lobby through the level's own code. Level 1 (score 50,
// 15 moves) has one 3-match swap; level 7 (one move, 5000 to score) runs out of moves at once.
public class GameTests
{
	// Swapping cells (4,6) and (4,7) (x from the left, y from the top).
	static readonly string[] Match = { "down 360 280", "wait 0.1", "up 360 200" };

	static string InLevel(int level, params string[] commands)
	{
		return InLevelIn(GameRun.NewDataDir(), level, commands);
	}

	static string InLevelIn(string dataDir, int level, params string[] commands)
	{
		string[] start = { "send Title touchBtnGeust", "wait 10", "send GameStartPopup ShowPopup " + level, "wait 1", "send GameStartPopup LevelStart", "wait 5" };
		string output = GameRun.PlayIn(dataDir, start.Concat(commands).ToArray());
		Assert.Contains("scene: GamePlay", output);
		return output;
	}

	// The guest the run made on the server stand-in.
	static GameServer.User NewUser(Func<string> run, out string output)
	{
		List<GameServer.User> before = GameRun.Server.Users.Values.ToList();
		output = run();
		return GameRun.Server.Users.Values.Except(before).Distinct().Single();
	}

	static int Count(string output, string text)
	{
		return output.Split(text).Length - 1;
	}

	[Fact]
	public void LevelStartBuildsTheBoardFromTheLevelsMapData()
	{
		string output = InLevel(1, "show");
		Assert.Contains("Moves_Num \"15\"", output);
		Assert.Contains("Num_Score_s \"0 / 50\"", output);
		Assert.Contains("_missionText \"Score 50 points!\"", output);
		// Level 1's colours: 13 blocks of colour 1, 14 of colour 2, 13 of colour 5.
		Assert.Equal(13, Count(output, "B01_normal"));
		Assert.Equal(14, Count(output, "B02_normal"));
		Assert.Equal(13, Count(output, "B05_normal"));
	}

	[Fact]
	public void AMatchingSwapScoresAndSpendsAMoveANonMatchingOneSlidesBack()
	{
		string output = InLevel(1, "down 40 200", "wait 0.1", "up 120 200", "wait 2", "show Moves_Num", "show Num_Score_s");
		Assert.Contains("Moves_Num \"15\"", output);
		Assert.Contains("Num_Score_s \"0 / 50\"", output);

		output = InLevel(1, Match.Concat(new[] { "wait 2", "show Moves_Num", "show Num_Score_s" }).ToArray());
		Assert.Contains("Moves_Num \"14\"", output);
		Assert.DoesNotContain("Num_Score_s \"0 / 50\"", output);
	}

	[Fact]
	public void FiveIdleSecondsAfterPlayBeginsAHintShows()
	{
		string output = InLevel(1, "show", "wait 2.5", "show");
		int idle = output.IndexOf("Moves_Num");
		Assert.DoesNotContain("hint_effect", output.Substring(0, idle));
		Assert.Contains("hint_effect", output.Substring(idle));
	}

	[Fact]
	public void ReachingTheMissionShowsTheScoreSendsTheResultAndOpensTheNextLevel()
	{
		string output;
		GameServer.User user = NewUser(() => InLevel(1, Match.Concat(new[] { "?PopUp_End tComplete [Text_Complete_E]", "send PopUp_End ClosePopup", "wait 3" }).ToArray()), out output);
		// Refills are random, so a cascade may add to the 50 of the match.
		int score = int.Parse(System.Text.RegularExpressions.Regex.Matches(output, "_ClearScore \"([0-9]+)\"").Last().Groups[1].Value);
		Assert.True(score >= 50);
		Assert.DoesNotContain("_FailedT", GameRun.LastShow(output, "PopUp_End"));
		Assert.True(output.LastIndexOf("scene: WorldMap_Optimizing") > output.IndexOf("scene: GamePlay"));
		Assert.Equal(new[] { score, score >= 300 ? 3 : score >= 150 ? 2 : 1 }, user.scores[1]);
		Assert.Equal(2, user.game_level);
	}

	[Fact]
	public void OutOfMovesOffersFiveMovesForNineJewels()
	{
		string output;
		GameServer.User user = NewUser(() => InLevel(7, Match.Concat(new[] { "wait 1", "show", "?PopUp_End _ContinueJewel \"9\"", "send PopUp_End Buy5MovesItem", "wait 3", "show Moves_Num", "show JEWEL_UI" }).ToArray()), out output);
		// The swap made a match of four in the bottom row: it leaves a vertical line block (which
		// random refills may set off later).
		Assert.Contains("BV2_special", output);
		Assert.Contains("Moves_Num \"0\"", output);
		Assert.Contains("_ContinueJewel \"9\"", output);
		Assert.Contains("Moves_Num \"5\"", output);
		// The popup's jewel counter follows the purchase (Jewel_Num_text2 belongs to the side +5
		// moves offer, which is off screen here).
		Assert.Contains("_NumText \"91\"", output.Substring(output.LastIndexOf("JEWEL_UI")));
		Assert.Equal(91, user.jewel);
	}

	[Fact]
	public void OutOfMovesWithoutJewelsOpensTheJewelShopAndAddsNoMoves()
	{
		string output;
		string dataDir = GameRun.NewDataDir();
		GameServer.User user = NewUser(() => GameRun.PlayIn(dataDir, "send Title touchBtnGeust", "wait 10"), out output);
		user.jewel = 5;
		output = InLevelIn(dataDir, 7, Match.Concat(new[] { "?PopUp_End _ContinueJewel \"9\"", "send PopUp_End Buy5MovesItem", "wait 3", "show Moves_Num", "show JewelShopPopUp" }).ToArray());
		Assert.Contains("Moves_Num \"0\"", output);
		Assert.Contains("Pack1Text \"50 Jewels  USD 1.99\"", output);
		Assert.Equal(5, user.jewel);
	}

	[Fact]
	public void DecliningTheMovesOrQuittingSendsTheFailureAndReturnsToTheLobby()
	{
		string output;
		// A second tap on giving up or on quit while the popup slides out sends no second failure.
		GameServer.User user = NewUser(() => GameRun.WithLog(() => InLevel(7, Match.Concat(new[] { "?PopUp_End _ContinueJewel \"9\"", "send PopUp_End ClosePopupTween1", "wait 0.1",
			"send PopUp_End ClosePopupTween1", "wait 3", "show PopUp_End", "send PopUp_End ClosePopup", "wait 3" }).ToArray())), out output);
		Assert.Equal(1, Count(output, "/game_end"));
		Assert.Contains("_FailedT", GameRun.LastShow(output, "PopUp_End"));
		Assert.DoesNotContain("_SuccessT", GameRun.LastShow(output, "PopUp_End"));
		Assert.True(output.LastIndexOf("scene: WorldMap_Optimizing") > output.IndexOf("scene: GamePlay"));
		Assert.False(user.scores.ContainsKey(7));
		Assert.Equal(1, user.game_level);

		output = GameRun.WithLog(() => InLevel(1, "send UI_Bottom ClickOptionButton", "wait 1", "send UI_Bottom ClickQuitButton", "wait 2", "show GameQuitPopup",
			"send GameQuitPopup QuitButton", "wait 0.1", "send GameQuitPopup QuitButton", "wait 3", "show PopUp_End", "send PopUp_End ClosePopup", "wait 3"));
		Assert.Contains("tquit \"text 33\"", output);
		Assert.Equal(1, Count(output, "/game_end"));
		Assert.Contains("_FailedT", GameRun.LastShow(output, "PopUp_End"));
		Assert.DoesNotContain("_SuccessT", GameRun.LastShow(output, "PopUp_End"));
		Assert.True(output.LastIndexOf("scene: WorldMap_Optimizing") > output.IndexOf("scene: GamePlay"));
	}

	[Fact]
	public void ItemsActOnTheTouchedCellAndWithNoneLeftTheBuyPopupOpens()
	{
		// Level 5 has stones at (0,3) and (7,3): the duck hammer on (7,3) breaks one; three darts
		// on the top row use the darts up, the fourth press offers to buy one.
		string[] dart = { "send UI_Bottom ItemButtonDart", "down 360 760", "wait 0.1", "up 360 760", "wait 4" };
		string output = InLevel(5, new[] { "send UI_Bottom ItemButtonDuckHammer", "down 600 520", "wait 0.1", "up 600 520", "wait 4" }
			.Concat(dart).Concat(dart).Concat(dart).Concat(new[] { "show", "send UI_Bottom ItemButtonDart", "wait 2", "show ItemPopUp" }).ToArray());
		Assert.Equal(1, Count(output, "O10_normal"));
		Assert.Contains("ItemName \"Dart\"", output);
		Assert.Contains("PriceText \"9\"", output);
	}

	[Fact]
	public void LevelOnesTutorialShowsOnTheNewestLevelAndCanBeSkipped()
	{
		string output = InLevel(1, "show GameTutorial", "send GameTutorial skipTutorial", "show GameTutorial");
		int skipped = output.LastIndexOf("GameTutorial");
		Assert.Contains("  Tuto1_1", output.Substring(0, skipped));
		Assert.Contains("  SkipButton", output.Substring(0, skipped));
		Assert.DoesNotContain("Tuto1_", output.Substring(skipped));
		Assert.DoesNotContain("SkipButton", output.Substring(skipped));
	}

	// A swipe from cell (x1,y1) to (x2,y2) (x from the left, y from the top).
	static string[] Swipe(int x1, int y1, int x2, int y2)
	{
		return new[] { "down " + (80 * x1 + 40) + " " + (760 - 80 * y1), "wait 0.1", "up " + (80 * x2 + 40) + " " + (760 - 80 * y2) };
	}

	static string[] Then(string[] swipe, params string[] commands)
	{
		return swipe.Concat(commands).ToArray();
	}

	[Fact]
	public void MatchesOfFiveAndLMakeSpecialsALineBlockClearsItsRowTwoSpecialsCombine()
	{
		// Level 8: stones at (7,3) and (7,7).
		Assert.Contains("B09_special", InLevel(8, Then(Swipe(2, 6, 2, 7), "wait 0.5", "show")));
		// The new cross block appears (BC3_special, then BC3_normal); random refills may set it off
		// again soon after, so look a few times.
		string[] watch = Enumerable.Repeat(new[] { "wait 0.5", "show" }, 8).SelectMany(c => c).ToArray();
		Assert.Contains("BC3_", InLevel(8, Then(Swipe(2, 1, 2, 2), watch)));
		string output = InLevel(8, Then(Swipe(4, 3, 5, 3), "wait 4", "show"));
		Assert.DoesNotContain("BH1_normal", output);
		Assert.True(Count(output, "O10_normal") < 2);
		output = InLevel(8, Then(Swipe(6, 0, 7, 0), "wait 4", "show"));
		Assert.DoesNotContain("BH2_normal", output);
		Assert.DoesNotContain("BV4_normal", output);
		Assert.Equal(0, Count(output, "O10_normal"));
		// Level 14: the line block's row ends at the blocker; the broken tile beyond it, with no
		// block on it, is not hit.
		output = InLevel(14, Then(Swipe(4, 3, 5, 3), "wait 1", "show"));
		Assert.DoesNotContain("BH4_normal", output);
		Assert.Contains("Eff_Tile_Step02_normal", output);
	}

	[Fact]
	public void OnAMoveWithAMovingCageEachFactoryCountsDownOnce()
	{
		// Level 13: the factories at 1 fire (one balloon, one sponge); those at 2 wait for the next
		// move. A later match may pop what they made.
		string output = InLevel(13, Then(Swipe(3, 4, 4, 4), "wait 3", "show"));
		int balloons = Count(output, "C20_normal");
		int sponges = Count(output, "O40_normal");
		Assert.InRange(balloons, 0, 1);
		Assert.InRange(sponges, 0, 1);
		Assert.InRange(balloons + sponges, 1, 2);
	}

	[Fact]
	public void MissionCountersGoDown()
	{
		// Three of the eight mud tiles at least (random refills may match on more).
		string tiles = InLevel(2, Then(Swipe(4, 2, 4, 3), "wait 4", "show Num_Bringdown"));
		Assert.InRange(int.Parse(tiles.Split("Num_Bringdown \"X ")[1].Split('"')[0]), 0, 5);
		// Three of colour 1 at least (random refills may match more).
		string collect = InLevel(4, Then(Swipe(3, 6, 3, 7), "wait 4", "show Object1_Block_Num"));
		Assert.InRange(int.Parse(collect.Split("Object1_Block_Num \"")[1].Split('"')[0]), 0, 12);
		string output;
		GameServer.User user = NewUser(() => InLevel(3, Then(Swipe(4, 6, 4, 7), "wait 4", "show Num_Bringdown", "?PopUp_End tComplete [Text_Complete_E]", "send PopUp_End ClosePopup", "wait 3")), out output);
		Assert.Contains("Num_Bringdown \"X 0\"", output);
		// The finale spends the 24 moves left, then the win popup; the server keeps the clear.
		Assert.DoesNotContain("_FailedT", GameRun.LastShow(output, "PopUp_End"));
		Assert.True(output.LastIndexOf("scene: WorldMap_Optimizing") > output.IndexOf("scene: GamePlay"));
		Assert.True(user.scores[3][0] > 0);
		Assert.Equal(4, user.game_level);

		// Splash (level 15) and boss (level 16): the three blocks of the match, counted 0.3 s after
		// the swap, before any refill lands.
		Assert.Contains("Num_Splash \"X 37\"", InLevel(15, Then(Swipe(4, 6, 4, 7), "wait 0.3", "show Num_Splash")));
		Assert.Contains("Boss_Number \"7\"", InLevel(16, Then(Swipe(3, 6, 3, 7), "wait 0.3", "show Boss_Number")));
	}

	[Fact]
	public void AMatchHitsTheObstaclesBesideIt()
	{
		// Level 6: stone, ice, bomb (15 moves) and balloon beside the match.
		string output = InLevel(6, Then(Swipe(3, 6, 3, 7), "wait 4", "show"));
		Assert.DoesNotContain("O10_normal", output);
		Assert.DoesNotContain("C70_normal", output);
		Assert.Contains("Bomb_text(Clone) \"14\"", output);
	}
	// The board before and after a swap, shown again 0.3 s after it: the hits are made, no refill
	// has landed yet.
	static string[] BeforeAndAfter(int level, int x1, int y1, int x2, int y2)
	{
		string output = InLevel(level, new[] { "show" }.Concat(Then(Swipe(x1, y1, x2, y2), "wait 0.3", "show")).ToArray());
		int after = output.LastIndexOf("Moves_Num");
		return new[] { output.Substring(0, after), output.Substring(after) };
	}

	[Fact]
	public void AMatchHitsTheStonesSpongeConeRopesDuckAndTilesBesideIt()
	{
		// Level 10: beside the match the three-hit stone, the two-hit stone and the one-hit stone
		// each lose a layer, the sponge and the cone go; the blocker and the cone factory stay.
		string[] board = BeforeAndAfter(10, 3, 5, 4, 5);
		foreach (string kind in new[] { "O60", "O30", "O20", "O40", "O50", "O70", "O80" })
		{
			Assert.Equal(1, Count(board[0], kind + "_normal"));
		}
		Assert.DoesNotContain("O60_normal", board[1]);
		Assert.DoesNotContain("O40_normal", board[1]);
		Assert.DoesNotContain("O50_normal", board[1]);
		Assert.Equal(1, Count(board[1], "O30_normal"));
		Assert.Equal(1, Count(board[1], "O20_normal"));
		Assert.Equal(1, Count(board[1], "O10_normal"));
		Assert.Contains("O70_normal", board[1]);
		Assert.Contains("O80_normal", board[1]);

		// Level 11: the ropes in the match lose a strand, the duck beside it is hit; the rotater,
		// the random block and the cage are on the board.
		board = BeforeAndAfter(11, 3, 7, 4, 7);
		foreach (string kind in new[] { "C90_normal", "C30_normal", "O90_normal", "C40_normal", "C60_normal", "Eff_Ducktube_step01" })
		{
			Assert.Contains(kind, board[0]);
		}
		Assert.DoesNotContain("C90_normal", board[1]);
		Assert.Equal(1, Count(board[1], "C30_normal"));
		Assert.Equal(1, Count(board[1], "C10_normal"));
		Assert.Contains("Eff_Ducktube_step02(Clone)", board[1]);

		// Level 12: the match is on a two-hit broken tile, three-layer mud and a two-hit broken
		// drop tile (the one-hit broken tiles and the four-layer mud stay as they are).
		board = BeforeAndAfter(12, 4, 6, 4, 7);
		Assert.Equal(2, Count(board[0], "Eff_Tile_Step01_normal"));
		Assert.Equal(2, Count(board[0], "Eff_Tile_Step02_normal"));
		Assert.Contains("mud_3_normal", board[0]);
		Assert.DoesNotContain("Eff_Tile_Step01_normal", board[1]);
		Assert.Equal(4, Count(board[1], "Eff_Tile_Step02_normal"));
		Assert.DoesNotContain("mud_3_normal", board[1]);
		Assert.Contains("mud_2_normal", board[1]);
		Assert.Contains("mud_4_normal", board[1]);
	}

	[Fact]
	public void ABoardWhereNoShuffleIsPossibleFailsTheLevel()
	{
		// Level 17: two blocks of each of four colours and nothing else.
		string output;
		GameServer.User user = NewUser(() => InLevel(17, "wait 3", "show PopUp_End"), out output);
		Assert.Contains("tShuffleFail \"text 290\"", output);
		Assert.Contains("tFailed [Text_Failed_E]", output);
		Assert.False(user.scores.ContainsKey(17));
	}

	[Fact]
	public void ABoardWithNoMoveIsShuffled()
	{
		// Level 9's 2x2 pattern of four colours has no move: the board is shuffled as it is built
		// (the shuffle effect lives 0.8 s); moving its blocks may line some up, which then clear.
		string[] start = { "send Title touchBtnGeust", "wait 10", "send GameStartPopup ShowPopup 9", "wait 1", "send GameStartPopup LevelStart", "wait 0.5", "show" };
		string[] idle = Enumerable.Repeat(new[] { "wait 0.9", "show" }, 20).SelectMany(c => c).ToArray();
		string output = GameRun.Play(start.Concat(idle).ToArray());
		int first = output.IndexOf("Moves_Num \"25\"");
		int second = output.IndexOf("Moves_Num \"25\"", first + 1);
		Assert.Contains("shuffle(Clone)", output.Substring(0, second));
		Assert.DoesNotContain("shuffle(Clone)", output.Substring(second));
	}
	[Fact]
	public void OnACandyLevelTheSignedInUserHasACandyGaugeAndTheResultCountsTheCandies()
	{
		// Level 2 is a candy level for the Facebook user (goals 10, 30, 60), never for a guest.
		string[] quit = { "send UI_Bottom ClickOptionButton", "wait 1", "send UI_Bottom ClickQuitButton", "wait 2", "send GameQuitPopup QuitButton", "wait 3" };
		GameRun.Server.Users.Remove("fb");
		string output = GameRun.Play(new[] { "send Title touchBtnLogin", "wait 10", "send GameStartPopup ShowPopup 2", "wait 1", "send GameStartPopup LevelStart", "wait 5", "show MainGame" }.Concat(quit).ToArray());
		Assert.Contains("scene: GamePlay", output);
		Assert.Contains("CandyText \"0 / 10\"", output);
		GameServer.User user = GameRun.Server.Users["fb"];
		Assert.Contains(2, user.played_candy_levels);
		Assert.Equal(0, user.candy_count);

		output = InLevel(2, "show MainGame");
		Assert.DoesNotContain("CandyText \"0 / 10\"", output);

		// At the last goal (60) the level popup and the game show the last tier full.
		GameRun.Server.Users["fb"] = new GameServer.User { facebook = true, uid = GameServer.Handlers.FB_UID, name = "Tester", candy_count = 60 };
		output = GameRun.Play("send Title touchBtnLogin", "wait 10", "send GameStartPopup ShowPopup 6", "wait 1", "show GameStartPopup", "send GameStartPopup LevelStart", "wait 5",
			"send CandyTutorialPopUp CloseButton", "wait 1", "show MainGame");
		Assert.Equal(2, Count(output, "CandyText \"30 / 30\""));
	}

	[Fact]
	public void ACandyCollectedOnACandyLevelPassesTheGoalAndShowsTheCandyReward()
	{
		// Level 6 (a candy level) for the Facebook user one candy short of the first goal (10):
		// swapping (5,3) and (6,3) chains four matches of the board's own blocks, so a candy takes
		// the place of a block; the wild blocks at (6,7) and (7,7) swapped clear the whole board.
		GameRun.Server.Users["fb"] = new GameServer.User { facebook = true, uid = GameServer.Handlers.FB_UID, name = "Tester", candy_count = 9 };
		string[] start = { "send Title touchBtnLogin", "wait 10", "send GameStartPopup ShowPopup 6", "wait 1", "send GameStartPopup LevelStart", "wait 5",
			"send CandyTutorialPopUp CloseButton", "wait 1", "show MainGame" };
		// The candy is placed 1.6 s after the chain ends; the reward opens after the finale, which
		// spends the moves left on random refills.
		string[] play = Then(Swipe(5, 3, 6, 3), "wait 10", "show").Concat(Then(Swipe(6, 7, 7, 7), "wait 4", "show MainGame", "?CandyRewardPopUp ItemName \"1000 Coins\"")).ToArray();
		string output = GameRun.Play(start.Concat(play).ToArray());
		Assert.Contains("CandyText \"9 / 10\"", output);
		Assert.Matches("B1[1-5]_normal", output);
		Assert.Contains("CandyText \"0 / 20\"", output);
		Assert.Contains("ItemName \"1000 Coins\"", output);
		GameServer.User user = GameRun.Server.Users["fb"];
		Assert.Equal(10, user.candy_count);
		Assert.Contains(6, user.played_candy_levels);
	}
}
