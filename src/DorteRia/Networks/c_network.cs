using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Global.GlobalVariable;
using DorteRia.Util;
using DorteRia.Data;
using System.Xml;
using System;

using System.IO;
using BestHTTP;
using Ionic.Zlib;

namespace DorteRia.Networks
{
	public partial class c_network : MonoBehaviour {
		public static event AppRequestOK onCompleteAppRequestEvent;
		public static event AppRequestOK onCompleteKeyEvent;
		public static event AppRequestOK onCompleteOpenGateEvent;
		public static event AppRequestOK onCompleteMessageEvent;
		public static event AppRequestOK onCompleteBuyItemEvent;
		public static event AppRequestOK onCompleteRequestPopupEvent;
		public static event AppRequestOK onCompleteGameEndEvent;
		public static event AppRequestOK onCompleteMoreLifeEvent;
		public static event AppRequestOK onComplete5MoveEvent;
		public static event AppRequestOK onCompleteDailySpin;
		public static event AppRequestOK onCompleteSorryReward;
		public static event AppRequestOK onCompleteCandyRefresh;
		
		private static WWW www = null;
		
		private static bool bNetwork = false;
		
		private static HTTPRequest request = null;

		private static int post_type;

		private static bool bZip;

		private static bool needDisconnectPopup;

		public static bool waitLocalPacketSending;

		public static bool willLocalPacketSync;

		public static bool isLocalPlayGameStart;

		private static GameObject effGetJewel;

		void Start()
		{
			c_util.N_LOG("c_network Start");
			bNetwork = false;
		}

		public delegate void AppRequestOK();

		void Update()
		{
			if(bNetwork)
			{
				if(!c_gv.bConnect)
				{
					c_gv.bConnect = true;
					bNetwork = false;
					request.Send();
				}
			}
		}

		public static void setPost(string url, Dictionary<string, string> post, int type, bool _bZip)
		{
			if(bNetwork)
			{
				return;
			}
			c_gv.TempURL = url;
			c_gv.Temppost = post;
			c_gv.TempType = type;
			c_gv.TempbZip = _bZip;

			if(String.IsNullOrEmpty(c_local.LocalUserKey) || ((c_data.IsFirstPlay && (type == c_network.TYPE_select_level_start_sync || type == c_network.TYPE_begin)) || !c_xml.LocalSaveObj.IsExistGameInfoAndMapFile()))
			{
				needDisconnectPopup = true;
			}
			else
			{
				needDisconnectPopup = false;
				if(c_gv.isOfflineLogin)
				{
					c_xml.LocalSaveObj.SaveLocalPacketData();
					ProcessLocalData(type);
					if(!c_xml.needNetowrk)
					{
						return;
					}
					else
					{
						Loading.instance.DisableLoadingImage();
						needDisconnectPopup = true;
					}
				}
			}

			if(!c_gv.isOfflineLogin && isLocalPlayGameStart)
			{
				if(type == c_network.TYPE_game_end || type == c_network.TYPE_game_fail)
				{
					c_xml.LocalSaveObj.SaveLocalPacketData();
					ProcessLocalData(type);
					return;
				}
			}

			c_gv.isNetworking = true;

			if(type == c_network.TYPE_item_use 
			   || type == c_network.TYPE_item_ingame_use
			   || type == c_network.TYPE_level_start 
			   || type == c_network.TYPE_game_start 
			   || type == c_network.TYPE_select_level_start_sync )
			{

			}
			else
			{
				if(c_gv.APP_COUNTY=="Kr")
				{
					Loading.instance._Loading_k.SetActive(true);
				}
				else
				{
					Loading.instance._Loading.SetActive(true);
				}
			}
			

			c_util.N_LOG("url="+url);
			c_util.N_LOG("setPost");

			request = null;
			request = new HTTPRequest(new Uri(url), OnRequestFinished);
			foreach(KeyValuePair<string, string> kvp in post)
			{
				if(kvp.Value==null)
				{
					Debug.LogWarning(kvp.Key + " value is null");
				}
				else
				{
					request.AddField(kvp.Key, kvp.Value);
				}
			}

			bZip = _bZip;
			
			c_gv.bConnect = false;
			
			bNetwork = true;

			post_type = type;
		}

