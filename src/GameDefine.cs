/*
 * Holds global game settings and flags as static fields: screen positions, score values, mission
 * kinds and outcome codes, cursor and item codes, and in-game state values. None of the fields is
 * const or readonly, so any code can change them and every reader shares the change.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDefine{
	
	public static string DEFAULT_IMAGE_EXTENSION = ".png";
	
	public static bool isNewLevelOpen = false;
    public static int GameStageNum = -1;
	
	/// <summary>
	/// HAMMER is 0 and NORMAL is -1, so an int left at its default reads as HAMMER, not NORMAL.
	/// </summary>
	public static int MOUSE_CURSOR_NORMAL = -1;
	public static int MOUSE_CURSOR_SWAPBLOCK = 1;
	public static int MOUSE_CURSOR_CROSS = 2;
	public static int MOUSE_CURSOR_HAMMER = 0;
	
	public static int MAIN_FRAME_POSX = 164;
	public static int MAIN_FRAME_POSY = 501;
	
	public static int SCORE_POSX = 208;
	public static int SCORE_POSY = 620;
	
	public static int BLOCK_DEFULT_SCORE = 200;
	
	public static int SCORE_INCREASE_COMBO_COUNT = 3;
	public static int COMBO_MULTI_SCORE = 50;
	
	public static int ITEM_SLOT_WINDOW_POSX = 168;
	public static int ITEM_SLOT_WINDOW_POSY = 77;
	
	public static int MISSION_TYPE_TIME = 0;
	public static int MISSION_TYPE_SCORE = 0;
	
	
	public static int MISSION_INFO_POSX = 15;
	public static int MISSION_INFO_POSY = 328;
	
	public static int MISSION_TYPE_COMBO = 1;
	public static int MISSION_TYPE_MAIN = 2;
	public static int MISSION_TYPE_TILE		= 1;	// tile 만들기
	public static int MISSION_TYPE_BRINGDOWN		= 2;	// bringdown 떨구기
	public static int MISSION_TYPE_COLLECT			= 3;	// collect 가져가기
	public static int MISSION_TYPE_BOSS				= 4;
	public static int MISSION_TYPE_SPLASH			= 5;
	
	public static int SCORE_GAUGE_POSX = 10;
	public static int SCORE_GAUGE_POSY = 15;
	
	/// <summary>
	/// Success is -1 and the failure reasons run from 0 to 8 with TARGET at 0, so a zero result
	/// counts as a failure code.
	/// </summary>
	public static int MISSION_SUCCESS = -1;
	public static int MISSION_FAIL_BRINGDOWN = 1;
	public static int MISSION_FAIL_MOVE_EMPTY = 2;
	public static int MISSION_FAIL_SCORE = 3;
	public static int MISSION_FAIL_EXIT = 4;
	public static int MISSION_FAIL_TARGET = 0;
	public static int MISSION_FAIL_TARGET_BG = 5;
	public static int MISSION_FAIL_NO_REMOVEABLE_BLOCK = 6;
	public static int MISSION_FAIL_BOMB = 7;
	public static int MISSION_FAIL_COLLECT = 8;

	public static bool isTouch = true;
	public static bool isOnlyTouch = true;


	public static int INGAME_ITEM_DART =	1;
	public static int INGAME_ITEM_SAP =		2;
	public static int INGAME_ITEM_WILD =	3;
	public static int INGAME_ITEM_DUCKHAMMER = 4;
	

	public static bool isOptionButton = false;
	public static int INGAME_ITEM_USE = 0;
	public static bool INGAME_ITEM_FLAG = false;
	public static bool INGAME_ITEM_CLOSE_FLAG = false;
	public static bool INGAME_ITEM_5Move = false;

	public static bool isSwap = false;
	/// <summary>
	/// Stays null until some code assigns a list.
	/// </summary>
	public static List<int> _colorAbleList;
	public static bool _isAddCrossItem = false;
	public static bool _isAddWildItem = false;
	public static bool _isAdd5Moves = false;
	public static bool _isAddSocial3MoveItem = false;
	public static int TEST_GAME_FAIL = 0;

	/// <summary>
	/// Match scores rise by 50 for each extra block in the match: 50 for three, 100 for four and
	/// 150 for five.
	/// </summary>
	public static int SCORE_MATCHING_3 = 50;
	public static int SCORE_MATCHING_4 = 100;
	public static int SCORE_MATCHING_5 = 150;
	public static int SCORE_FINALE_BLOCK = 3000;
	public static int SCORE_HORIZONTAL = 100;
	public static int SCORE_VERTICAL = 100;
	public static int SCORE_CROSS = 150;
	public static int SCORE_WILD = 200;
	public static int SCORE_CONCRETE = 1000;
	public static int SCORE_BRINGDOWN = 3000;
	
	/// <summary>
	/// INGAME_STATE starts at 0, which equals none of the play, popup and finale values 1 to 3.
	/// </summary>
	public static int INGAME_STATE = 0;
	public static int INGAME_PLAY = 1;
	public static int INGAME_POPUP = 2;
	public static int INGMAE_FINALE = 3;
	
	public static int POPUP_INGAME_BUTTON = 0;
	public static int POPUP_CONTINUE_CLOSE = 1;
	public static int POPUP_CONTINUE_BUY_MOVE = 2;
}
