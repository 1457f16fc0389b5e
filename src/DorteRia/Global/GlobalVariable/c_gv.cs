/*
 * Holds game-wide state as public static fields on one class, so any script can read or write
 * login status, currencies, popup flags, network timing, friend and item data, settings and event
 * values without passing references around. No logic runs here. Fields take their initializers
 * when the type is first touched, and fields without one start at 0, false, null or
 * DateTime.MinValue. c_chk_net.Awake writes tNettime and bNetConn.
 */
using UnityEngine;
using System.Collections.Generic;
using DorteRia.Data.Model;

namespace DorteRia.Global.GlobalVariable {
	/// <summary>
	/// Only static members are declared, so instances carry no state, and all readers share one
	/// copy of each field for the life of the app domain.
	/// </summary>
	public class c_gv {				
		/// <summary>
		/// With no initializer this reads 0 until assigned, and the same default applies to the
		/// other int, bool and float fields below that have no initializer.
		/// </summary>
		public static int iGameState;
		public static c_user myInfo;
		public static int iNumOfRankinList = 0;
		public static int iNumOfMail = 0;
		public static bool bLogin = false;
		public static int iJewelCnt = 0;
		public static int iLifeCnt = 0;
		public static int iCoinCnt = 0;
		public static int iSelect_levelzone = 0;
		public static bool bShowpopup = false;
		public static int iPopup_idx = 0;
		public static bool bConnectionload = false;
		public static int iPost_type = 0;
		/// <summary>
		/// Starts null, so a List must be assigned before calling Add or reading Count, or a
		/// NullReferenceException follows; the same holds for the other collections and arrays set
		/// to null here.
		/// </summary>
		public static List<int> lPopupSequence = null;
		public static int iShopType = 0;
		public static string sSession_key = string.Empty;
		public static bool bTouch;
		public static bool bLoading;
		public static int iRewardCnt;
		/// <summary>
		/// Differs from bShowpopup only in letter case; C# treats them as two separate fields, so
		/// setting one leaves the other unchanged.
		/// </summary>
		public static bool bShowPopup;
		public static bool bGuestShow = true;
		public static int iSlotNum;
		public static int levelZone = 0;
		public static bool isWaitKeyOpen = false;
		public static bool bFacebookLogin = false;
		public static bool isConnetLostPopup = false;
		public static bool bCollect = false;
		public static int _moveCount = 0;
		public static bool bParsingEnd = false;
		/// <summary>
		/// Unassigned DateTime fields hold DateTime.MinValue, so subtracting this from DateTime.Now
		/// before it is set yields a span of about two thousand years rather than zero.
		/// </summary>
		public static System.DateTime tCollecttime;
		public static bool bConnect = false;
		public static bool bConnectInit = false;
		public static bool bPurchaseInit = false;
		public static System.DateTime tStartRequesttime;
		public static System.TimeSpan tRemainRequesttime;
		/// <summary>
		/// Starts true, so code running before c_chk_net.Awake sees the network as up; Awake then
		/// replaces it with the reachability result.
		/// </summary>
		public static bool bNetConn = true;		
		public static string NETWORK_KEY_OR = null;
		public static string NETWORK_KEY = null;
		/// <summary>
		/// Separate from sSession_key: this one starts null while sSession_key starts as an empty
		/// string, so a null check and an IsNullOrEmpty check treat the two differently.
		/// </summary>
		public static string session_key;
		/// <summary>
		/// Set to DateTime.Now by c_chk_net.Awake, recording when reachability was sampled there.
		/// </summary>
		public static System.DateTime tNettime;
		/// <summary>
		/// Stored as text starting at "0", so numeric use needs parsing; int.Parse(remainMove)
		/// gives 0 at first.
		/// </summary>
		public static string remainMove = "0";
		public static string rewardStarPoint = null;
		public static string rewardCoin = null;
		public static List<bool> lMission_Result = null;
		public static bool isClear = false;
		public static Dictionary<int, Dictionary<string, int>> dicLocalGameInfo = null;
		public static List<int> lMcSequence = null;
		public static bool bmcSeq = false;
		
		public static string TempURL;
		public static Dictionary<string, string> Temppost;
		public static int TempType;
		public static bool TempbZip;
		
		public static string sMyUID = string.Empty;
		public static string sMyName = string.Empty;
		public static string sMyImg = string.Empty;

		public static bool bSendLifeFlag = false;
		public static bool bSendKeyFlag = false;
		public static bool bRequestLifeFlag = false;
		public static bool bRequestKeyFlag = false;
		public static bool bInviteFlag = false;
		public static bool bSendMovesFlag = false;
		public static bool bRequestFlag = false;

		public static bool bNetworkSendLifeFlag = false;
		public static bool bNetworkSendKeyFlag = false;
		public static bool bNetworkRequestLifeFlag = false;
		public static bool bNetworkRequestKeyFlag = false;
		public static bool bNetworkInviteFlag = false;