		private static void OnRequestFinished(HTTPRequest _request, HTTPResponse response)
		{
			int errorCode = 0;
			
			switch(_request.State)
			{
			case HTTPRequestStates.Finished:
			{
				if(_request.Response.IsSuccess)
				{
					Stream stream = new MemoryStream(response.Data);
					if(bZip)
					{
						stream = new GZipStream(stream, Ionic.Zlib.CompressionMode.Decompress);
					}
					
					StreamReader readerPost = new StreamReader(stream, System.Text.Encoding.UTF8);
					
					string resultData = readerPost.ReadToEnd();
					
					if(resultData.Contains("hack!!") || resultData.Contains("multiple connect error"))
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().isHack = true;
					}
					else
					{
						if( post_type == c_network.TYPE_item_use
						   || post_type == c_network.TYPE_item_ingame_use 
						   || post_type == c_network.TYPE_item_info 
						   || post_type == c_network.TYPE_comeback_main
						   || post_type == c_network.TYPE_cs_comfirm )
						{

						}
						else
						{
							if(c_gv.APP_COUNTY=="Kr")
							{
								Loading.instance._Loading_k.SetActive(false);
							}
							else
							{
								Loading.instance._Loading.SetActive(false);
							}
						}
						
						ProcessRecvData(post_type, resultData);

						if(willLocalPacketSync)
						{
							c_xml.SyncLocalPacket();

							if(c_gv.APP_COUNTY=="Kr")
							{
								Loading.instance._Loading_k.SetActive(false);
							}
							else
							{
								Loading.instance._Loading.SetActive(false);
							}
						}
					}
					
					_request.Dispose();

					c_gv.isNetworking = false;
					
					c_gv.bLoading = false;
					
					c_gv.bConnect = false;
				}
				else
				{
					Debug.Log("HTTPRequestStates.Error" + response.DataAsText);
					
					errorCode = -1;
				}
			}
				break;
				
			case HTTPRequestStates.Error:
			{
				Debug.Log("HTTPRequestStates.Error");
				
				errorCode = -1;
			}
				break;
				
			case HTTPRequestStates.ConnectionTimedOut:
			{
				Debug.Log("HTTPRequestStates.ConnectionTimedOut");
				
				errorCode = 1;
			}
				break;
				
			case HTTPRequestStates.TimedOut:
				{
				Debug.Log("HTTPRequestStates.TimedOut");
				
				errorCode = 1;
				}
				break;
			}
			if(errorCode != 0)
			{
				Debug.Log("error");
				
				Loading.instance.DisableLoadingImage();

				bool alreadyPacketProcessCompleted = false;

				if(!c_gv.isOfflineLogin)
				{
					switch(post_type)
					{
					case c_network.TYPE_game_end :  
					case c_network.TYPE_game_fail :   
					case c_network.TYPE_game_start :    
					case c_network.TYPE_level_start :  
					case c_network.TYPE_convert_hurricane :  
					case c_network.TYPE_start_current_tutorial : 
						
						alreadyPacketProcessCompleted = true;

						willLocalPacketSync = true;
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
						c_xml.LocalSaveObj.SaveLocalPacketData();
						ProcessLocalData(post_type);
						if(post_type == c_network.TYPE_level_start || post_type == c_network.TYPE_game_start)
						{
							isLocalPlayGameStart = true;
						}
						else
						{
							isLocalPlayGameStart = false;
						}
							break;
					}
				}

				if(!alreadyPacketProcessCompleted)
				{
					if(post_type == c_network.TYPE_item_use  
					   || post_type == c_network.TYPE_item_ingame_use  
					   || post_type == c_network.TYPE_login 
					   || post_type == c_network.TYPE_nf_comfirm
					   || post_type == c_network.TYPE_item_info
					   || post_type == c_network.TYPE_game_end 
					   || post_type == c_network.TYPE_game_fail)
					{
						
					}
					else
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
					}
					
					if(needDisconnectPopup)
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
					}
					else if(post_type == c_network.TYPE_begin)
					{
						ProcessLocalData(post_type);
					}
					else if(post_type == c_network.TYPE_login || post_type == c_network.TYPE_nf_comfirm  || post_type == c_network.TYPE_cs_comfirm || post_type == c_network.TYPE_comeback_main)
					{
						c_gv.isOfflineLogin = true;
					}
					else
					{
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
					}
				}
			}

			c_gv.isNetworking = false;
			
			c_gv.bLoading = false;
			
			c_gv.bConnect = false;
		}
		
		private WWW POST()
		{
			c_util.N_LOG("POST");
			c_util.setRequestTime();
			
			StartCoroutine(WaitForRequest(www));
			return www;
		}
		
		private IEnumerator WaitForRequest(WWW www)
		{	
			DateTime startTime = new DateTime(DateTime.UtcNow.Ticks);
			int errorCode = 0;
			
			while (!www.isDone)
			{ 	
				if(Application.internetReachability==NetworkReachability.NotReachable)
				{
					errorCode = -1;
					break;
				}
				
				yield return null;
				
				DateTime curTime = new DateTime(DateTime.UtcNow.Ticks);
				int diffSecond = (int)((curTime.Ticks - startTime.Ticks) / 1E+07f);
				
				if(www.uploadProgress < 1 && diffSecond >= 60)
				{
					errorCode = 1;
					break;
				}
				
				if(www.progress < 1 && diffSecond >= 60)
				{
					errorCode = 1;
					break;
				}
			}
			
			c_util.N_LOG("WaitForRequest");
			if(www.error == null && errorCode == 0)
			{
				Stream stream = new MemoryStream(www.bytes);

				if(bZip)
				{
					stream = new GZipStream(stream, Ionic.Zlib.CompressionMode.Decompress);
				}

				StreamReader readerPost = new StreamReader(stream, System.Text.Encoding.UTF8);

				string resultData = readerPost.ReadToEnd();

				c_util.N_LOG("WWW Ok!: " + resultData);

				if(resultData.Contains("hack!!") || resultData.Contains("multiple connect error"))
				{
					if(c_gv.APP_COUNTY=="Kr")
					{
						Loading.instance._Loading_k.SetActive(false);
					}
					else
					{
						Loading.instance._Loading.SetActive(false);
					}
					GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
					GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().isHack = true;
				}
				else
				{
					if(post_type == c_network.TYPE_item_use
					   || post_type == c_network.TYPE_item_ingame_use
					   || post_type == c_network.TYPE_comeback_main
					   || post_type == c_network.TYPE_cs_comfirm)
					{
						
					}
					else
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
					}
					
					ProcessRecvData(post_type, resultData);
					
					if(willLocalPacketSync)
					{
						c_xml.SyncLocalPacket();

						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
					}
				}
				
				www.Dispose();
			}
			else
			{
				bool alreadyPacketProcessCompleted = false;

				if(!c_gv.isOfflineLogin)
				{
					switch(post_type)
					{
					case c_network.TYPE_game_end :  
					case c_network.TYPE_game_fail :   
					case c_network.TYPE_game_start :
					case c_network.TYPE_level_start :
					case c_network.TYPE_convert_hurricane :
					case c_network.TYPE_start_current_tutorial :
						
						alreadyPacketProcessCompleted = true;

						willLocalPacketSync = true;
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
						c_xml.LocalSaveObj.SaveLocalPacketData();
						ProcessLocalData(post_type);
						if(post_type == c_network.TYPE_level_start || post_type == c_network.TYPE_game_start)
						{
							isLocalPlayGameStart = true;
						}
						else
						{
							isLocalPlayGameStart = false;
						}
						break;
					}
				}

				if(!alreadyPacketProcessCompleted)
				{
					if(post_type == c_network.TYPE_item_use || post_type == c_network.TYPE_item_ingame_use  || post_type == c_network.TYPE_login || post_type == c_network.TYPE_nf_comfirm)
					{
						
					}
					else
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
					}
					
					if(needDisconnectPopup)
					{
						if(c_gv.APP_COUNTY=="Kr")
						{
							Loading.instance._Loading_k.SetActive(false);
						}
						else
						{
							Loading.instance._Loading.SetActive(false);
						}
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
					}
					else if(post_type == c_network.TYPE_begin)
					{
						ProcessLocalData(post_type);
					}
					else if(post_type == c_network.TYPE_login  || post_type == c_network.TYPE_nf_comfirm || post_type == c_network.TYPE_cs_comfirm || post_type == c_network.TYPE_comeback_main)
					{
						c_gv.isOfflineLogin = true;
					}
					else
					{
						GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(0);
					}
					c_util.N_LOG("WWW Error: " + www.error);
				}
			}
			
			
			c_gv.isNetworking = false;
			
			c_gv.bLoading = false;
			
			c_gv.bConnect = false;
			
		}

		private static void ProcessLocalData(int postType)
		{
			c_xml.needNetowrk = false;
			switch(postType)
			{
				case TYPE_select_level_start_sync:
					c_xml.loadLocalMapAll();
				break;

				case TYPE_nf_comfirm:
				case TYPE_login:
					if(c_xml.loadLocalDataForNetOffline())
					{
						c_gv.isOfflineLogin = true;
					}
					else
					{
						c_xml.needNetowrk = true;
					}
				break;

				case TYPE_begin:
					c_gv.isOfflineLogin = true;
				break;

				case TYPE_game_start:
				case TYPE_level_start:
					StartGame();
				break;

				case TYPE_game_end:
				case TYPE_game_fail:
					if(onCompleteGameEndEvent!=null)
					{
						onCompleteGameEndEvent();
					}
				break;

				case TYPE_convert_hurricane:
					c_xml.LocalSaveOpenGateComplete();
						if(onCompleteOpenGateEvent!=null)
						{
							onCompleteOpenGateEvent();
						}
				break;
			}
		}

		private static void StartGame()
		{
			c_gv.bLoading = false;
			c_scenemanager.instance.MoveToScene("GamePlay", 3);
		}

		
		private static void ProcessRecvData(int postType, string resultData)
		{
			c_util.N_LOG("besthttp resultData: " + resultData);

			switch(postType)
			{
			case TYPE_cs_comfirm:
			case TYPE_comeback_main:
				{
					waitLocalPacketSending = false;
					willLocalPacketSync = false;

					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.LoadXml(resultData);
					XmlNodeList nodeList = xmlDoc.GetElementsByTagName("WATERSPLASH");
					if(nodeList != null && nodeList.Count > 0)
					{
						XmlAttribute resultAttr = nodeList.Item(0).Attributes["result"];
						if(resultAttr != null && resultAttr.Value != "false")
						{
							c_xml.LocalSaveObj.RemoveLocalPacketFile();
							return;
						}
					}
				}
				break;
			case TYPE_select_level_start_sync:
				{
					c_xml.loadMapAll(resultData, true);
				}
				break;
			case TYPE_login:
				{
					c_xml.loadMyInfo(resultData);
				}
				break;
			case TYPE_level_start:
				{
					isLocalPlayGameStart = false;

					if(c_xml.getGameStartXML(resultData))
					{
						return;
					}

					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["gid"] = c_xml.gameInfoObj_st["gid"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["game_level"] = c_xml.gameInfoObj_st["game_level"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["map_data"] = c_xml.gameInfoObj_st["map_data"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_1"] = c_xml.gameInfoObj_st["star_point_1"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_2"] = c_xml.gameInfoObj_st["star_point_2"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_3"] = c_xml.gameInfoObj_st["star_point_3"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_1"] = c_xml.gameInfoObj_st["star_reward_1"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_2"] = c_xml.gameInfoObj_st["star_reward_2"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_3"] = c_xml.gameInfoObj_st["star_reward_3"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["moves"] = c_xml.gameInfoObj_st["moves"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["mission"] = c_xml.gameInfoObj_st["mission"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["mission_count"] = c_xml.gameInfoObj_st["mission_count"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["collect_data"] = c_xml.gameInfoObj_st["collect_data"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["bottom_board"] = c_xml.gameInfoObj_st["bottom_board"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["drop_data"] = c_xml.gameInfoObj_st["drop_data"];
					
					StartGame();
					
				}
				break;
				
			case TYPE_game_start:
				{
					isLocalPlayGameStart = false;

					if(c_xml.getGameStartXML(resultData))
					{
						return;
					}

					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["gid"] = c_xml.gameInfoObj_st["gid"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["game_level"] = c_xml.gameInfoObj_st["game_level"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["map_data"] = c_xml.gameInfoObj_st["map_data"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_1"] = c_xml.gameInfoObj_st["star_point_1"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_2"] = c_xml.gameInfoObj_st["star_point_2"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_point_3"] = c_xml.gameInfoObj_st["star_point_3"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_1"] = c_xml.gameInfoObj_st["star_reward_1"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_2"] = c_xml.gameInfoObj_st["star_reward_2"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["star_reward_3"] = c_xml.gameInfoObj_st["star_reward_3"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["moves"] = c_xml.gameInfoObj_st["moves"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["mission"] = c_xml.gameInfoObj_st["mission"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["mission_count"] = c_xml.gameInfoObj_st["mission_count"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["collect_data"] = c_xml.gameInfoObj_st["collect_data"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["bottom_board"] = c_xml.gameInfoObj_st["bottom_board"];
					c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL-1]["drop_data"] = c_xml.gameInfoObj_st["drop_data"];
					
					StartGame();
					
				}
				break;
				
			case TYPE_background:
				{
					c_util.SetCollectTime();
				}
				break;
				
			case TYPE_login_event:
				{
					
				}
				break;
				
			case TYPE_begin:
				{
					c_xml.loadJoin(resultData);
				}
				break;
				
			case TYPE_game_end:
			case TYPE_game_fail:
				{
					int[] xmlData = c_xml.getClearXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[3];
					c_gv.GameRewardCoin = xmlData[1];
					
					if(onCompleteGameEndEvent!=null)
					{
						onCompleteGameEndEvent();
					}
				}
				break;
				
			case TYPE_game_sql:
				{
					
				}
				break;
			case TYPE_game_action:
				{
					
				}
				break;
			case TYPE_move_life:
				{
					
				}
				break;
			case TYPE_item_info:
				{
					c_xml.useItem(resultData);

					string[] data = c_xml.getExchangeDailySpin(resultData);
					c_gv.myInfo.jewel = int.Parse(data[0]);
					c_gv.myInfo.coin = int.Parse(data[1]);

					c_gv.Daily_Spin_TargetID = data[2];
					c_gv.Daily_Spin_Target_Amount = data[3];
					c_gv.Daily_Spin_Target_Name = data[4];


					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(int.Parse(data[1]));
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(c_gv.myInfo.jewel);

					if(onCompleteDailySpin!=null)
					{
						onCompleteDailySpin();
					}
				}
				break;
			case TYPE_price:
				{
					int[] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];

					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData[0]);
						if(onCompleteBuyItemEvent!=null)
						{
							onCompleteBuyItemEvent();
						}
						
						LobbyTopUI.instance.HeartAnimation();

						if(c_gv.bEff_on)
						{
							AudioController.Play(SoundCommon.GET_COIN);
						}
					}

					if(c_gv.iGameState == 3)
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					}
				}
				break;
			case TYPE_buy_coin:
				{
					int[] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];

					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData[0]);
						if(onCompleteBuyItemEvent!=null)
						{
							onCompleteBuyItemEvent();
						}

						if(c_gv.bEff_on)
						{
							AudioController.Play(SoundCommon.GET_COIN);
						}

						LobbyTopUI.instance.CoinAnimation();
					}

					if(c_gv.iGameState == 3)
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					}
					
				}
				break;
			case TYPE_exchange:
				{
					c_gv.isBuyKey = true;
					int[] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];

					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData[0]);
					}
					
					if(onCompleteKeyEvent!=null)
					{
						onCompleteKeyEvent();
					}
				}
				break;
				
			case TYPE_slot:
				{
					
				}
				break;
				
			case TYPE_request_cancel:
				{
					if(onCompleteRequestPopupEvent!=null)
					{
						onCompleteRequestPopupEvent();
					}
				}
				break;
				
			case TYPE_request_read:
				{
					if(onCompleteRequestPopupEvent!=null)
					{
						onCompleteRequestPopupEvent();
					}
				}
				break;
				
			case TYPE_cohort:
				{
					
				}
				break;
				
			case TYPE_link_facebook:
				{
					
				}
				break;
				
			case TYPE_link_facebook_convert:
				{
					
				}
				break;
				
			case TYPE_store_coin_1:
				{
#if UNITY_ANDROID
					int tempJewel= c_gv.myInfo.jewel;

					int xmlData = c_xml.getExchangeJewelXML(resultData);
					c_gv.myInfo.jewel = xmlData;

					int jewelValue = c_gv.myInfo.jewel - tempJewel;
					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData);
						
						if(c_gv.isBuyStarterPack)
						{
							c_gv.isBuyStarterPack = false;
							WSLobby.instance._HeartManager.AddHeart_10();
							WSLobby.instance._WS_StarterPackPopUp.Close();
							c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Starter Pack");
						}
						else
						{
							if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_JEWLESHOP)
							{
								WSLobby.instance._WS_JewelShopPopUp.ClosePopUp();
							}
							else
							{
								WSLobby.instance._WS_CohortPopUp.Close();
							}
							c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Regular Jewel Pack");
						}
						
						LobbyTopUI.instance.JewelAnimation();
					}
					else
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData);
						
						if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_JEWLESHOP)
						{
							GameObject.Find("MainGame").GetComponent<Game>()._InGameJewelShop.ClosePopUp();
						}
						else
						{
							GameObject.Find("MainGame").GetComponent<Game>()._CohortPopUp.Close();
						}
						c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Regular Jewel Pack");
					}
					
					if(c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.GET_JEWEL);
					}
