/*
 * Holds the board's shared definitions as static members of one class: integer codes for
 * magic-block kinds, removal causes and freezer directions, grid and cell sizes, match lengths,
 * and string codes for tile and block kinds. The string codes fall into prefix families, and the
 * fields near the end name those prefixes, so a code's family can be read from its leading
 * characters. The int fields other than the match counts are neither const nor readonly, so any
 * code can reassign them and every reader then sees the new value.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockDefine
{
	/// <summary>
	/// Magic-block kinds run from 0 to 10 with no gaps, and NONE is 0, so an int left at its
	/// default reads as no magic block.
	/// </summary>
	public static int MAGICBLOCK_TYPE_NONE = 0;
	public static int MAGICBLOCK_TYPE_HORIZONTAL = 1;
	public static int MAGICBLOCK_TYPE_VERTICAL = 2;
	public static int MAGICBLOCK_TYPE_CROSS = 3;
	public static int MAGICBLOCK_TYPE_WILD = 4;
	public static int MAGICBLOCK_TYPE_CROSS_PLUS = 5;
	public static int MAGICBLOCK_TYPE_DOUBLE_CROSS = 6;
	public static int MAGICBLOCK_TYPE_WILD_HORIZONTAL = 7;
	public static int MAGICBLOCK_TYPE_WILD_VERTICAL = 8;
	public static int MAGICBLOCK_TYPE_WILD_CORSS = 9;
	public static int MAGICBLOCK_TYPE_DOUBLE_WILD = 10;

	/// <summary>
	/// While both gaps stay zero, eight columns of 65-unit cells add up to 520 units across and
	/// eight rows add up to 520 down.
	/// </summary>
	public static int BLOCK_START_POSX = 255;
	public static int BLOCK_START_POSY = 0;
	public static int BLOCK_ROW_TOTAL_COUNT = 8;										// 세로
	public static int BLOCK_COL_TOTAL_COUNT = 8;	// 가로
	public static int BLOCK_WIDTH = 65;
	public static int BLOCK_HEIGHT = 65;
	public static int BLOCK_WIDTH_GAP = 0;
	public static int BLOCK_HEIGHT_GAP = 0;
	/// <summary>
	/// These three are const, unlike the fields around them, so C# copies 3, 4 and 5 into each use
	/// at build time and they cannot be reassigned at run time.
	/// </summary>
	public const int BLOCK_MAT03_COUNT = 3;
	public const int BLOCK_MAT04_COUNT = 4;
	public const int BLOCK_MAT05_COUNT = 5;

	/// <summary>
	/// Removal causes run from 1 to 7 and NONE is 6, so 0 names no cause and an unset int matches
	/// none of them.
	/// </summary>
	public static int BLOCK_REMOVE_TYPE_MATCHING = 1;
	public static int BLOCK_REMOVE_TYPE_MAGICBLOCK = 2;
	public static int BLOCK_REMOVE_TYPE_ITEM = 3;
	public static int BLOCK_REMOVE_TYPE_NONE_NODROP = 4;
	public static int BLOCK_REMOVE_TYPE_COMBINE = 5;
	public static int BLOCK_REMOVE_TYPE_NONE = 6;
	public static int BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD = 7;
	
	/// <summary>
	/// Each tile code is F plus two characters, and each life level and each DROP form is its own
	/// string, so telling them apart needs an exact match.
	/// </summary>
	public readonly static string DB_TILE_TYPE_EMPTY					= "F0E";
	public readonly static string DB_TILE_TYPE_NORMAL					= "F00";
	public readonly static string DB_TILE_TYPE_CONCRETE					= "F01";
	public readonly static string DB_TILE_TYPE_CONCRETE_LIFE2			= "F02";
	public readonly static string DB_TILE_TYPE_CONCRETE_LIFE3			= "F03";
	public readonly static string DB_TILE_TYPE_DROPABLE					= "F04";
	public readonly static string DB_TILE_TYPE_EMPTY_BRINGDOWN_ABLE		= "F05";
	public readonly static string DB_TILE_TYPE_CONCRETE_LIFE4			= "F06";
	public readonly static string TILE_TYPE_SPLASH_TILE					= "F07";
	public readonly static string TILE_TYPE_SPLASH_AFTER_TILE			= "F08";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE1		= "F09";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE2		= "F10";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE3		= "F11";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE1_DROP	= "F12";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE2_DROP	= "F13";
	public readonly static string DB_TILE_TYPE_BROKEN_TILE_LIFE3_DROP	= "F14";
	
	/// <summary>
	/// A test for the letter B alone would also accept the BH, BV and BC codes below, so those
	/// families are told apart only by their longer prefixes.
	/// </summary>
	public readonly static string DB_BLOCK_COLOR_EMPTY			= "B0E";
	public readonly static string DB_BLOCK_COLOR_RANDOM			= "B00";
	public readonly static string DB_BLOCK_COLOR_1				= "B01";
	public readonly static string DB_BLOCK_COLOR_2				= "B02";
	public readonly static string DB_BLOCK_COLOR_3				= "B03";
	public readonly static string DB_BLOCK_COLOR_4				= "B04";
	public readonly static string DB_BLOCK_COLOR_5				= "B05";
	public readonly static string DB_BLOCK_COLOR_6				= "B06";
	public readonly static string DB_BLOCK_COLOR_7				= "B07";
	public readonly static string DB_BLOCK_BRINGDOWN			= "B08";
	public readonly static string DB_BLOCK_COLOR_WILD			= "B09";
	
	/// <summary>
	/// Candy codes reuse the color digits 1 to 7 after B1, so B11 lines up with B01 by its last
	/// digit.
	/// </summary>
	public readonly static string DB_BLOCK_CANDY_COLOR_1		= "B11";
	public readonly static string DB_BLOCK_CANDY_COLOR_2		= "B12";
	public readonly static string DB_BLOCK_CANDY_COLOR_3		= "B13";
	public readonly static string DB_BLOCK_CANDY_COLOR_4		= "B14";
	public readonly static string DB_BLOCK_CANDY_COLOR_5		= "B15";
	public readonly static string DB_BLOCK_CANDY_COLOR_6		= "B16";
	public readonly static string DB_BLOCK_CANDY_COLOR_7		= "B17";
	
	
	
	/// <summary>
	/// Line and cross block codes are the family prefix followed by 0 for random or by 1 to 7, the
	/// same digits as the plain colors.
	/// </summary>
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_RANDOM	=	"BH0";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_1		=	"BH1";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_2		=	"BH2";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_3		=	"BH3";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_4		=	"BH4";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_5		=	"BH5";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_6		=	"BH6";
	public readonly static string DB_BLOCK_HORIZONTAL_COLOR_7		=	"BH7";
	
	public readonly static string DB_BLOCK_VERTICAL_COLOR_RANDOM	=	"BV0";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_1			=	"BV1";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_2			=	"BV2";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_3			=	"BV3";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_4			=	"BV4";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_5			=	"BV5";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_6			=	"BV6";
	public readonly static string DB_BLOCK_VERTICAL_COLOR_7			=	"BV7";
	
	public readonly static string DB_BLOCK_CROSS_COLOR_RANDOM	=	"BC0";
	public readonly static string DB_BLOCK_CROSS_COLOR_1		=	"BC1";
	public readonly static string DB_BLOCK_CROSS_COLOR_2		=	"BC2";
	public readonly static string DB_BLOCK_CROSS_COLOR_3		=	"BC3";
	public readonly static string DB_BLOCK_CROSS_COLOR_4		=	"BC4";
	public readonly static string DB_BLOCK_CROSS_COLOR_5		=	"BC5";
	public readonly static string DB_BLOCK_CROSS_COLOR_6		=	"BC6";
	public readonly static string DB_BLOCK_CROSS_COLOR_7		=	"BC7";
	
	/// <summary>
	/// Obstacle codes are O plus one character, which can be a digit, a symbol or a letter.
	/// </summary>
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_NONE					= "OE";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_STONE					= "O1";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_STONE1					= "O2";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_STONE2					= "O3";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_SPONGE					= "O4";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE			= "O5";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_STONE3					= "O6";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE_FACTORY	= "O7";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_BLOCKER				= "O8";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_ROTATER				= "O9";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FREEZER_1				= "O!";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FREEZER_2				= "O@";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FREEZER_3				= "O#";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FREEZER_4				= "O$";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FLY_BLOCKER			= "O%";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY		= "Oq";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY2		= "Ow";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY3		= "Oe";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY4		= "Or";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FAUCET_BALLOON			= "Oy";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FAUCET_BLOCKER			= "Ou";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FAUCET_RANDOM			= "Oi";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FAUCET_BOMB			= "Oo";
	public readonly static string DB_BLOCK_OBSTACLE_DUCK						= "Op";
	/// <summary>
	/// The duck variants add -1, -2 or -3 to Op, so a StartsWith test on Op matches all four, but
	/// an equality test matches only the plain one.
	/// </summary>
	public readonly static string DB_BLOCK_OBSTACLE_DUCK_RIGHT					= "Op-1";
	public readonly static string DB_BLOCK_OBSTACLE_DUCK_DOWN					= "Op-2";
	public readonly static string DB_BLOCK_OBSTACLE_DUCK_DOWNRIGHT				= "Op-3";

	/// <summary>
	/// The C family is numbered C1 to C9, and FAUCET_NORMAL belongs to it, not to the O faucet
	/// codes.
	/// </summary>
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_ROPE					= "C1";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_BALLOON				= "C2";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_ROPE2				= "C3";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_RANDOM				= "C4";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_BOMB					= "C5";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_OBSTRUCT				= "C6";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_ICE					= "C7";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_FAUCET_NORMAL			= "C8";
	public readonly static string DB_BLOCK_OBSTACLE_TYPE_C_ROPE3				= "C9";

	
	public readonly static string DB_BLOCK_OBSTACLE_TUBE_FACTORY				= "Oa";
	public readonly static string DB_BLOCK_OBSTACLE_TUBE_FACTORY2				= "Os";
	public readonly static string DB_BLOCK_OBSTACLE_TUBE_FACTORY3				= "Od";
	public readonly static string DB_BLOCK_OBSTACLE_TUBE_FACTORY4				= "Of";

	public readonly static string CR_TILE_FAUCET	= "faucet_tile";
	
	/// <summary>
	/// Each obstacle code above starts with O or C, and each line or cross block code starts with
	/// BH, BV or BC.
	/// </summary>
	public readonly static string DB_OBSTACLE_FIRST_NAME			= "O";
	public readonly static string DB_OBSTACLE_C_FIRST_NAME			= "C";
	public readonly static string DB_BLOCK_HORIZONTAL_FIRST_NAME	= "BH";
	public readonly static string DB_BLOCK_VERTICAL_FIRST_NAME		= "BV";
	public readonly static string DB_BLOCK_CROSS_FIRST_NAME			= "BC";
	
	/// <summary>
	/// Freezer directions run from 1 to 4 and none is 0, so an unset int is not a direction.
	/// </summary>
	public static int FREEZER_TYPE_RIGHT = 1;
	public static int FREEZER_TYPE_LEFT = 2;
	public static int FREEZER_TYPE_DOWN = 3;
	public static int FREEZER_TYPE_UP = 4;
	
	/// <summary>
	/// This static field is shared by all readers and stays null until some code assigns it.
	/// </summary>
	public static List<List<BlockData>> m_blockList;
}
