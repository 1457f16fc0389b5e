/*
 * Holds game-wide constants and shared static state: board size, balloon cell size and tile type
 * codes, a 640x960 reference layout with screen-derived scale factors and board origin, level
 * limits, a selected level and platform asset file names. Static initializers run in declaration
 * order, so each derived value is computed once, from the screen size read when the type is first
 * used.
 */
using UnityEngine;

public class GAME_DEFINE {

	public enum BALLON_COLOR
	{
		RANDOM = 0,
		RED,
		ORANGE,
		YELLOW,
		GREEN,
		BLUE,
		PURPLE,
	}

	public static int SELECT_LEVEL = 0;

	public static readonly int MAX_ROW = 8;
	public static readonly int MAX_COL = 8;
	public static readonly int BALOON_WIDTH = 80;
	public static readonly int BALOON_HEIGHT = 80;
	public static readonly string BALOON_TYPE = "0";
	public static readonly string BALOON_TYPE_EMPTY = "E";

	public static readonly string BALOON_TYPE_NORMAL = "N";
	public static readonly string BALOON_TYPE_OBASTACLE = "O";
	public static readonly string BALOON_TYPE_EMPTY2 = "X";

	public static readonly float DEFAULT_WIDTH = 640f;
	public static readonly float DEFAULT_HEIGHT = 960f;

	public static readonly float SCREEN_WIDTH = Screen.width;
	public static readonly float SCREEN_HEIGHT = Screen.height;

	public static float default_scale = DEFAULT_WIDTH/DEFAULT_HEIGHT;
	public static float screen_scale = SCREEN_WIDTH/SCREEN_HEIGHT;

	/// <summary>
	/// Fits the reference layout inside the screen: a screen narrower than 2:3 scales by width,
	/// otherwise by height; e.g. 1080x1920 gives 0.5625 &lt; 0.667, so 1080/640 = 1.6875.
	/// </summary>
	public static float SCALE_Y = screen_scale<default_scale?SCREEN_WIDTH/DEFAULT_WIDTH:SCREEN_HEIGHT/DEFAULT_HEIGHT;
	public static float SCALE_X = screen_scale<default_scale?SCREEN_WIDTH/DEFAULT_WIDTH:SCREEN_HEIGHT/DEFAULT_HEIGHT;
	public static float SCALE_X2 = SCREEN_WIDTH/DEFAULT_WIDTH;
	public static float SCALE_Y2 = SCREEN_HEIGHT/DEFAULT_HEIGHT;

	/// <summary>
	/// Puts four 80-unit rows above the vertical centre: 1920/2 - 80*1.6875*4 = 420.
	/// </summary>
	public static float START_Y = (SCREEN_HEIGHT/2) - (BALOON_WIDTH*SCALE_Y*4);
	public static float START_X = 40 * SCALE_Y;

	public static int BALOON_Y = (int)START_Y;
	public static int HOLD_ENGINE = 0;

	public static readonly int MaxLevel = 1180;
	public static readonly int MaxStage = 79;

	public static bool isNextLevel = false;

	public static string ANDPATH = "android";
	public static string ANDJSON = "ANDJson.txt";
	public static string IOSPATH = "ios";
	public static string IOSJSON = "IOSJson.txt";
	public static string CRE_PATH = "/Users/devuser/downloads/testAsset/";
}