#endif
				}
				break;

			case TYPE_store_coin_1_ORG:
				{
#if UNITY_ANDROID
					int tempJewel= c_gv.myInfo.jewel;
				
					int xmlData = c_xml.getExchangeJewelXML(resultData);
					c_gv.myInfo.jewel = xmlData;
					int jewelValue = c_gv.myInfo.jewel - tempJewel;
					
					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData);
						
						if(c_gv.isBuyStarterPack)
						{
							c_gv.isBuyStarterPack = false;
							WSLobby.instance._HeartManager.AddHeart_10();
							WSLobby.instance._WS_StarterPackPopUp.Close();
							c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Starter Pack");
						}
						else
						{
							if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_JEWLESHOP)
							{
								WSLobby.instance._WS_JewelShopPopUp.ClosePopUp();
							}
							else
							{
								WSLobby.instance._WS_CohortPopUp.Close();
							}
							c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Regular Jewel Pack");
						}
						
						LobbyTopUI.instance.JewelAnimation();
					}
					else
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData);
						
						if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_JEWLESHOP)
						{
							GameObject.Find("MainGame").GetComponent<Game>()._InGameJewelShop.ClosePopUp();
						}
						else
						{
							GameObject.Find("MainGame").GetComponent<Game>()._CohortPopUp.Close();
						}
						c_facebook.AppEvent_PurcahseJewel((int)c_gv.myInfo.coin, jewelValue, "N/A", "Regular Jewel Pack");
					}
					
					if(c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.GET_JEWEL);
					}
