/*
 * Collects the string keys of sound clips and background music tracks as static readonly fields,
 * split into an in-game group and an out-of-game group. Each value is a clip name made of a
 * number, an underscore and a label, and callers pass the field instead of the literal. The
 * numeric prefixes are not unique across the file, so code matching a clip must compare the whole
 * string, not just the number. Nothing here plays sound; the class only supplies names, and
 * because they are static they need no component instance.
 */
using UnityEngine;

public class SoundCommon : MonoBehaviour
{

	//------------------InGame-------------------------
	public static readonly string ONCLICK = "1_onClick";
	/// <summary>
	/// In-game keys start at 1 and mostly climb in declaration order, though several later entries
	/// break that order.
	/// </summary>
	public static readonly string ONUNMATCHED = "2_onUnmatched";
	public static readonly string ONMOVE = "3_onMove";
	public static readonly string ONLAND = "4_onLand";
	public static readonly string ONMATCH = "5_onMatch";
	public static readonly string ONMATCH4 = "6_onMatch4";
	public static readonly string ONMATCH5_CROSS = "7_onMatch5_Cross";
	public static readonly string ONMATCH5_LINEAR = "8_onMatch5_linear";
	/// <summary>
	/// Unlike its neighbours this key carries no numeric prefix, so the clip name is the bare
	/// label.
	/// </summary>
	public static readonly string ONSPLASHBOMBACTIVATE = "onSplashBombActivate";
	
	public static readonly string CROSS_ONACTIVE = "12_Cross_onActive";
	public static readonly string WILD_ONACTIVE = "13_Wild_onActive";
	public static readonly string CROSSHV_ONACTIVE = "14_CrossHV_onActive";
	public static readonly string DOUBLECROSS_ONACTIVE = "15_DoubleCross_onActive";
	public static readonly string WILDHV_ONACTIVE = "16_WildHV_onActive";
	public static readonly string WILDCROSS_ONACTIVE = "17_WildCross_onActive";
	public static readonly string DOUBLEWILD_ONACTIVE = "18_DoubleWild_onActive";
	public static readonly string ONTILEDESTROY = "19_onTileDestroy";
	public static readonly string BRINGDOWN_ONLAND = "20_BringDown_onLand";
	public static readonly string BRINGDOWN_ONCOMPLETE = "21_BringDown_onComplete";

	public static readonly string ONGAMESTART = "22_onGameStart";
	public static readonly string ONSTARTSLIDE = "23_onStartSlide";
	/// <summary>
	/// Its prefix 11 sits between the 22 and 23 keys, so order in the file does not follow the
	/// numbers.
	/// </summary>
	public static readonly string DAILY_PRESENT = "11_DAILY_PRESENT";
	/// <summary>
	/// Shares the 23 prefix with ONSTARTSLIDE and differs only by the Off suffix.
	/// </summary>
	public static readonly string ONSTARTSLIDEOFF = "23_onStartSlideOff";

	public static readonly string ONLEVELFAILED = "28_onLevelFailed";
	public static readonly string ONFINALE = "29_onFinale";
	public static readonly string ONFINALEBONUSAPPLY = "30_onFinaleBonusApply";

	public static readonly string ONSPECIALAPEAR = "31_onSpecialApear";
	public static readonly string ONSPECIALROLL = "32_onSpecialRoll";
	public static readonly string ONSPECIALLAND = "33_onSpecialLand";

	public static readonly string BUYMOVE = "34_BuyMove";
	public static readonly string ONGAMESUCCESS = "35_onGameSuccess";

	public static readonly string SCORECOUNTER = "36_ScoreCounter";
	public static readonly string LEVELCOMPLETEGETSTAR1 = "37_GetStar1";
	public static readonly string LEVELCOMPLETEGETSTAR2 = "38_GetStar2";
	public static readonly string LEVELCOMPLETEGETSTAR3 = "39_GetStar3";

	/// <summary>
	/// The combo keys reuse the 5_onMatch prefix of ONMATCH, and the seven of them differ only in
	/// the trailing step digit from 1 to 7.
	/// </summary>
	public static readonly string COMBO1 = "5_onMatch_Combo1";
	public static readonly string COMBO2 = "5_onMatch_Combo2";
	public static readonly string COMBO3 = "5_onMatch_Combo3";
	public static readonly string COMBO4 = "5_onMatch_Combo4";
	public static readonly string COMBO5 = "5_onMatch_Combo5";
	public static readonly string COMBO6 = "5_onMatch_Combo6";
	public static readonly string COMBO7 = "5_onMatch_Combo7";

