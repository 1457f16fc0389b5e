using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorteRia.Networks
{
	/// <summary>
	/// The game's Facebook calls: sign-in and permissions, app events, app requests to friends
	/// (their completion raises the c_network event the asking screen waits for), open graph
	/// stories and feed posts. The SDK is initialised on first use; isInit is set when it is ready.
	/// </summary>
	public static class c_facebook
	{
		public static string s_userAccessToken = string.Empty;
		public static bool isInit = false;
		public static bool isPermissionPublishAction = false;
		public static bool isPermissionUserFriends = false;

		static c_facebook()
		{
			FB.Init(OnInitComplete);
		}

		private static void OnInitComplete()
		{
			isInit = true;
		}

		public static bool checkFacebookLogin()
		{
			return FB.IsLoggedIn;
		}

		public static void loginToFacebook()
		{
			FB.Login("public_profile,user_friends", OnLogin);
		}

		public static void loginToPermission()
		{
			FB.Login("publish_actions,user_friends", OnLogin);
		}

		/// <summary>
		/// On the title a new sign-in sets c_gv.bLogin, and MainTitle then loads the player's data
		/// (GAME_INFO). Elsewhere the title is opened with bFacebookLogin set, so that it signs in
		/// again and loads them. A player already signed in only gains permissions.
		/// </summary>
		private static void OnLogin(FBResult result)
		{
			if (!FB.IsLoggedIn)
			{
				return;
			}
			s_userAccessToken = FB.AccessToken;
			isPermissionPublishAction = FB.HasPermission("publish_actions");
			isPermissionUserFriends = FB.HasPermission("user_friends");

			if (GlobalVariable.c_gv.bLogin)
			{
				return;
			}
			if (GlobalVariable.c_gv.iGameState == 1)
			{
				GlobalVariable.c_gv.bLogin = true;
			}
			else
			{
				GlobalVariable.c_gv.bFacebookLogin = true;
				GlobalVariable.c_gv.bMoveToMain = true;
				c_scenemanager.instance.MoveToScene("MainScene", 1);
			}
		}

		public static void Logout()
		{
			FB.Logout();
			s_userAccessToken = string.Empty;
			GlobalVariable.c_gv.bLogin = false;
			isPermissionPublishAction = false;
			isPermissionUserFriends = false;
		}

		public static void AppEvent_Launch(string eventName, int value)
		{
			FB.LogAppEvent(eventName, value, null);
		}

		public static void AppEvent_PurcahseJewel(int coin, int jewel, string contentId, string packName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("coin", coin);
			parameters.Add("content_id", contentId);
			parameters.Add("pack", packName);
			FB.LogAppEvent("Purchase Jewel", jewel, parameters);
		}

		// Requests from the friend list (WS_FriendScroll): to is the first chunk of
		// c_gv.requestString; the others follow. The list waits for onCompleteRequestPopupEvent.
		public static void InviteFriendsAppRequest(string to)
		{
			AppRequest("Come and play with me!", "invite", to, 1, c_network.TYPE_request_read);
		}

		public static void RequestKeyAppRequest(string to)
		{
			AppRequest("Please send me a key to open the next area.", "key_request", to, 1, c_network.TYPE_request_read);
		}

		public static void RequestLifeAppRequest(string to)
		{
			AppRequest("Please send me a life.", "request", to, 1, c_network.TYPE_request_read);
		}

		public static void RequestMovesAppRequest1(string to)
		{
			AppRequest("Please send me some extra moves.", "booster_request", to, 1, c_network.TYPE_request_read);
		}

		// Answers from the message centre (WS_MessageSlot), which waits for onCompleteMessageEvent.
		public static void SendLifeAppRequest(string to)
		{
			AppRequest("Here is a life for you.", "normal", to, 1, c_network.TYPE_send_message);
		}

		public static void SendLifeAppRequest1(string to)
		{
			AppRequest("Here is a life for you.", "normal", to, 0, c_network.TYPE_send_message);
		}

		public static void SendKeyAppRequest(string to)
		{
			AppRequest("Here is a key for you.", "key", to, 0, c_network.TYPE_send_message);
		}

		public static void SendMovesAppRequest(string to)
		{
			AppRequest("Here are some extra moves for you.", "booster_respond", to, 0, c_network.TYPE_send_message);
		}

		public static void RequestMovesAppRequest(string to)
		{
			AppRequest("Please send me some extra moves.", "booster_request", to, 0, c_network.TYPE_send_message);
		}

		/// <summary>
		/// Lives sent back to friends who sent lives; the slot goes at once, nothing waits.
		/// </summary>
		public static void SendLifeAppRequest_normal(string to)
		{
			FB.AppRequest("Here is a life for you.", Receivers(to), "response", delegate(FBResult result) { });
		}

		/// <summary>
		/// A life sent from a ranking row (WS_Friend_slot), which waits for onCompleteAppRequestEvent.
		/// </summary>
		public static void SendLifeAppRequest2(string to)
		{
			AppRequest("Here is a life for you.", "normal", to, 0, c_network.TYPE_request_appschedule);
		}

		/// <summary>
		/// Sends the request to the users in to; from nextChunk on (0: none) the remaining chunks
		/// of c_gv.requestString follow, one request each; then completes as completeType.
		/// </summary>
		private static void AppRequest(string message, string data, string to, int nextChunk, int completeType)
		{
			FB.AppRequest(message, Receivers(to), data, delegate(FBResult result)
			{
				string[] chunks = GlobalVariable.c_gv.requestString;
				if (nextChunk > 0 && GlobalVariable.c_gv.isRequset && nextChunk < chunks.Length)
				{
					AppRequest(message, data, chunks[nextChunk], nextChunk + 1, completeType);
				}
				else
				{
					c_network.CompleteAppRequest(completeType);
				}
			});
		}

		private static string[] Receivers(string to)
		{
			return (to ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public static void OpenGraphForClearLevel(int level, int score, int starPoint)
		{
			Story("clear", "level", level, "score", score, "star", starPoint);
		}

		public static void OpenGraphForSuccessBossLevel(int level, int starPoint)
		{
			Story("defeat", "boss_level", level, "star", starPoint);
		}

		public static void OpenGraphForFailBossLevel(int level)
		{
			Story("fail", "boss_level", level);
		}

		public static void OpenGraphForGetCandyBlock(int candy, int level)
		{
			Story("collect", "candy", candy, "level", level);
		}

		public static void OpenGraphForStageUnlock(int stage)
		{
			Story("unlock", "stage", stage);
		}

		public static void OpenGraphForSpecialBalloon(AchievementDefine.SpecialBalloonType type)
		{
			Story("make", "special_balloon", type);
		}

		public static void OpenGraphForItemUnlock(string itemName)
		{
			Story("unlock", "item", itemName);
		}

		public static void OpenGraphForDailyBonus(string targetName)
		{
			Story("get", "daily_bonus", targetName);
		}

		public static void postFirstSuccessGame(string starPoint, string level)
		{
			Feed("I cleared level " + level + " with " + starPoint + " stars!");
		}

		public static void postItemUnlock(string itemName)
		{
			Feed("I unlocked " + itemName + "!");
		}

		public static void postStageUnlock(string stage)
		{
			Feed("I opened area " + stage + "!");
		}

		/// <summary>
		/// An open graph action of the player: fields are name, value pairs, e.g. "level", 5.
		/// </summary>
		private static void Story(string action, params object[] fields)
		{
			if (!FB.IsLoggedIn)
			{
				return;
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			for (int i = 0; i < fields.Length; i += 2)
			{
				form.Add(fields[i].ToString(), fields[i + 1].ToString());
			}
			FB.API("me/game:" + action, form, delegate(FBResult result) { });
		}

		private static void Feed(string message)
		{
			if (!FB.IsLoggedIn)
			{
				return;
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			form.Add("message", message);
			FB.API("me/feed", form, delegate(FBResult result) { });
		}
	}
}