#endif
				}
				break;

			case TYPE_convert_hurricane:
				{
					int[] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];
					
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
					
					if(onCompleteOpenGateEvent!=null)
					{
						onCompleteOpenGateEvent();
					}
				}
				break;

			case TYPE_level_start_end:
				{
				}
				break;

			case TYPE_item_use:
				{
					c_xml.useItem(resultData);
					GameObject.Find("UI_Bottom").GetComponent<BottomUI>().RefillItem();
				}
				break;
								
			case TYPE_tbox_open:
				{
					
				}
				break;

			case TYPE_collect:
				{

				}
				break;

			case TYPE_logout:
				{
					
				}
				break;

			case TYPE_nf_comfirm:
				{
					c_xml.loadMyInfo_nf(resultData);
				}
				break;

			case TYPE_start_current_tutorial:
				{

				}
				break;

			case TYPE_after_tutorial:
				{
					
				}
				break;
			case TYPE_contest_reward:
				{
					int [] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];

					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						if(onCompleteBuyItemEvent!=null)
						{
						 	onCompleteBuyItemEvent();
						}
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData[0]);

						LobbyTopUI.instance.HeartAnimation();
					}
					
					if(c_gv.iGameState == 3)
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					}
				}
				break;
			case TYPE_convert_coin:
				{
					int [] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];
					
					if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
					{
						if(onCompleteBuyItemEvent!=null)
						{
						 	onCompleteBuyItemEvent();
						}
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData[1]);
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData[0]);

						LobbyTopUI.instance.CoinAnimation();
					}

					if(c_gv.iGameState == 3)
					{
						GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					}
				}
				break;

			case TYPE_item_ingame_use:
				{
					c_xml.useItem(resultData);
				}
				break;

			case TYPE_hint:
				{
				}
				break;

			case TYPE_hbox:
				{
				}
				break;

			case TYPE_tip_today:
				{
				}
				break;

			case TYPE_item_subscription:
				{
				}
				break;

			case TYPE_store_jewel_3:
				{
					c_xml.useItem(resultData);

					int [] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];

					GameObject.Find("UI_Bottom").GetComponent<BottomUI>().RefillItem();
					GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					GameObject.Find("ItemPopUp").GetComponent<InGameItemPopUp>().CloseButton(); 

					if(c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.INGAME_ITEM_BUY);
					}
				}
				break;

			case TYPE_tbox_refesh:
				{
					c_xml.RefreshTbox(resultData);
					POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
				}
				break;

			case TYPE_tbox_open_re:
				{
					c_xml.RefreshTbox(resultData);
					GameObject.Find("UnlockNextPopUp").GetComponent<WS_UnlockPopUp>().initTBox_re();
				}
				break;

			case TYPE_tip_ingame:
				{
					int [] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];
					
					GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().ClosePopupTween2();
				}
				break;

			case TYPE_tip_ingame_bomb:
				{
					int [] xmlData = c_xml.getExchangeXML(resultData);
					c_gv.myInfo.jewel = xmlData[0];
					c_gv.myInfo.coin = xmlData[1];
					
					GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData[0]);
					GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().ClosePopupTween2_bomb();
				}
				break;

			case TYPE_request_appschedule:
				if(onCompleteAppRequestEvent != null)
				{
					onCompleteAppRequestEvent();
				}
				break;

			case TYPE_get_message:
				if(onCompleteMessageEvent != null)
				{   
					onCompleteMessageEvent();
				}
				if(onCompleteRequestPopupEvent != null)
				{
					onCompleteRequestPopupEvent();
				}
				break;

			case TYPE_send_message:
			case TYPE_read_message:
			case TYPE_refresh_message:
				if(onCompleteMessageEvent != null)
				{
					onCompleteMessageEvent();
				}
				break;

			case TYPE_tip_ingame_dic:
				int [] xmlData2 = c_xml.getExchangeXML(resultData);
				c_gv.myInfo.jewel = xmlData2[0];
				c_gv.myInfo.coin = xmlData2[1];
				
				if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
				{
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData2[1]);
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData2[0]);

					if(c_gv.isMoreForLevelball)
					{
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
						c_gv.isMoreForLevelball = false;
					}

					LobbyTopUI.instance.HeartAnimation();
				}

				if(onCompleteMoreLifeEvent != null)
				{
					onCompleteMoreLifeEvent();
				}

				break;

			case TYPE_tip_ingame_dic_5:
				int [] xmlData3 = c_xml.getExchangeXML(resultData);
				c_gv.myInfo.jewel = xmlData3[0];
				c_gv.myInfo.coin = xmlData3[1];
				
				if(onComplete5MoveEvent != null)
				{
					onComplete5MoveEvent();
				}
				
				break;

			case TYPE_bonus_lobby:
				int [] xmlData4 = c_xml.getExchangeXML(resultData);
				c_gv.myInfo.jewel = xmlData4[0];
				c_gv.myInfo.coin = xmlData4[1];
				
				if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
				{
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetCoinText(xmlData4[1]);
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData4[0]);

					if(c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.GET_COIN);
					}
				}
				
				break;

			case TYPE_event_pm_open:
				int [] xmlData5 = c_xml.getExchangeXMLSorry(resultData);
				
				if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
				{
					if(xmlData5[1] ==1)
					{
						GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData5[0]);
					}

					if(c_gv.bEff_on)
					{
						AudioController.Play(SoundCommon.GET_COIN);
					}

					if(onCompleteSorryReward != null)
					{
						onCompleteSorryReward();
					}
				}
				
				break;
			case TYPE_candy_refresh:
				int xmlData7 = c_xml.getExchangeXML2(resultData);
				
				if(c_gv.iGameState == DorteRia.Global.GAME_STATE.START)
				{
					GameObject.Find("LobbyUI").GetComponent<LobbyTopUI>().SetJewelText(xmlData7);
				}
				
				if(c_gv.iGameState == 3)
				{
					GameObject.Find("JEWEL_UI").GetComponent<Jewel_UI>().setJewelUI(xmlData7);
				}
				
				if(onCompleteCandyRefresh != null)
				{
					onCompleteCandyRefresh();
				}
				break;
				
			case TYPE_banner_load:
				c_xml.getRefreshJewel(resultData);
				break;
			case TYPE_banner_load_local:
				c_xml.getRefreshJewel(resultData);
				break;
			}
		}
	}
}