	public static readonly string DART_ONHIT = "40_DART_ONHIT";
	public static readonly string SHOVEL_ONPICK = "41_SHOVEL_ONPICK";
	public static readonly string SHOVEL_ONPUT = "42_SHOVEL_ONPUT";
	public static readonly string HAMMER_ONHIT = "43_HAMMER_ONHIT";

	public static readonly string INGAME_ITEM_BUY = "44_INGAME_ITEM_BUY";
	public static readonly string ADD_MOVE = "45_ADD_MOVE";

	public static readonly string STONE_DESTROY = "46_STONE_DESTROY";

	public static readonly string OBSTACLE_ROPE = "47_ROPE_DESTROY";
	public static readonly string OBSTACLE_BUBBLE = "48_BUBBLE_DESTROY";
	public static readonly string OBSTACLE_TIRE = "49_TIRE_DESTROY";
	public static readonly string OBSTACLE_LAVACONE_NEW = "50_LAVACONE_CREATE";
	public static readonly string OBSTACLE_LAVACONE = "51_LAVACONE_DESTROY";

	public static readonly string OBSTACLE_ROTATER = string.Empty;
	public static readonly string DUCKTUBE_HIT = "86_DUCKTUBE_HIT";
	public static readonly string DUCKTUBE_ACTIVATE = "87_DUCKTUBE_ACTIVATE";

	public static readonly string COMBO_SPLASH = "53_COMBO_SPLASH";
	public static readonly string COMBO_WATERFALL =  "54_COMBO_WATERFALL";
	public static readonly string COMBO_BIGWAVE = "55_COMBO_BIGWAVE";

	public static readonly string OBSTACLE_PROPELLER_SPIN = "56_PROPELLER_SPIN";
	public static readonly string OBSTACLE_PROPELLER_DESTROY = "57_PROPELLER_DESTROY";
	public static readonly string OBSTACLE_BOMB = "59_BOOM_EXPLODE";

	public static readonly string OBSTACLE_CAGE_ACTIVATE = "60_CAGE_ACTIVATE";
	/// <summary>
	/// Activate and destroy for the cage share the 60 prefix, and only the suffix tells them apart.
	/// </summary>
	public static readonly string OBSTACLE_CAGE_DETROY = "60_CAGE_DESTROY";

	public static readonly string OBSTACLE_ICE_DETROY = "61_ICE_DESTROY";
	/// <summary>
	/// The stored key ends in ACTIVATE although the field name says destroy, and callers get the
	/// string as written.
	/// </summary>
	public static readonly string OBSTACLE_BROKENTILE_DESTROY = "89_BROKENTILE_ACTIVATE";

	/// <summary>
	/// Both factory keys carry their own label text rather than the field name, so look up assets
	/// by the string value.
	/// </summary>
	public static readonly string OBSTACLE_TUBEFACTORY_ACTIVATE = "95_Dolohin";
	public static readonly string OBSTACLE_TUBEFACTORY_DESTROY = "96_Dolphin_remove";

	public static readonly string BOSS_HIT = "62_BOSS_HIT1";
	public static readonly string BOSS_HIT2 = "63_BOSS_HIT2";
	public static readonly string BOSS_DIE = "64_BOSS_DIE";

	public static readonly string BUBBLE_FISH_ACTIVATE = "65_BUBBLEFISH_ACTIVATE";
	public static readonly string BUBBLE_FISH_DESTROY = "66_BUBBLEFISH_DESTROY";

	public static readonly string ROPE_DESTROY2 = "67_ROPE_DESTROY2";
	public static readonly string ICE_CREATION = "68_ICE_CREATION";
	public static readonly string ICEGENERATOR_ACTIVATE = "69_ICEGENERATOR_ACTIVATE";
	public static readonly string ICEGENERATOR_DESTROY = "70_ICEGENERATOR_DESTROY";


	//--------------------OutGame----------------------
	public static readonly string ONBUTTONCLICK = "1_onButtonClick";
	/// <summary>
	/// Out-of-game numbering restarts at 1, so 1_onButtonClick and 1_onClick differ only after the
	/// prefix.
	/// </summary>
	public static readonly string ONLEVELBALLCLICK = "2_onLevelBallClick";
	public static readonly string ONLEVELBALLROLLOVER = "2-1_onLevelBallRollover";
	public static readonly string ONPOPUPFADEIN = "3_onPopupFadeIn";
	public static readonly string ONPOPUPFADEOUT = "4_onPopupFadeOut";

