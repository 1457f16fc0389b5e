/*
 * Parses XML responses from the game server, and locally saved copies of them, into static
 * dictionaries and global model arrays, and keeps the local save of scores and user info up to
 * date. The login entry points loadMyInfo (Facebook) and loadMyInfo_nf (guest) parse one document
 * and fill userInfo first. They then run the private loadXML* helpers, each of which rebuilds one
 * static table from one tag, save the document locally and set bParsingEnd. loadXMLGameInfoList,
 * loadXMLFriendsList and loadXMLTBOXInfoList read userInfo, so loadXMLUserInfo must run before
 * them. Smaller handlers turn one response's WATERSPLASH attributes into int or string arrays for
 * the caller, and offline play rebuilds the same tables through loadLocalDataForNetOffline and
 * loadMapAll.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using DorteRia.Global;
using DorteRia.Data;
using DorteRia.Data.Model;
using DorteRia.Util;
using DorteRia.Encrypt;
using DorteRia.Define;

using DorteRia;

namespace DorteRia.Networks {
	public class c_xml {
		/// <summary>
		/// Key passed to c_Encrypted_3DES.DecryptString whenever a signed_key from the server is
		/// turned into NETWORK_KEY (loadXMLUserInfo, getClearXML, getGameStartXML).
		/// </summary>
		private const string USER_KEY = "YOUR_NETWORK_DECRYPT_KEY";
		
		/// <summary>
		/// Keyed by the child's position under FRIENDSINFO; each value maps attribute name to
		/// attribute text.
		/// </summary>
		public static  Dictionary<int, Dictionary<string,string>>	friendsInfo = null;	// xml 화일 중에 level, score 기록
		/// <summary>
		/// Flat copy of the WATERSPLASH attributes, replaced on every loadXMLUserInfo call; code in
		/// this class also adds tbox_&lt;level_zone&gt; flags to it and raises game_level.
		/// </summary>
		public static  Dictionary<string,string> 					userInfo = null;
		public static  Dictionary<int, Dictionary<string,string>>	inviteObj = null;
		public static  Dictionary<int, Dictionary<string,string>>	gameInfoObj = null;
		public static  Dictionary<string,string>					gameInfoObj_st = null;
		/// <summary>
		/// Stage index, then rank row index, then attribute map; filled from GAMEINFO, or built
		/// with one row per stage by loadMapAll when it is still null.
		/// </summary>
		public static  Dictionary<int,Dictionary<int,Dictionary<string,string>>>	rankInfoObj = null;
		public static  Dictionary<int,Dictionary<string,string>>	tBoxInfoObj = null;
		/// <summary>
		/// For each TBOXINFO child i, entry i holds the rows under that child's first node;
		/// keySenderInfoObj holds the rows under its second node.
		/// </summary>
		public static  Dictionary<int,Dictionary<int,Dictionary<string,string>>>	starKeyInfoObj = null;
		public static  Dictionary<int, Dictionary<string,string>>	ItemInfoObj = null;
		public static  Dictionary<int, Dictionary<string,string>>	CoinInfoObj = null;
		public static  Dictionary<int, Dictionary<string,string>>	JewelInfoObj = null;
		public static  Dictionary<int, Dictionary<string,string>>	SorryInfoObj = null;
		public static	Dictionary<int, Dictionary<string,string>>	CandyStageInfoObj = null;
		public static	Dictionary<int, Dictionary<string,string>>	CandyGoalInfoObj = null;
		
		public static	Dictionary<string, string>	userCandyInfo = null;
																			  	
		public static Dictionary<int,Dictionary<int,Dictionary<string,string>>>	keySenderInfoObj = null;
																			 	
		public static	Dictionary<string, string>	userCohortInfo = null;
		public static	Dictionary<string, string>	userCohortItemInfo = null;
		
		/// <summary>
		/// One attribute map per MESSAGEINFO child, in document order.
		/// </summary>
		public static List<Dictionary<string,string>>				MCObj = null;
		
		/// <summary>
		/// Shared local store: score list, saved user info, saved map and game XML, and the queued
		/// offline packet stream.
		/// </summary>
		public static  c_local LocalSaveObj = new c_local();
		
		/// <summary>
		/// Set by loadMapAll when the map document has no MAPINFO rows.
		/// </summary>
		public static bool		needNetowrk = false;
		
		/// <summary>
		/// Zero-based TBOXINFO index written by LocalSaveOpenGate and read by
		/// LocalSaveOpenGateComplete, so those two calls must come in that order.
		/// </summary>
		private static int		localTBoxInfoIndex = 0;
		
		/// <summary>
		/// level is 1-based and listScoreInfo is 0-based, so level 1 reads element 0; level 0 or a
		/// level above the list count throws.
		/// </summary>
		public static int getUserLevelScore(int level)
		{
			return LocalSaveObj.listScoreInfo[level-1].score;
		}
		public static int getUserLevelStarPoint(int level)
		{
			return LocalSaveObj.listScoreInfo[level-1].starPoint;
		}
		
		/// <summary>
		/// Keeps only improvements: with 1200 stored for level 3, a score of 1000 returns at once,
		/// while 1500 is written and saved. Levels past the end of the score list are ignored. When
		/// the level is at or above game_level, game_level becomes level+1, so clearing level 5
		/// while game_level is "5" sets it to "6".
		/// </summary>
		public static void updateUserLevelInfo(int level, int score, int starPoint)
		{
			if(level > LocalSaveObj.listScoreInfo.Count) {
				return;
			}
			
			if(score <= getUserLevelScore(level)) {
				return ;
			}
			
			LocalSaveObj.UpdateScoreInfo(level, score, starPoint);
			
			LocalSaveObj.SaveScoreInfo();
			
			// Needs userInfo loaded with a numeric game_level; otherwise the lookup or int.Parse
			// throws after the score has already been saved.
			if(level >= int.Parse(userInfo["game_level"]))
			{
				userInfo["game_level"] = (level+1).ToString();
				LocalSaveObj.SaveUserInfo();
			}
		}
		
		

		/// <summary>
		/// Uses collect_reward from the last WATERSPLASH element; with no such element the value
		/// stays null and int.Parse throws ArgumentNullException.
		/// </summary>
		public static int getCollectCoin(string strXMLData)
		{
			int collectCoin;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(strXMLData);
			XmlNodeList reward = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			string tmpCollectCoin = null;
						
			foreach (XmlNode nodeReward in reward)
			{
				tmpCollectCoin = nodeReward.Attributes["collect_reward"].Value;
			}
			collectCoin = int.Parse(tmpCollectCoin);
			
			return collectCoin;
		}


		/// <summary>
		/// Same parsing as getCollectCoin: collect_reward of the last WATERSPLASH element, as an
		/// int.
		/// </summary>
		public static int getCollectCoin2(string strXMLData)
		{
			int collectCoin;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(strXMLData);
			XmlNodeList reward = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			string tmpCollectCoin = null;
						
			foreach (XmlNode nodeReward in reward)
			{
				tmpCollectCoin = nodeReward.Attributes["collect_reward"].Value;
			}
			collectCoin = int.Parse(tmpCollectCoin);
			
			return collectCoin;
		}
		
		/// <summary>
		/// Flattens the WATERSPLASH attributes of a join response into a map, then copies selected
		/// fields into c_gv. Dictionary.Add throws when the same attribute name appears on more
		/// than one WATERSPLASH element.
		/// </summary>
		public static void loadJoin(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			// only one row.
			XmlNodeList isNewUser = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			Dictionary<string,string> tmpForJoinInfo	= new Dictionary<string,string>();
			
			// use attribute name.
			foreach (XmlNode nodeWATERSPLASH in isNewUser)
			{
				for(int i=0; i < nodeWATERSPLASH.Attributes.Count; i ++)
				{
					tmpForJoinInfo.Add(nodeWATERSPLASH.Attributes.Item(i).Name, nodeWATERSPLASH.Attributes.Item(i).InnerText);	
				}
			}
			
			// Absent keys reset the globals to null so that values from an earlier response do not
			// carry over.
			if(tmpForJoinInfo.ContainsKey("ccid")){
				GlobalVariable.c_gv.sCid = tmpForJoinInfo["ccid"];		
			}
			else{
				GlobalVariable.c_gv.sCid = null;		
			}
			
			if(tmpForJoinInfo.ContainsKey("state")){			
				// state "1" marks a first play and "3" marks a Facebook login whose uid becomes
				// sGuest_uid; a non-numeric state throws in int.Parse.
				GlobalVariable.c_gv.bFirst_play = (int.Parse(tmpForJoinInfo["state"]) == 1) ? true : false;
				
				if( tmpForJoinInfo["state"] == "3") {
					GlobalVariable.c_gv.isFBLogin = true;
					
					if( tmpForJoinInfo.ContainsKey("uid")) {
						GlobalVariable.c_gv.sGuest_uid = tmpForJoinInfo["uid"];						
					}					
				}								
			}
			
			if(tmpForJoinInfo.ContainsKey("version_check")){
				GlobalVariable.c_gv.version_check = tmpForJoinInfo["version_check"];		
			}else{
				GlobalVariable.c_gv.version_check = null;		
			}						
			
			if(tmpForJoinInfo.ContainsKey("force_update")){		
				GlobalVariable.c_gv.force_update = tmpForJoinInfo["force_update"];
			}else{
				GlobalVariable.c_gv.force_update = null;		
			}						
		}
		/// <summary>
		/// Rebuilds ItemInfoObj and itemModel from the ITEMINFO children, keyed by position. Unlike
		/// loadXMLItemInfoList there is no early return, so a response without ITEMINFO leaves
		/// itemModel an empty array. Every child must carry all six attributes read below, or a
		/// KeyNotFoundException is thrown partway through.
		/// </summary>
		public static void useItem(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList itemInfoList = xmlDoc.GetElementsByTagName("ITEMINFO");
			ItemInfoObj = null;
			ItemInfoObj = new Dictionary<int, Dictionary<string, string>>();		
			int itemInfoCount = 0;
			foreach (XmlNode itemInfo in itemInfoList)
			{
				itemInfoCount = itemInfo.ChildNodes.Count;
				for(int i=0; i < itemInfo.ChildNodes.Count; i ++)
				{
					ItemInfoObj[i] = new Dictionary<string,string>();
					for(int j=0; j < itemInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						ItemInfoObj[i].Add(itemInfo.ChildNodes[i].Attributes.Item(j).Name, itemInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			
			GlobalVariable.c_gv.itemModel = null;	
			GlobalVariable.c_gv.itemModel = new c_item[itemInfoCount];
			for(int i=0; i < itemInfoCount; i ++)
			{
				GlobalVariable.c_gv.itemModel[i] = new c_item(ItemInfoObj[i]["item_name"],
																ItemInfoObj[i]["price"],
																ItemInfoObj[i]["price_type"],
																ItemInfoObj[i]["unlock_level"],
																ItemInfoObj[i]["item_index"],
																ItemInfoObj[i]["leftCount"]); // item_max_count를 item_left_count로 수정
			}
		}
		/// <summary>
		/// Replaces userInfo on every call, so tbox_ flags added locally survive only if the
		/// document carries them. Decodes the network key and copies event and starter-pack fields
		/// into c_gv. starterPack is 0 unless the attribute is exactly "1". Unlike loadJoin, state
		/// and cid are only applied when present.
		/// </summary>
		private static void loadXMLUserInfo(XmlDocument xmlDoc)
		{
			// only one row.
			XmlNodeList userInfoList = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			userInfo = null;
			userInfo = new Dictionary<string,string>();
			// use attribute name.
			foreach (XmlNode userInfoNode in userInfoList)
			{
				for(int i=0; i < userInfoNode.Attributes.Count; i ++)
				{
					userInfo.Add(userInfoNode.Attributes.Item(i).Name, userInfoNode.Attributes.Item(i).InnerText);	
				}
			}

			if(userInfo.ContainsKey("signed_key"))
			{
				GlobalVariable.c_gv.NETWORK_KEY_OR = userInfo["signed_key"];
				// Keeps both the raw signed key and its decrypted form.
				GlobalVariable.c_gv.NETWORK_KEY = c_Encrypted_3DES.DecryptString(GlobalVariable.c_gv.NETWORK_KEY_OR, false, USER_KEY);			
			}
			
			if(userInfo.ContainsKey("valentine_event_left_time"))
			{
				GlobalVariable.c_gv.EventLeftTime = float.Parse(userInfo["valentine_event_left_time"]);
			}
			
			if(userInfo.ContainsKey("evt_sale_subject"))
			{
				GlobalVariable.c_gv.EventSubject = userInfo["evt_sale_subject"];
			}
			
			if(userInfo.ContainsKey("evt_sale_percentage"))
			{
				GlobalVariable.c_gv.EventPercent = userInfo["evt_sale_percentage"];
			}
			
			if(userInfo.ContainsKey("starterpack"))
			{
				if( userInfo["starterpack"] == "1" )
				{
					GlobalVariable.c_gv.starterPack = 1;
				}
				else
				{
					GlobalVariable.c_gv.starterPack = 0;
				}
			}
			else
			{
				GlobalVariable.c_gv.starterPack = 0;
			}
			
			if(userInfo.ContainsKey("state"))
			{
				GlobalVariable.c_gv.bFirst_play = (int.Parse(userInfo["state"]) == 1) ? true : false;								
			}
			
			if(userInfo.ContainsKey("cid"))
			{
				GlobalVariable.c_gv.sCid = userInfo["cid"];								
			}									
		}
		
		/// <summary>
		/// rankInfoObj is reset before the offline early return, so with no GAMEINFO it ends up
		/// empty rather than null. loadMapAll then skips building its own rank rows, because it
		/// only does so while rankInfoObj is null.
		/// </summary>
		private static void loadXMLGameInfoList(XmlDocument xmlDoc)
		{
			XmlNodeList gameInfoList = xmlDoc.GetElementsByTagName("GAMEINFO");
			rankInfoObj = null;
			rankInfoObj = new Dictionary<int, Dictionary<int, Dictionary<string,string>>>();
			
			int curMaxLevel;
			
			
			if(gameInfoList == null || gameInfoList.Count == 0) {
				// offline => no this xml
				return;
			}
			
			XmlNodeList dataList = gameInfoList[0].ChildNodes;

			// 1. user info
			if(userInfo.ContainsKey("MAX_LEVEL"))
			{
				curMaxLevel = int.Parse(userInfo["MAX_LEVEL"]);
			}
			else {
				curMaxLevel = GAME_DEFINE.MaxLevel;
			}

			
			// userInfo must already hold uid; it is used to find this player's row in each stage's
			// ranking.
			string currentUid = userInfo["uid"];
			
			LocalSaveObj.CreateScoreInfo(curMaxLevel);
			
			gameInfoObj = new Dictionary<int, Dictionary<string,string>>();
			for(int indexStage=0; indexStage < dataList.Count; indexStage ++)
			{
				// Each stage node's first child holds that stage's rank rows; the stage's own
				// attributes go to gameInfoObj.
				XmlNode rankInfoNode = dataList[indexStage].FirstChild;
				
				rankInfoObj[indexStage] = new Dictionary<int, Dictionary<string,string>>();
				gameInfoObj[indexStage] = new Dictionary<string,string>();
				for(int i=0; i < dataList[indexStage].Attributes.Count; i ++)
				{
					gameInfoObj[indexStage].Add(dataList[indexStage].Attributes.Item(i).Name, dataList[indexStage].Attributes.Item(i).InnerText);
				}
				
				if(rankInfoNode != null)
				{
					for(int indexRank=0; indexRank < rankInfoNode.ChildNodes.Count; indexRank ++)
					{
						rankInfoObj[indexStage][indexRank] = new Dictionary<string,string>();
						
						for(int j=0; j < rankInfoNode.ChildNodes[indexRank].Attributes.Count; j ++)
						{
							rankInfoObj[indexStage][indexRank].Add(rankInfoNode.ChildNodes[indexRank].Attributes.Item(j).Name, rankInfoNode.ChildNodes[indexRank].Attributes.Item(j).InnerText);
						}
						
						// A row for the current uid, or any row carrying ccid (the guest case), is
						// written into the local score list using its gid, best_score and
						// star_point strings.
						if(rankInfoObj[indexStage][indexRank].ContainsKey("uid") 
							&& string.Compare(currentUid, rankInfoObj[indexStage][indexRank]["uid"]) == 0)
						{
							LocalSaveObj.UpdateScoreInfo(rankInfoObj[indexStage][indexRank]["gid"],rankInfoObj[indexStage][indexRank]["best_score"], rankInfoObj[indexStage][indexRank]["star_point"]);
						}
						else if(rankInfoObj[indexStage][indexRank].ContainsKey("ccid"))
						{
							//캔디 로딩
							LocalSaveObj.UpdateScoreInfo(rankInfoObj[indexStage][indexRank]["gid"],rankInfoObj[indexStage][indexRank]["best_score"], rankInfoObj[indexStage][indexRank]["star_point"]);
						}
					}
				}
			}
			
			// Saves once after every stage has been applied.
			LocalSaveObj.SaveScoreInfo();
		}
		private static void loadXMLFriendsList(XmlDocument xmlDoc)
		{
			XmlNodeList rankInfoList = xmlDoc.GetElementsByTagName("FRIENDSINFO");
			friendsInfo = null;
			friendsInfo = new Dictionary<int, Dictionary<string,string>>();
			
			foreach (XmlNode rankInfo in rankInfoList)
			{
				// Set to the child count; with no FRIENDSINFO element it keeps whatever value it
				// had before.
				GlobalVariable.c_gv.iNumOfRankinList = rankInfo.ChildNodes.Count;

				
				for(int i=0; i < GlobalVariable.c_gv.iNumOfRankinList; i ++)
				{
					friendsInfo[i] = new Dictionary<string,string>();
					for(int j=0; j < rankInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						friendsInfo[i].Add(rankInfo.ChildNodes[i].Attributes.Item(j).Name, rankInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			
			// 나를 의 결과 Rank 가 주어 지므로
			if(GlobalVariable.c_gv.iNumOfRankinList > 0)
			{
				// The list includes the player, whose row the loop skips by uid, so 5 entries give
				// 4 friends stored at indices 0 to 3.
				GlobalVariable.c_gv.friendsModel = new c_user[GlobalVariable.c_gv.iNumOfRankinList - 1];	// rank 정보가 있으므로 하나값은 -1
				int curIndex = 0;
				
				for(int indexFriends=0; indexFriends < GlobalVariable.c_gv.iNumOfRankinList; indexFriends ++)
				{
					if(userInfo["uid"] != friendsInfo[indexFriends]["uid"])
					{
						// Builds each friend model from the row; the nine middle parameters are
						// passed as null.
						GlobalVariable.c_gv.friendsModel[curIndex] = new c_user(1,
								friendsInfo[indexFriends]["mid"],
								friendsInfo[indexFriends]["uid"],
								friendsInfo[indexFriends]["game_level"],
								friendsInfo[indexFriends]["experience"],
								friendsInfo[indexFriends]["star_point"],
								friendsInfo[indexFriends]["wdate"],
								friendsInfo[indexFriends]["coin"],
								friendsInfo[indexFriends]["jewel"],
								friendsInfo[indexFriends]["max_life"],
								friendsInfo[indexFriends]["fb_credit"],
								friendsInfo[indexFriends]["fb_fname"],
								friendsInfo[indexFriends]["fb_name"],
								friendsInfo[indexFriends]["fb_imgsrc"],
								friendsInfo[indexFriends]["total_spend"],
								friendsInfo[indexFriends]["neighbor_count"],
								friendsInfo[indexFriends]["life_reward_date"],
								friendsInfo[indexFriends]["start_unix_time"],
								friendsInfo[indexFriends]["level_zone"],
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								null,
								friendsInfo[indexFriends]["sendable"], 
								friendsInfo[indexFriends]["waiting"],
								friendsInfo[indexFriends]["life"]);
						
						++ curIndex;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns false and leaves ItemInfoObj and itemModel untouched when ITEMINFO is absent.
		/// When ITEMINFO is present but has no children, itemModel ends up null and the method
		/// still returns true.
		/// </summary>
		private static bool loadXMLItemInfoList(XmlDocument xmlDoc)
		{
			XmlNodeList itemInfoList = xmlDoc.GetElementsByTagName("ITEMINFO");
			
			if(itemInfoList == null || itemInfoList.Count == 0)
			{
				return false;
			}
			
			ItemInfoObj = new Dictionary<int, Dictionary<string, string>>();		
			int itemInfoCount = 0;
			foreach (XmlNode itemInfo in itemInfoList)
			{
				itemInfoCount = itemInfo.ChildNodes.Count;
				for(int i=0; i < itemInfo.ChildNodes.Count; i ++)
				{
					ItemInfoObj[i] = new Dictionary<string,string>();
					for(int j=0; j < itemInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						ItemInfoObj[i].Add(itemInfo.ChildNodes[i].Attributes.Item(j).Name, itemInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			
			GlobalVariable.c_gv.itemModel = null;	
			if(itemInfoCount > 0)
			{
				GlobalVariable.c_gv.itemModel = new c_item[itemInfoCount];
				for(int i=0; i < itemInfoCount; i ++)
				{
					GlobalVariable.c_gv.itemModel[i] = new c_item(ItemInfoObj[i]["item_name"],
																	ItemInfoObj[i]["price"],
																	ItemInfoObj[i]["price_type"],
																	ItemInfoObj[i]["unlock_level"],
																	ItemInfoObj[i]["item_index"],
																	ItemInfoObj[i]["leftCount"]); // item_max_count를 item_left_count로 수정
				}
			}
			return true;
		}
		/// <summary>
		/// Rebuilds MCObj from the MESSAGEINFO children; iNumOfMail ends up as the child count of
		/// the last MESSAGEINFO element.
		/// </summary>
		private static void loadXMLMessageList(XmlDocument xmlDoc)
		{
			XmlNodeList messageInfoList = xmlDoc.GetElementsByTagName("MESSAGEINFO");
			
			MCObj = new List<Dictionary<string, string>>();
			foreach (XmlNode messageInfoNode in messageInfoList)
			{
				GlobalVariable.c_gv.iNumOfMail = messageInfoNode.ChildNodes.Count;
				c_util.N_LOG("GLOBAL_SM.iNumOfMail=" + GlobalVariable.c_gv.iNumOfMail);
				
				for(int i=0; i < messageInfoNode.ChildNodes.Count; i ++)
				{
					MCObj.Add(new Dictionary<string,string>());
					
					for(int j=0; j < messageInfoNode.ChildNodes[i].Attributes.Count; j ++)
					{
						MCObj[i].Add(messageInfoNode.ChildNodes[i].Attributes.Item(j).Name, messageInfoNode.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds JewelInfoObj from the JEWELPRICEINFO children. Any row with sale_event "1" sets
		/// isSaleEvent, but nothing here sets it back to false, so it stays true from earlier
		/// calls. Every row must carry sale_event.
		/// </summary>
		private static void loadXMLJewelList(XmlDocument xmlDoc)
		{
			XmlNodeList jewelInfo = xmlDoc.GetElementsByTagName("JEWELPRICEINFO");

			JewelInfoObj = new Dictionary<int, Dictionary<string, string>>();		
			foreach (XmlNode priceInfo in jewelInfo)
			{
				for(int i=0; i < priceInfo.ChildNodes.Count; i ++)
				{
					JewelInfoObj[i] = new Dictionary<string,string>();
					for(int j=0; j < priceInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						JewelInfoObj[i].Add(priceInfo.ChildNodes[i].Attributes.Item(j).Name, priceInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			
			
			// Keys run from 0 without gaps, so indexing 0 to Count-1 reaches every row.
			for(int i=0; i < JewelInfoObj.Count; i ++)
			{
				if(JewelInfoObj[i]["sale_event"] == "1")
				{
					GlobalVariable.c_gv.isSaleEvent = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds inviteObj from the INVITEINFO children and sets iInviteFriends to their count.
		/// </summary>
		private static void loadXMLInviteList(XmlDocument xmlDoc)
		{
			XmlNodeList inviteInfoList = xmlDoc.GetElementsByTagName("INVITEINFO");
			
			inviteObj = new Dictionary<int, Dictionary<string, string>>();
			foreach (XmlNode inviteInfo in inviteInfoList)
			{
				GlobalVariable.c_gv.iInviteFriends = inviteInfo.ChildNodes.Count;
				c_util.N_LOG("c_gv.iInviteFriends=" + GlobalVariable.c_gv.iInviteFriends);
				
				for(int i=0; i < inviteInfo.ChildNodes.Count; i ++)
				{
					inviteObj[i] = new Dictionary<string,string>();
					
					for(int j=0; j < inviteInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						inviteObj[i].Add(inviteInfo.ChildNodes[i].Attributes.Item(j).Name, inviteInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
		}
		
		/// <summary>
		/// For each TBOXINFO child, its attributes go to tBoxInfoObj[i], its first node's rows to
		/// starKeyInfoObj[i] and its second node's rows to keySenderInfoObj[i]. The first node must
		/// exist. Returns false, keeping the old tables, when the tag is absent.
		/// </summary>
		private static bool loadXMLTBOXInfoList(XmlDocument xmlDoc)
		{
			XmlNodeList tboxInfoList = xmlDoc.GetElementsByTagName("TBOXINFO");
			
			if(tboxInfoList == null || tboxInfoList.Count == 0)
			{
				return false;
			}
			
			starKeyInfoObj	= new Dictionary<int,Dictionary<int,Dictionary<string,string>>>();
			keySenderInfoObj = new Dictionary<int,Dictionary<int,Dictionary<string,string>>>();
			tBoxInfoObj		= new Dictionary<int, Dictionary<string,string>>();
			foreach (XmlNode tboxInfo in tboxInfoList)
			{
				for(int i=0; i < tboxInfo.ChildNodes.Count; i ++)
				{
					starKeyInfoObj[i]	= new Dictionary<int, Dictionary<string,string>>();
					tBoxInfoObj[i]		= new Dictionary<string,string>();
					keySenderInfoObj[i]	= new Dictionary<int, Dictionary<string,string>>();
					
					XmlNode starKeyNode = tboxInfo.ChildNodes[i].FirstChild;
					for(int j=0; j < tboxInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						tBoxInfoObj[i].Add(tboxInfo.ChildNodes[i].Attributes.Item(j).Name, tboxInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
					
					// On offline login, reconciles the server's opened flag with the
					// tbox_<level_zone> flag in userInfo. For level_zone 2, with tbox_2 "1" and
					// opened "false", opened becomes "true". When the flag is missing it is
					// recorded as "0" or "1" from opened.
					if(GlobalVariable.c_gv.isOfflineLogin && 	// guest/facebook user의 경우는 서버로부터 이미 오픈된 tbox 정보를 가지고 있음
						tBoxInfoObj[i].ContainsKey("level_zone")) 
					{
						string tempKeyInfo = "tbox_" + tBoxInfoObj[i]["level_zone"];
						if(userInfo.ContainsKey(tempKeyInfo))
						{
							if(userInfo[tempKeyInfo] == "1" &&
								tBoxInfoObj[i]["opened"] == "false")
							{
								tBoxInfoObj[i]["opened"] = "true";
							}
						}
						else {
							userInfo.Add(tempKeyInfo, tBoxInfoObj[i]["opened"] == "false" ? "0" : "1");	
						}
					}
					
					for(int k=0; k < starKeyNode.ChildNodes.Count; k ++)
					{
						starKeyInfoObj[i][k] = new Dictionary<string,string>();
						for(int p=0; p < starKeyNode.ChildNodes[k].Attributes.Count; p ++)
						{
							starKeyInfoObj[i][k].Add(starKeyNode.ChildNodes[k].Attributes.Item(p).Name, starKeyNode.ChildNodes[k].Attributes.Item(p).InnerText);
						}
					}
					
					// XmlNodeList's indexer returns null past the end, so a tbox with a single
					// child node gets no key-sender rows.
					if(tboxInfo.ChildNodes[i].ChildNodes[1] != null)
					{
						for(int k=0; k < tboxInfo.ChildNodes[i].ChildNodes[1].ChildNodes.Count; k ++)
						{
							keySenderInfoObj[i][k] = new Dictionary<string,string>();
							for(int p=0; p < tboxInfo.ChildNodes[i].ChildNodes[1].ChildNodes[k].Attributes.Count; p ++)
							{
								keySenderInfoObj[i][k].Add(tboxInfo.ChildNodes[i].ChildNodes[1].ChildNodes[k].Attributes.Item(p).Name, tboxInfo.ChildNodes[i].ChildNodes[1].ChildNodes[k].Attributes.Item(p).InnerText);
							}
						}
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Rebuilds CoinInfoObj from the COINPRICEINFO children; returns false, keeping the old
		/// table, when the tag is absent.
		/// </summary>
		private static bool loadXMLCoinInfoList(XmlDocument xmlDoc)
		{
			
			XmlNodeList coinInfoList = xmlDoc.GetElementsByTagName("COINPRICEINFO");
			
			if(coinInfoList == null || coinInfoList.Count == 0)
			{
				return false;
			}
			
			CoinInfoObj = new Dictionary<int, Dictionary<string, string>>();		
			foreach (XmlNode coinInfo in coinInfoList)
			{
				for(int i=0; i < coinInfo.ChildNodes.Count; i ++)
				{
					CoinInfoObj[i] = new Dictionary<string,string>();
					for(int j=0; j < coinInfo.ChildNodes[i].Attributes.Count; j ++)
					{
						CoinInfoObj[i].Add(coinInfo.ChildNodes[i].Attributes.Item(j).Name, coinInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Rebuilds SorryInfoObj from the SORRY_POPUP children; returns false, keeping the old
		/// table, when the tag is absent.
		/// </summary>
		private static bool loadXMLSorryInfo(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.GetElementsByTagName("SORRY_POPUP");
			if(nodeList == null || nodeList.Count == 0)
			{
				return false;
			}
			
			SorryInfoObj = new Dictionary<int, Dictionary<string,string>>();
			foreach (XmlNode node in nodeList)
			{
				for(int i = 0; i < node.ChildNodes.Count; i ++)
				{
					SorryInfoObj[i] = new Dictionary<string,string>();
					for(int j = 0; j < node.ChildNodes[i].Attributes.Count; j ++)
					{
						SorryInfoObj[i].Add(node.ChildNodes[i].Attributes.Item(j).Name, node.ChildNodes[i].Attributes.Item(j).InnerText);
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Copies the SPOJEWELPRICEINFO attributes into a fresh userCohortInfo, which must contain
		/// left_time or a KeyNotFoundException is thrown. left_time "3600" sets isCohort true, sets
		/// cohortLeftTime to 3600 and reloads userCohortItemInfo from SPOJEWELPRICE. left_time "0"
		/// sets isCohort false and leaves userCohortItemInfo as it was.
		/// </summary>
		private static void loadXMLCohortInfo(XmlDocument xmlDoc)
		{
			XmlNodeList cohortInfoList = xmlDoc.GetElementsByTagName("SPOJEWELPRICEINFO");	// cohort info
			XmlNodeList cohortItemInfoList = xmlDoc.GetElementsByTagName("SPOJEWELPRICE");	// cohort item info
			
			if(userCohortInfo != null) {
				userCohortInfo.Clear();
				userCohortInfo = null;
			}
			userCohortInfo = new Dictionary<string, string>();
			
			foreach (XmlNode cohortInfo in cohortInfoList)
			{
				for(int j=0; j < cohortInfo.Attributes.Count; j ++)
				{
					userCohortInfo.Add(cohortInfo.Attributes.Item(j).Name, cohortInfo.Attributes.Item(j).InnerText);
				}
			}
				
			// left_time goes through int.Parse first, so a fractional value such as "12.5" throws
			// even though it is later stored as a float.
			if(int.Parse(userCohortInfo["left_time"]) > 0) {
				GlobalVariable.c_gv.isCohort = true;
				GlobalVariable.c_gv.cohortLeftTime = float.Parse(userCohortInfo["left_time"]);
				
				if(userCohortItemInfo != null) {
					userCohortItemInfo.Clear();
					userCohortItemInfo = null;
				}
				userCohortItemInfo = new Dictionary<string, string>();
				
				foreach (XmlNode cohortInfo in cohortItemInfoList)
				{
					for(int j=0; j < cohortInfo.Attributes.Count; j ++)
					{
						userCohortItemInfo.Add(cohortInfo.Attributes.Item(j).Name, cohortInfo.Attributes.Item(j).InnerText);
					}
				}
			}
			else {
				// no display cohort popup
				GlobalVariable.c_gv.isCohort = false;
				GlobalVariable.c_gv.cohortLeftTime = float.Parse(userCohortInfo["left_time"]);
			}
		}
		
		
		/// <summary>
		/// Requires CANDYINFO; otherwise it returns false and keeps the previous candy tables.
		/// Rebuilds the user candy info, stage rows and goal rows, then derives CandyLevels,
		/// PlayedCandyLevels and myCandyCount from them.
		/// </summary>
		private static bool loadXMLCandyInfo(XmlDocument xmlDoc) {
			XmlNodeList cohortInfoList = xmlDoc.GetElementsByTagName("CANDYINFO");	
			XmlNodeList nodeList_candy_event_stage = xmlDoc.GetElementsByTagName("EVT_STAGE");	
			XmlNodeList nodeList_candy_event_goal = xmlDoc.GetElementsByTagName("EVT_GOAL");	
			
			if(cohortInfoList == null || cohortInfoList.Count == 0) {
				return false;
			}
			
			if(CandyStageInfoObj != null) {
				CandyStageInfoObj.Clear();
				CandyStageInfoObj = null;
			}
			
			if(CandyGoalInfoObj != null) {
				CandyGoalInfoObj.Clear();
				CandyGoalInfoObj = null;
			}
			
			if(userCandyInfo != null) {
				userCandyInfo.Clear();
				userCandyInfo = null;
			}
			
			
			userCandyInfo = new Dictionary<string, string>();
			CandyStageInfoObj = new Dictionary<int, Dictionary<string, string>>();	
			CandyGoalInfoObj = new Dictionary<int, Dictionary<string, string>>();	
			
			foreach (XmlNode cohortInfo in cohortInfoList)
			{
				for(int j=0; j < cohortInfo.Attributes.Count; j ++)
				{
					userCandyInfo.Add(cohortInfo.Attributes.Item(j).Name, cohortInfo.Attributes.Item(j).InnerText);
				}
			}
			
			foreach (XmlNode cohortInfo in nodeList_candy_event_stage)
			{
				for(int i = 0 ; i < cohortInfo.ChildNodes.Count; i++){
					CandyStageInfoObj[i] = new Dictionary<string, string>();
					
					for(int j = 0; j < cohortInfo.ChildNodes[i].Attributes.Count; j++){
						CandyStageInfoObj[i].Add(cohortInfo.ChildNodes[i].Attributes.Item(j).Name, cohortInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
					
				}
			}
			
			foreach (XmlNode cohortInfo in nodeList_candy_event_goal)
			{
				for(int i = 0 ; i < cohortInfo.ChildNodes.Count; i++){
					CandyGoalInfoObj[i] = new Dictionary<string, string>();
					
					for(int j = 0; j < cohortInfo.ChildNodes[i].Attributes.Count; j++){
						CandyGoalInfoObj[i].Add(cohortInfo.ChildNodes[i].Attributes.Item(j).Name, cohortInfo.ChildNodes[i].Attributes.Item(j).InnerText);
					}
					
				}
			}
			
			// Three level numbers per stage: stages "5,6,7" and "12,13,14" give [5,6,7,12,13,14],
			// and stage i, slot j lands at 3*i+j. Each evt_level must hold at least three numbers;
			// any extras are ignored.
			GlobalVariable.c_gv.CandyLevels = new int[CandyStageInfoObj.Count * 3];
		
			for(int i = 0; i < CandyStageInfoObj.Count; i++)
			{
				
				string[] tempArray = CandyStageInfoObj[i]["evt_level"].Split(',');
				for(int j = 0; j < 3 ; j++){
					GlobalVariable.c_gv.CandyLevels[3*i+j] = int.Parse(tempArray[j]);
				}
			}
			
			GlobalVariable.c_gv.PlayedCandyLevels = new List<int>();
			
			// Empty pieces are skipped, so "" gives an empty list and "3,,4," gives [3,4].
			string[]	playedArray = userCandyInfo["evt_played_level"].Split(',');
			
			foreach(string item in playedArray)
			{
				if(item.Length > 0)
				{			
					GlobalVariable.c_gv.PlayedCandyLevels.Add(int.Parse(item));
				}
			}
			
			GlobalVariable.c_gv.myCandyCount = int.Parse(userCandyInfo["candy_count"]);
			return true;
		}
		
		
		
		/// <summary>
		/// Rebuilds the session from the local store without the network. User info is loaded
		/// first, then items, coins and tboxes from the saved game XML. &amp;= evaluates every
		/// loader even after one fails, and any failure returns false before scores are loaded and
		/// before bParsingEnd is set.
		/// </summary>
		public static bool loadLocalDataForNetOffline()
		{
			LocalSaveObj.InitLocalPacketStream();
			
			XmlDocument localUserInfoXMLDoc = LocalSaveObj.GetUserInfoXML();
			if(localUserInfoXMLDoc == null)
			{
				return false;
			}
			
			loadXMLUserInfo(localUserInfoXMLDoc);
			
			XmlDocument localGameInfoXMLDoc = LocalSaveObj.GetGameInfoXML();
			if(localGameInfoXMLDoc == null)
			{
				return false;
			}
			bool result = loadXMLItemInfoList(localGameInfoXMLDoc);
			result &= loadXMLCoinInfoList(localGameInfoXMLDoc);
			result &= loadXMLTBOXInfoList(localGameInfoXMLDoc);
			
			if(!result)
			{
				return result;
			}
			
			LocalSaveObj.LoadScoreInfo();
			GlobalVariable.c_gv.bParsingEnd = true;

			return true;
		}
		
		
		public static void UpdateLocalUserInfo()
		{
			if(userInfo == null) {
				Debug.LogWarning("UpdateLocalUserInfo : userInfo is null");
				return ;
			}
		}
		
		/// <summary>
		/// Posts the queued offline packet stream only when the local packet file exists. A guest
		/// sends ccid and unique_id and a Facebook user sends uid and access token; both also send
		/// version, device and game_data, to separate URLs with separate commands. Any other user
		/// type sends nothing.
		/// </summary>
		public static void SyncLocalPacket()
		{
			if(LocalSaveObj.IsExistLocalPacketFile())
			{
				LocalUserType userType = c_data.getLocalUserType();
				string userMapKey = c_data.getLocaluserID();
				
				Dictionary<string, string>	sendParameter = new Dictionary<string, string> ();
				
				if(userType == LocalUserType.GUser)
				{
					sendParameter.Add("ccid", userMapKey);
					sendParameter.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
					
					sendParameter.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
					sendParameter.Add("device", "android");
					
					sendParameter.Add("game_data", LocalSaveObj.GetLocalPacketJsonString());
					
					c_network.setPost(c_url.LOCAL_GUEST_SYNC, sendParameter, NETWORK_COMMAND.LOCAL_SYNC_DATA_GUEST, false);
				}
				else if(userType == LocalUserType.FBUser)
				{
					sendParameter.Add("uid", userMapKey);
					sendParameter.Add("access_toke", c_facebook.s_userAccessToken);
					
					sendParameter.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
					sendParameter.Add("device", "android");
					
					sendParameter.Add("game_data", LocalSaveObj.GetLocalPacketJsonString());
					
					c_network.setPost(c_url.LOCAL_FB_SYNC, sendParameter, NETWORK_COMMAND.LOCAL_SYNC_DATA_FB, false);	
				}
			}
		}
		
		/// <summary>
		/// tid is 1-based; tid-1 is kept for LocalSaveOpenGateComplete, and the open-gate packet is
		/// queued in the local store.
		/// </summary>
		public static void LocalSaveOpenGate(int tid) {
			
			localPacketOpenGate openGate = new localPacketOpenGate();
			openGate.ver = 133;
			openGate.tid = (ushort)tid;
			localTBoxInfoIndex = tid - 1;
			
			LocalSaveObj.ReservationLocalPacketData(openGate);
		}
		/// <summary>
		/// Marks the tbox opened in userInfo and in the loaded tBoxInfoObj, then saves user info.
		/// When the tbox_ key is missing it is only added as "1", and the opened flag in
		/// tBoxInfoObj is left unchanged.
		/// </summary>
		public static void LocalSaveOpenGateComplete() {
			string tempKeyInfo = "tbox_" + tBoxInfoObj[localTBoxInfoIndex]["level_zone"];
			
			if(userInfo.ContainsKey(tempKeyInfo))
			{
				userInfo[tempKeyInfo] = "1";	// 1회만 열림
				
				
				if(tBoxInfoObj[localTBoxInfoIndex]["opened"] == "false") {
					tBoxInfoObj[localTBoxInfoIndex]["opened"] = "true";	// 매번 개방 체크하는게 부담> 현재는 로딩되어 있는 데이터를 변겅하는 식으로
				}
			}
			else {
				userInfo.Add(tempKeyInfo, "1");	// 로컬 저장
			}
			
			LocalSaveObj.SaveUserInfo();
		}
		
		/// <summary>
		/// Guest login: the local user key is built from ccid, which must be present. It loads game
		/// info, items, coins, tboxes, jewels and cohort, but not friends, invites, messages, the
		/// sorry popup or candy data.
		/// </summary>
		public static  void loadMyInfo_nf(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			
			c_util.N_LOG("loadMyInfo_nf");
			
			
			loadXMLUserInfo(xmlDoc);
			
			c_local.LocalUserKey = c_data.setLocalUserKey(LocalUserType.GUser, userInfo["ccid"]);
			
			loadXMLGameInfoList(xmlDoc);
			loadXMLItemInfoList(xmlDoc);
			loadXMLCoinInfoList(xmlDoc);
			loadXMLTBOXInfoList(xmlDoc);
			loadXMLJewelList(xmlDoc);
			
			loadXMLCohortInfo(xmlDoc);
			
			LocalSaveObj.SaveLocalGameInfo(xmlDoc);
			LocalSaveObj.SaveUserInfo();
			
			GlobalVariable.c_gv.bParsingEnd = true;
		}
		/// <summary>
		/// Facebook login: marks the Facebook login and keys local storage by uid. The loaders must
		/// run after loadXMLUserInfo because several of them read userInfo. The document is then
		/// saved for offline use before bParsingEnd is set.
		/// </summary>
		public static void loadMyInfo(string strXMLData) {
			c_util.N_LOG("loadMyInfo 1");
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			
			loadXMLUserInfo(xmlDoc);

			GlobalVariable.c_gv.isFBLogin	= true;
			GlobalVariable.c_gv.sGuest_uid	= userInfo["uid"];
			
			c_local.LocalUserKey = c_data.setLocalUserKey(LocalUserType.FBUser, userInfo["uid"]);
			
			loadXMLFriendsList(xmlDoc);
			loadXMLInviteList(xmlDoc);
			
			loadXMLGameInfoList(xmlDoc);
			loadXMLMessageList(xmlDoc);
			loadXMLCoinInfoList(xmlDoc);
			loadXMLItemInfoList(xmlDoc);
			loadXMLTBOXInfoList(xmlDoc);
			loadXMLJewelList(xmlDoc);
			
			loadXMLCohortInfo(xmlDoc);
			
			loadXMLSorryInfo(xmlDoc);
			
			loadXMLCandyInfo(xmlDoc);
			
			LocalSaveObj.SaveLocalGameInfo(xmlDoc);
			LocalSaveObj.SaveUserInfo();
			
			GlobalVariable.c_gv.bParsingEnd = true;
		}
		
		/// <summary>
		/// Passes fromServer false, so the saved map is parsed without a result check and without
		/// being saved again.
		/// </summary>
		public static  void loadLocalMapAll() {
			loadMapAll(LocalSaveObj.GetMapXMLString(), false);
		}
		
		/// <summary>
		/// Builds per-stage map data and, on the first call, one rank row per stage taken from
		/// local scores. Server data is saved locally first unless its result attribute is "false",
		/// in which case the saved local map is used instead.
		/// </summary>
		public static  void loadMapAll(string strXMLData, bool fromServer) {
			
			XmlDocument xmlDoc = new XmlDocument();
			Debug.Log("strXMLData : " + strXMLData);
			xmlDoc.LoadXml( strXMLData );
			if(fromServer) {
				// 서버로부터 받은 경우
				XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
				if((nodeList_waterSplash != null)) {
					
					XmlAttribute att = nodeList_waterSplash.Item(0).Attributes["result"];
					
					if((att != null)) {
						if( att.Value == "false") {
							loadLocalMapAll();
							return;
						}			
						LocalSaveObj.SaveMapData(xmlDoc);
					}				
					else {
						LocalSaveObj.SaveMapData(xmlDoc);	
					}
				}
			}				
			
			XmlNodeList mapInfoList = xmlDoc.GetElementsByTagName("MAPINFO");

			
			// Once gameInfoObj exists, from GAMEINFO or an earlier call, map rows are not applied;
			// only bParsingEnd is set.
			if(gameInfoObj != null) {
				GlobalVariable.c_gv.bParsingEnd = true;
				return;	// start screen에서의 load map all 무시
			}
			
			gameInfoObj = new Dictionary<int, Dictionary<string, string>>();
			if(mapInfoList != null && mapInfoList.Count > 0)
			{
				XmlNodeList mapTempInfoList = mapInfoList[0].ChildNodes;
				bool isZeroIndex = false;
				
				//맨첨에만 rank 인덱스 만들기
				if(rankInfoObj == null)
				{
					isZeroIndex = true;
					rankInfoObj = new Dictionary<int, Dictionary<int, Dictionary<string,string>>>();
				}
				
				for(int i=0; i < mapTempInfoList.Count; i ++)
				{
					gameInfoObj[i] = new Dictionary<string,string>();
					for(int j=0; j < mapInfoList[0].ChildNodes[i].Attributes.Count; j ++)
					{
						gameInfoObj[i].Add(mapInfoList[0].ChildNodes[i].Attributes.Item(j).Name, mapInfoList[0].ChildNodes[i].Attributes.Item(j).InnerText);
					}
					
					// 맵에서 score, rank 한사람의 정보를 가져옴
					if(isZeroIndex) {
						// gid is 1-based. With 15 stored scores, gid 16 appends one (0,0) entry so
						// getUserLevelScore(16) can read index 15. Only one entry is added per
						// stage, so gids may run at most one past the list count.
						int gactScoreGid =  int.Parse(gameInfoObj[i]["gid"]);
						
						rankInfoObj[i] = new Dictionary<int, Dictionary<string,string>>();
						rankInfoObj[i][0] = new Dictionary<string,string>();
						rankInfoObj[i][0].Add("uid", userInfo["uid"]);
						rankInfoObj[i][0].Add("gid", gactScoreGid.ToString());
						rankInfoObj[i][0].Add("rank", "1");
						
						//map info gid is 1 base
						if(gactScoreGid > LocalSaveObj.listScoreInfo.Count)
						{
							//cohort 업데이트 되면 15 level부터 기록 0으로 초기화
							LocalSaveObj.listScoreInfo.Add(new localScoreInfo(0,0));	
						}
						// local은 0base이다.
						rankInfoObj[i][0].Add("best_score", getUserLevelScore(gactScoreGid).ToString());
						rankInfoObj[i][0].Add("star_point", getUserLevelStarPoint(gactScoreGid).ToString());
					}					

				}
				
				// init friend list by top firends every start.
				if(isZeroIndex && GlobalVariable.c_gv.friendsModel == null)
				{
					GlobalVariable.c_gv.friendsModel = new c_user[1];
					GlobalVariable.c_gv.friendsModel[0] = GlobalVariable.c_gv.myInfo;
				}
			}else {
				// No MAPINFO rows means nothing usable was loaded, and needNetowrk signals this.
				needNetowrk = true;
			}
			
			GlobalVariable.c_gv.bParsingEnd = true;
		}

		/// <summary>
		/// Returns [jewel, reward_coin (0 when absent), star_point, coin] from the stage-clear
		/// response, and replaces the network key with the new signed_key. Candy reward fields are
		/// read only when logged in on a candy level. A "success" candy_rewardable parses the
		/// reward type and count and reloads the item list.
		/// </summary>
		public static int[] getClearXML(string strXMLData) 
		{
			c_util.N_LOG("getClearXML");
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );

			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			int[] clearInfo = new int[4];
			
			string jewelCollectReward = null;
			string rewardCoin = null;
			string score = null;
			string coin= null;
			
			foreach (XmlNode node in nodeList_waterSplash)
			{
				jewelCollectReward = node.Attributes["jewel"].Value;
				if(node.Attributes["reward_coin"] != null)
				{
					rewardCoin = node.Attributes["reward_coin"].Value;
				}
				else
				{
					rewardCoin = "0";
				}	
				score = node.Attributes["star_point"].Value;
				coin = node.Attributes["coin"].Value;	
				
				GlobalVariable.c_gv.NETWORK_KEY_OR = node.Attributes["signed_key"].Value; // 스타 포인트에 대한 네트워크 키 변경
				
				if(GlobalVariable.c_gv.bLogin == true && GlobalVariable.c_gv.is_CandyLevle == "true")
				{
					if(node.Attributes["candy_rewardable"].Value == "success")
					{
						GlobalVariable.c_gv.CandyRewardAble = true;
					}
					else 
					{
						GlobalVariable.c_gv.CandyRewardAble = false;
					}
					
					if(GlobalVariable.c_gv.CandyRewardAble)
					{
						GlobalVariable.c_gv.CandyRewardType = int.Parse(node.Attributes["candy_reward_type"].Value);
						GlobalVariable.c_gv.CandyRewardCount = int.Parse(node.Attributes["candy_reward_count"].Value);
						
						loadXMLItemInfoList(xmlDoc);
						
					}
				}
			}
		
			// Decrypted after the loop, so the signed_key of the last WATERSPLASH element wins;
			// every element must carry signed_key, jewel, star_point and coin.
			GlobalVariable.c_gv.NETWORK_KEY = c_Encrypted_3DES.DecryptString(GlobalVariable.c_gv.NETWORK_KEY_OR, false, USER_KEY);
		
			clearInfo[0] = int.Parse(jewelCollectReward);
			clearInfo[1] = int.Parse(rewardCoin);
			clearInfo[2] = int.Parse(score);
			clearInfo[3] = int.Parse(coin);
			return clearInfo;
		}
		/// <summary>
		/// Reloads items and cohort data, and queues the cohort popup while cohortLeftTime is
		/// positive. It then stores the last WATERSPLASH jewel value in myInfo.jewel and returns
		/// it.
		/// </summary>
		public static int getExchangeJewelXML(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			
			loadXMLItemInfoList(xmlDoc);
			loadXMLCohortInfo(xmlDoc);
			
			if(GlobalVariable.c_gv.cohortLeftTime > 0) {
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COHORT);
				GlobalVariable.c_gv.isCohortPopup = true;
			}
			
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			int resultMyJewel = GlobalVariable.c_gv.myInfo.jewel;
			string tempJewel = null;
			
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				tempJewel = nodeExhange.Attributes["jewel"].Value;
			}
			resultMyJewel = int.Parse(tempJewel);
			GlobalVariable.c_gv.myInfo.jewel = int.Parse(tempJewel);
			return resultMyJewel;
		}
		/// <summary>
		/// Returns [jewel, coin] from the last WATERSPLASH element; the array's third slot stays 0.
		/// </summary>
		public static int[] getExchangeXML(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			int[] exchangeInfo = new int[3];
			string tempJewel = null;
			string tempCoin= null;
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				tempJewel = nodeExhange.Attributes["jewel"].Value;
				tempCoin = nodeExhange.Attributes["coin"].Value;
			}
			exchangeInfo[0] = int.Parse(tempJewel);
			exchangeInfo[1] = int.Parse(tempCoin);
			return exchangeInfo;
		}
		
		
		/// <summary>
		/// Reloads jewel prices and cohort data, then refreshes the sale-event fields from
		/// WATERSPLASH, which must carry all three attributes.
		/// </summary>
		public static void getRefreshJewel(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			
			loadXMLJewelList(xmlDoc);
			loadXMLCohortInfo(xmlDoc);
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			// Captured before EventLeftTime is overwritten, so the popup is queued only when an
			// event becomes active. With an old value of 0, a new value of 86400, game state
			// START, no queued sale popup and level 25, it is added.
			bool popupDisplayed = false;
			if(GlobalVariable.c_gv.EventLeftTime > 0)
			{
				popupDisplayed = true;
			}
			
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				GlobalVariable.c_gv.EventSubject = nodeExhange.Attributes["evt_sale_subject"].Value;
				GlobalVariable.c_gv.EventPercent = nodeExhange.Attributes["evt_sale_percentage"].Value;
				GlobalVariable.c_gv.EventLeftTime = float.Parse(nodeExhange.Attributes["valentine_event_left_time"].Value);
			}
			
			if(GlobalVariable.c_gv.EventLeftTime > 0 && !popupDisplayed && GlobalVariable.c_gv.iGameState == DorteRia.Global.GAME_STATE.START && POPUP_DEFINE.POPUP_MANAGER.IndexOf(POPUP_DEFINE.POPUP_SALEEVENT) ==-1 && GlobalVariable.c_gv.myInfo.game_level >= 20)
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_SALEEVENT);
			}
		}
		/// <summary>
		/// Returns only the jewel attribute of the last WATERSPLASH element.
		/// </summary>
		public static int getExchangeXML2(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			int resultMyJewel;
			string tempJewel = null;
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				tempJewel = nodeExhange.Attributes["jewel"].Value;
			}
			resultMyJewel = int.Parse(tempJewel);
			return resultMyJewel;
		}
		
		/// <summary>
		/// Returns [jewel, 1 when result is "success" otherwise 0].
		/// </summary>
		public static int[] getExchangeXMLSorry(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			int[] sorryInfo = new int[2];
			string jewel = null;
			string result = null;
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				jewel = nodeExhange.Attributes["jewel"].Value;
				result= nodeExhange.Attributes["result"].Value;
			}
			
			sorryInfo[0] = int.Parse(jewel);
			sorryInfo[1] = 0;
			if(result == "success")
			{
				sorryInfo[1] = 1;
			}
			return sorryInfo;
		}
		
		/// <summary>
		/// Stores the signed and session keys, copies the first GAMEINFO child's attributes into
		/// gameInfoObj_st, and re-derives NETWORK_KEY. Returns false when result is "success" and
		/// true otherwise, including when no WATERSPLASH leaves result empty. GAMEINFO must exist
		/// with at least one child.
		/// </summary>
		public static bool getGameStartXML(string strXMLData)
		{
			c_util.N_LOG("getGameStartXML");
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			XmlNodeList nodeList_gameInfo = xmlDoc.GetElementsByTagName("GAMEINFO");
			string result = string.Empty;
			
			// use attribute name.
			gameInfoObj_st = null;
			gameInfoObj_st = new Dictionary<string,string>();
			
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				result = nodeExhange.Attributes["result"].Value;
				GlobalVariable.c_gv.NETWORK_KEY_OR = nodeExhange.Attributes["signed_key"].Value;
				GlobalVariable.c_gv.session_key = nodeExhange.Attributes["session_key"].Value;
			}
			
			XmlNodeList dataList = nodeList_gameInfo[0].ChildNodes;
			
			// 1. user info
			XmlNode rankInfoNode = dataList[0].FirstChild;
			
			for(int j = 0; j < dataList[0].Attributes.Count; j ++)
			{
				gameInfoObj_st.Add(dataList[0].Attributes.Item(j).Name, dataList[0].Attributes.Item(j).InnerText);
			}
			
			GlobalVariable.c_gv.NETWORK_KEY = c_Encrypted_3DES.DecryptString(GlobalVariable.c_gv.NETWORK_KEY_OR, false, USER_KEY);
			
			if(result.Equals("success"))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Returns [jewel, coin, target_id, target_amount, target_name] as strings from the last
		/// WATERSPLASH element; a missing attribute throws a NullReferenceException on .Value.
		/// </summary>
		public static string[] getExchangeDailySpin(string strXMLData)
		{
			
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			string[] spinInfo = new string[5];
			
			string jewelReward = null;
			string coinReward = null;
			string itemReward = null; 
			string itemRewardCount = null;
			string itemRewardName = null;
			
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				jewelReward = nodeExhange.Attributes["jewel"].Value;
				coinReward = nodeExhange.Attributes["coin"].Value;
				itemReward = nodeExhange.Attributes["target_id"].Value;
				itemRewardCount = nodeExhange.Attributes["target_amount"].Value;
				itemRewardName = nodeExhange.Attributes["target_name"].Value;
			}
			spinInfo[0] = jewelReward;
			spinInfo[1] = coinReward;
			spinInfo[2] = itemReward;
			spinInfo[3] = itemRewardCount;
			spinInfo[4] = itemRewardName;
			
			return spinInfo;
		}		
		public static void SyncXML(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
		}
		
		/// <summary>
		/// Stores the coin attribute as iCoinCnt and returns true only when result is "hack";
		/// without a WATERSPLASH element, int.Parse(null) throws.
		/// </summary>
		public static bool openGateXML(string strXMLData) {
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			
			bool openGateHack = false;
			string result = null;
			string CoinInfo = null;
			
			foreach (XmlNode node in nodeList_waterSplash)
			{
				result = node.Attributes["result"].Value;
				CoinInfo = node.Attributes["coin"].Value;
			}
			
			GlobalVariable.c_gv.iCoinCnt = int.Parse(CoinInfo);
			
			if(result.Equals("hack"))
			{
				openGateHack = true;
			}
			
			return openGateHack;
		}
		
		/// <summary>
		/// Reloads the item list, then returns [jewel, coin, reward_type, reward_count]; the fifth
		/// slot stays null.
		/// </summary>
		public static string[] getEventRewardXML(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			loadXMLItemInfoList(xmlDoc);
			XmlNodeList nodeList_waterSplash = xmlDoc.GetElementsByTagName("WATERSPLASH");
			string[] dailyEventRewardInfo = new string[5];
			string jewelReward = null;
			string coinReward = null;
			string itemReward = null; 
			string itemRewardCount = null;
			string result = null;
						
			foreach (XmlNode nodeExhange in nodeList_waterSplash)
			{
				jewelReward = nodeExhange.Attributes["jewel"].Value;
				coinReward = nodeExhange.Attributes["coin"].Value;
				itemReward = nodeExhange.Attributes["reward_type"].Value;
				itemRewardCount = nodeExhange.Attributes["reward_count"].Value;
				result = nodeExhange.Attributes["result"].Value;
			}
			
			dailyEventRewardInfo[0] = jewelReward;
			dailyEventRewardInfo[1] = coinReward;
			dailyEventRewardInfo[2] = itemReward;
			dailyEventRewardInfo[3] = itemRewardCount;
			return dailyEventRewardInfo;
		}
		
		/// <summary>
		/// Reads leftCount from the fifth, sixth and seventh ITEMINFO children (indices 4 to 6),
		/// returned in that order; with fewer children the indexer yields null and reading
		/// Attributes throws.
		/// </summary>
		public static int[] getInGameItemXML(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			XmlNodeList nodeList_item = xmlDoc.GetElementsByTagName("ITEMINFO");
			
			int[] resultOfBuyShortCut = new int[3];
			string shortCut1stKindLeft = null;
			string shortCut2ndKindLeft = null;
			string shortCut3rdKindLeft = null;
			foreach (XmlNode nodeItem in  nodeList_item)
			{
				shortCut1stKindLeft = nodeItem.ChildNodes[4].Attributes["leftCount"].Value;
				shortCut2ndKindLeft = nodeItem.ChildNodes[5].Attributes["leftCount"].Value;
				shortCut3rdKindLeft = nodeItem.ChildNodes[6].Attributes["leftCount"].Value;
			}
				
			
			
			resultOfBuyShortCut[0] = int.Parse(shortCut1stKindLeft);
			resultOfBuyShortCut[1] = int.Parse(shortCut2ndKindLeft);
			resultOfBuyShortCut[2] = int.Parse(shortCut3rdKindLeft);
			
			return resultOfBuyShortCut;
		}
		
		/// <summary>
		/// Rebuilds the tbox tables; an absent TBOXINFO leaves them unchanged.
		/// </summary>
		public static void RefreshTbox(string strXMLData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( strXMLData );
			loadXMLTBOXInfoList(xmlDoc);
		}
		
		/// <summary>
		/// tid is a zero-based key into keySenderInfoObj, unlike the 1-based tid of
		/// LocalSaveOpenGate. Counts the sender rows that carry uid; an unknown tid throws
		/// KeyNotFoundException.
		/// </summary>
		public static int GetKeySenderCount(int tid)
		{
			int count = 0;
			
			for(int i = 0 ; i < keySenderInfoObj[tid].Count ; i++) {
				bool result = keySenderInfoObj[tid][i].ContainsKey("uid");
				if(result)
				{
					count++;
				}
			}
			
			return count;
		}
	}
}