		public static string sFbRequestString = string.Empty;
		public static string sSendKeySerialString = string.Empty;
		public static string sMapData = null;
        public static List<int> lMstar = null;
		public static bool bShowIngamepopup = false;
		public static c_user[] friendsModel = null;
		public static float[] fArrFriendsTime = null;
		public static bool[] bArrFriendsSend = null;
		public static int iInviteFriends = 0;
		public static c_item[] itemModel = null;
		public static bool isRequset = false;
		public static string[] requestString = null;
		public static bool bFirst_play = true;
		public static string sCid = null;
		public static string sUnique_id = null;
		public static bool isFBLogin = false;
		public static string sGuest_uid = null;
		public static string version_check = string.Empty;
		public static string force_update = string.Empty;
		public static int PRESENT_VERSION = 133;
		public static bool firstAppLaunch = false;
		/// <summary>
		/// Fixed length of four with each slot starting false; indexes 0 to 3 are valid and index 4
		/// throws IndexOutOfRangeException.
		/// </summary>
		public static bool[] bArrStart_item = { false, false, false, false };
		public static bool bBg_on = true;
		public static bool bEff_on = true;
		public static bool bQuality_high = true;
		public static bool bNoti = true;
		public static bool bSnd_load = false;
		public static string syc_str = null;
		public static bool isFirstLobby = true;
		public static bool isOfflineLogin = false;
		public static bool isReviewPopup = true;
		public static bool isSelectedCrossItem = false;
		public static bool isSelectedWildItem = false;
		public static bool isSelected5MoveItem = false;
		public static bool isSelected3MoveItem = false;
		public static bool isMoreForLevelball = false;
		public static int GameRewardCoin = 0;
		public static bool isNetworking = false;

		public static float fMapLocalX = 0;
		public static float fMapLocalY = 0;
		public static bool bMoveToMain = false;
		public static bool bFirst1Level = false;

        public static string sendOneRequest = string.Empty;

        // key event
        public static bool isBuyKey = false;
        public static bool isMessageFirst = true;
		public static int add3MoveForApp = 0;
        public static int KeyCntForApp = 0;

		//global offer
		public static string Daily_Spin_TargetID = string.Empty;
		public static string Daily_Spin_Target_Amount = string.Empty;
		public static string Daily_Spin_Target_Name = string.Empty;

        // Unlimited heart
		public static bool ONEDAY_UNLIMITE_HEART = false;

		public static bool isLobbyDelay = false;

		public static string APP_COUNTY = "En";
		public static int GAME_MISSION = 0; // 0:normal, 1:3moves_bonus, 2:diff_bonus

		public static int isAccessReward = 0;
		public static bool isFirstGoogleLogin = false;

		public static bool CandyRewardAble = false;
		public static int CandyRewardType = 0; // 1: coin , 2: key, 3:move
		public static int CandyRewardCount = 0;

		// survey
		public static int starterPack = 0;

		public static bool isBuyStarterPack = false;

		public static int totalPlay = 0;
		public static int totalPlayClear = 0;
		public static int totalPlayFail = 0;


		/// <summary>
		/// This group holds distinct codes 0 through 8. They are mutable static ints rather than
		/// const, so an assignment changes the code every reader sees, and they cannot serve as
		/// switch case labels.
		/// </summary>
		public static int Jewel_path = 0;
		public static int Jewel_path_coin = 1;
		public static int Jewel_path_life = 2;
		public static int Jewel_path_key = 3;
		public static int Jewel_path_move = 4;
		public static int Jewel_path_dailyspin = 5;
		public static int Jewel_path_ingameitem = 6;
		public static int Jewel_path_candyrefresh = 7;
		public static int Jewel_path_ingamejewel = 8;



		public static string jewelID = string.Empty;
		public static string cohortBonusString = string.Empty;
        public static bool isCohortPopup = false;
		public static float cohortLeftTimeforAppEvent = 0;
		public static bool isEventPopup = false;

		// Combo 
		public static bool isCombo = false;

		// Heart rest time
		public static int heartRestOneTime = 0;
		public static int heartRestFullTime = 0;

		// Cohort
		public static float cohortLeftTime = 0;
		public static bool isCohort = false;

		// Event
		public static bool isSaleEvent = false;
		public static bool isShowSalePopUp = false;
		public static float EventLeftTime = 0;
		public static string EventSubject = string.Empty;
		public static string EventPercent = string.Empty;
		

		public static string x_id;
		public static string x_target;
		public static int myCandyCount = 0;
		public static string is_CandyLevle;
		/// <summary>
		/// CandyLevels and PlayedCandyLevels have no initializer and stay null until assigned.
		/// </summary>
		public static int[] CandyLevels;

		public static List<int> PlayedCandyLevels;

		public static System.DateTime time;


	}
}