	/// <summary>
	/// Placed in the out-of-game group, yet its 58 falls in the in-game run between the propeller
	/// 57 and bomb 59 keys.
	/// </summary>
	public static readonly string OBSTACLE_RANDOMBLOCK = "58_RC_TRANSFORM";

	public static readonly string GET_HEART = "7_GET_HEART";
	public static readonly string GET_JEWEL = "8_GET_JEWEL";
	public static readonly string GET_COIN = "9_GET_COIN";

	public static readonly string COMMON_ROLLOVER = "10_COMMON_ROLLOVER";

	/// <summary>
	/// Music tracks are numbered on their own, from 1 to 8 with gaps.
	/// </summary>
	public static readonly string LOBBYBGM = "1_LobbyBGM";
	public static readonly string SCOREBGM = "2_ScoreBGM";
	public static readonly string BOSSBGM = "5_BossBGM";
	public static readonly string LEVELCOMPLETEBGM = "6_LevelCompleteBGM";
	public static readonly string LEVELFAILEDBGM = "7_LevelFailedBGM";
	public static readonly string INTRO = "8_IntroBGM";
	/// <summary>
	/// Shop purchase keys come in drop and finale pairs: coin 71-72, jewel 73-74, life 75-76,
	/// though they are declared in the order coin, life, jewel.
	/// </summary>
	public static readonly string COIN_DROP = "71_buy_shop_coin_drop";
	public static readonly string COIN_FINALE = "72_buy_shop_coin_finale";
	
	public static readonly string LIFE_DROP = "75_buy_shop_live_drop";
	public static readonly string LIFE_FINALE = "76_buy_shop_live_finale";
	
	public static readonly string JEWEL_DROP = "73_buy_shop_jewels_drop";
	public static readonly string JEWEL_FINALE = "74_buy_shop_jewels_finale";

	/// <summary>
	/// Slot keys run from 77 to 81 in the order appear, transform, reel, reel stop, get.
	/// </summary>
	public static readonly string CLEARSLOT_APPEAR = "77_CLEARSLOT_APPEAR"; //"간짜잔"  
	public static readonly string CLEARSLOT_TRANSFORM = "78_CLEARSLOT_TRANSFORM";   //"띠릭띠릭"  
	public static readonly string CLEARSLOT_REEL = "79_CLEARSLOT_REEL";     //"켱깅...(계속)"  
	public static readonly string CLEARSLOT_REELSTOP= "80_CLEARSLOT_REELSTOP"; // "끼익~"  
	public static readonly string CLEARSLOT_GET = "81_CLEARSLOT_GET";  // "쿵(잭팟!)" 

	public static readonly string CANDY_APPEAR = "82_CANDY_APPEAR"; // 캔디 미션달성알림      
	public static readonly string CANDY_GET = "83_CANDY_GET"; // 캔디 받기      
	public static readonly string CANDY_COLLECT = "84_CANDY_COLLECT"; // 캔디모으기      
	public static readonly string CANDY_REWARD = "85_CANDY_REWARD"; // 캔디 보상      

	/// <summary>
	/// Its 86 prefix is also used by DUCKTUBE_HIT in the in-game group.
	/// </summary>
	public static readonly string CANDY_CHECK = "86_CANDY_CHECK";

	public static readonly string HALLOWEEN_LEVELBALL_OVER = "13_HALLOWEEN_LEVELBALL_OVER";

	public static readonly string XMAS_BOX_OPEN = "90_XMAS_BOX_1_OPEN";
	public static readonly string XMAS_BOX_DOWN = "91_XMAS_BOX_2_DOWN";
	public static readonly string XMAS_BOX_GET = "92_XMAS_BOX_3_GET";
	/// <summary>
	/// Shares 92 with XMAS_BOX_GET, so the two differ only after the prefix.
	/// </summary>
	public static readonly string XMAS_MISSION_CHECK = "92_XMAS_CHECK";
	public static readonly string XMAS_POPUPOPEN = "94_XMAS_POPUPOPEN";

	/// <summary>
	/// Down and over share the 14 prefix.
	/// </summary>
	public static readonly string XMAS_LEVELBALL_DOWN = "14_CHRISTMAS_LEVELBALL_DOWN";
	public static readonly string XMAS_LEVELBALL_OVER = "14_CHRISTMAS_LEVELBALL_OVER";
	
	public static readonly string XMAS_LOBBY_BGM = "12_CHRISTMAS_LOBBY_BGM";
	/// <summary>
	/// The key must match the clip name exactly, including the spelling of its label.
	/// </summary>
	public static readonly string XMAS_INGAME_BGM = "11_CHIRSTMAS_INGAME_BGM";
}
