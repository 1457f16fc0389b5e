using UnityEngine;
using System.Collections;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Util;
using DorteRia.Data;
using DorteRia.Data.Model;
using DorteRia.Define;
using System;
using System.Collections.Generic;
using System.Xml;
using Holoville.HOTween;

public class MainTitle : MonoBehaviour 
{	
	public GameObject g_LoginBtn;
	public GameObject g_PlayBtn;
	public GameObject g_GuestBtn;
	public GameObject g_LogouyBtn;

	public GameObject TileBg;
	public GameObject _verText;
	
	private bool bLogin;
	private bool bAutoLoginInit;
	private bool bDoingDownloadMap;



	public GameObject tPlay_1;
	public GameObject tPlay_2;
	public GameObject tLogout;
	public GameObject tGuest;

	public GameObject tPlay_1_kr;
	public GameObject tPlay_2_kr;
	public GameObject tLogout_kr;
	public GameObject tGuest_kr;

	public WS_GameOutPopUp _WS_GameOutPopUp;

	public UpdatePopup _UpdatePopup;

	private static string  DataPath;

	private bool isUpdate = false;
	private bool isWaitMapDownload;
	private bool isChangedToNetOffline;


	public void clickAgree1()
	{
		
		if(c_data.getAgree1() == 0)
		{
			c_data.setAgree1(1);
			_gameAgreeCheck1.SetActive(true);

			if(c_data.getAgree2() == 1)
			{
				_gameAgreeObj.SetActive(false);

				if(c_data.isFirstBtnLogin() == 0)
				{
					g_LoginBtn.SetActive(true);
					g_PlayBtn.SetActive(false);
					g_GuestBtn.SetActive(true);
					g_LogouyBtn.SetActive(false);
				}
				else
				{
					g_LoginBtn.SetActive(false);
					g_PlayBtn.SetActive(true);
					g_GuestBtn.SetActive(false);
					g_LogouyBtn.SetActive(true);
				}
			}

		}
		else
		{
			c_data.setAgree1(0);
			_gameAgreeCheck1.SetActive(false);
		}
	}

	public void clickAgree2()
	{
		if(c_data.getAgree2() == 0)
		{
			Debug.Log("13");
			c_data.setAgree2(1);
			_gameAgreeCheck2.SetActive(true);

			if(c_data.getAgree1() == 1)
			{
				_gameAgreeObj.SetActive(false);


				if(c_data.isFirstBtnLogin() == 0)
				{
					g_LoginBtn.SetActive(true);
					HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
					g_PlayBtn.SetActive(false);
					g_GuestBtn.SetActive(true);
					g_LogouyBtn.SetActive(false);
				}
				else
				{
					g_LoginBtn.SetActive(false);
					g_PlayBtn.SetActive(true);
					g_GuestBtn.SetActive(false);
					g_LogouyBtn.SetActive(true);
				}
			}

		}
		else
		{
			Debug.Log("14");
			c_data.setAgree2(0);
			_gameAgreeCheck2.SetActive(false);
		}
	}

	public void showAgree1()
	{
		Application.OpenURL("http://terms.example/ts_kr.html");
	}
	
	public void showAgree2()
	{
		Application.OpenURL("http://terms.example/pp_kr.html");
	}

	void initText()
	{
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tPlay_1.SetActive(false);
			tPlay_2.SetActive(false);
			tLogout.SetActive(false);
			tGuest.SetActive(false);

			_mainTitle_En.SetActive(false);

			tPlay_1_kr.SetActive(true);
			tPlay_2_kr.SetActive(true);
			tLogout_kr.SetActive(true);
			tGuest_kr.SetActive(true);

			_mainTitle_Kr.SetActive(true);
		}
		else
		{
			tPlay_1.SetActive(true);
			tPlay_2.SetActive(true);
			tLogout.SetActive(true);
			tGuest.SetActive(true);

			_mainTitle_En.SetActive(true);

			tPlay_1_kr.SetActive(false);
			tPlay_2_kr.SetActive(false);
			tLogout_kr.SetActive(false);
			tGuest_kr.SetActive(false);

			_mainTitle_Kr.SetActive(false);

			tPlay_1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[199]["text"];
			tPlay_2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[199]["text"];
			tLogout.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[200]["text"];
			tGuest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[201]["text"];

			if(GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				tGuest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 0.8f);
				tLogout.GetComponent<tk2dTextMesh>().scale = new Vector3(0.78f,0.78f,0.78f);
			}
			if(GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				tGuest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
				tLogout.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
			}
			if(GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				tGuest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			if(GlobalVariable.c_gv.APP_COUNTY == "En")
			{
				tGuest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
			if(GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				tGuest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
	}


	public void initButton()
	{
		_guageUI.SetActive(false);

		if(!isinitKoreanAgree())
		{

			if (GlobalVariable.c_gv.bFacebookLogin)
			{		 
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					GlobalVariable.c_gv.bFacebookLogin = false;
					
					g_LoginBtn.SetActive(true);
					HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
					
					g_PlayBtn.SetActive(false);
					g_GuestBtn.SetActive(true);
					g_LogouyBtn.SetActive(false);
					return;
				}
				else
				{				 
					GlobalVariable.c_gv.bFacebookLogin = false;
					
					g_LoginBtn.SetActive(false);
					g_PlayBtn.SetActive(false);
					g_GuestBtn.SetActive(false);
					g_LogouyBtn.SetActive(false);
					
					touchBtnLogin();
					return;
				}
			}
			else
			{		 
				bLogin = false;
				GlobalVariable.c_gv.bParsingEnd = false;
				GlobalVariable.c_gv.bLoading = false;
				
				if(c_data.isFirstBtnLogin() == 0)
				{
					g_LoginBtn.SetActive(true);
					HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
					HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
					g_PlayBtn.SetActive(false);
					g_GuestBtn.SetActive(true);
					g_LogouyBtn.SetActive(false);
				}
				else
				{
					g_LoginBtn.SetActive(false);
					g_PlayBtn.SetActive(true);
					HOTween.To(g_PlayBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
					g_GuestBtn.SetActive(false);
					g_LogouyBtn.SetActive(true);
				}
				if(GlobalVariable.c_gv.bMoveToMain)
				{
					if (GlobalVariable.c_gv.bLogin)
					{				 
						g_LoginBtn.SetActive(false);
						g_PlayBtn.SetActive(true);
						g_GuestBtn.SetActive(false);
						g_LogouyBtn.SetActive(true);
					}
					else
					{				 
						g_LoginBtn.SetActive(true);
						HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
						g_PlayBtn.SetActive(false);
						g_GuestBtn.SetActive(true);
						g_LogouyBtn.SetActive(false);
					}
					return;
				}
				
			}
		}

		else
		{
			g_LoginBtn.SetActive(false);
			g_PlayBtn.SetActive(false);
			g_GuestBtn.SetActive(false);
			g_LogouyBtn.SetActive(false);
		}
		
		if (GlobalVariable.c_gv.firstAppLaunch == false)
		{
		 
			c_facebook.AppEvent_Launch("02. Title Screen is Displayed", 0);
		 
			GlobalVariable.c_gv.firstAppLaunch = true;
			GlobalVariable.c_gv.sUnique_id = SystemInfo.deviceUniqueIdentifier;

			c_util.F_LOG("start nf login");
		 
			Dictionary<string, string> obj = new Dictionary<string, string>();
			obj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			obj.Add("zip", "1");
			obj.Add("device", "android");
			obj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			
			c_network.setPost(c_url.JOIN_NF, obj, c_network.TYPE_begin , false);	// automatic login	
		}
	}

	public void initAssetBundle()
	{
		if(AssetBundleManager.instance.checkAssetBundleFile("lobbybg_img"))
		{
			initButton();
			AssetBundleManager.instance.LoadAssetBundleAsync("lobbybg_img", DataPath);
		}
		else
		{
			_gameAgreeObj.SetActive(false);
			g_LoginBtn.SetActive(false);
			g_PlayBtn.SetActive(false);
			g_GuestBtn.SetActive(false);
			g_LogouyBtn.SetActive(false);

			StartCoroutine(AssetBundleManager.instance.AssetBundleUpdateCheck());

			_guageUI.SetActive(true);
			_guageUIImage.GetComponent<tk2dSlicedSprite>().scale = new Vector3(0f,1f,1f);
			_guageUINumText.GetComponent<tk2dTextMesh>().text = "0%";
		}
	}

	public GameObject _mainTitle_En;
	public GameObject _mainTitle_Kr;

	public GameObject _gameAgreeObj;
	public GameObject _gameAgreeObj1;
	public GameObject _gameAgreeObj2;

	public GameObject _gameAgreeCheck1;
	public GameObject _gameAgreeCheck2;


	public GameObject _guageUI;
	public GameObject _guageUIImage;
	public GameObject _guageUIText;
	public GameObject _guageUINumText;

	bool isinitKoreanAgree()
	{

		bool isShow = false;

		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			if(c_data.getAgree1() == 1 && c_data.getAgree2() == 1)
			{
				_gameAgreeObj.SetActive(false);
				isShow = false;
			}
			else
			{
				_gameAgreeObj.SetActive(true);

				if(c_data.getAgree1() == 1)
				{
					_gameAgreeCheck1.SetActive(true);
				}
				else
				{
					_gameAgreeCheck1.SetActive(false);
				}

				if(c_data.getAgree2() == 1)
				{
					_gameAgreeCheck2.SetActive(true);
				}
				else
				{
					_gameAgreeCheck2.SetActive(false);
				}

				isShow = true;
				return isShow;
			}
		}
		else
		{
			isShow = false;
			_gameAgreeObj.SetActive(false);

		}

		return isShow;
	}

	private DateTime aTime;
	private DateTime bTime;

	void Start () 
	{		
		DataPath = Application.persistentDataPath + "/lobbybg_img";

		if(c_data.isFirstLogin() == 0)
		{
			c_data.IsFirstPlay = true;

			GlobalVariable.c_gv.iLifeCnt = 5;	
			c_data.saveLifeData(5);

			c_data.setFirstLogin();
		}
		else
		{
			c_data.loadLifeData();
		}

		
		initText();
		
		GlobalVariable.c_gv.isOfflineLogin = false;

		c_local.LocalUserKey = c_data.getLocalUserKey();

		_verText.GetComponent<tk2dTextMesh>().text = "1.3.3";

		c_data.loadOptionData();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		GAME_DEFINE.SELECT_LEVEL = 0;

		initAssetBundle();
		
	}
	
	public void touchLogOutBtn()
	{
		c_facebook.Logout();

		g_LoginBtn.SetActive(true);
		HOTween.To(g_LoginBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.05f,1.05f, 1f)).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		g_PlayBtn.SetActive(false);
		g_GuestBtn.SetActive(true);
		g_LogouyBtn.SetActive(false);

		c_data.setFirstBtnLogin(0);
	}
	
	public void touchBtnGeust()
	{		 
		if (GlobalVariable.c_gv.bLoading == true)
			return;

		GlobalVariable.c_gv.bMoveToMain = false;
		GlobalVariable.c_gv.bLoading = true;
		g_PlayBtn.SetActive(false);
		g_LoginBtn.SetActive(false);
		GlobalVariable.c_gv.bParsingEnd = false;

		c_facebook.AppEvent_Launch("03. Stat Button Clicked", 3);		
	 
		c_util.F_LOG("start nf login");
	
		Dictionary<string, string> obj = new Dictionary<string, string>();
		obj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);

		Debug.Log("c_gv.sUnique_id : " + GlobalVariable.c_gv.sUnique_id);
			
		obj.Add("zip", "1");
		obj.Add("device", "android");
		obj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
		
		if(GlobalVariable.c_gv.isFBLogin)
		{				
			obj.Add("uid", GlobalVariable.c_gv.sGuest_uid);	
			StartCoroutine(WaitLocalPacketProcess(c_url.GAME_INFO, obj, 0, true));
		}
		else
		{
			 StartCoroutine(WaitLocalPacketProcess(c_url.GAME_INFO_NF, obj, 31, true));
		}

		
	}

	private IEnumerator WaitLocalPacketProcess(string url, Dictionary<string, string> post, int type, bool _bZip)
	{
                    if (GlobalVariable.c_gv.isOfflineLogin == false)
		{
		    if (c_xml.LocalSaveObj.IsExistLocalPacketFile())
		    {
			bool isError = false;

			if (type == 31 || type == 0)
			{
			    c_xml.SyncLocalPacket();			
							 				 
                        }
			else
			{
				isError = true;
			}

			c_network.waitLocalPacketSending = !isError;
			if (!isError)
			{
			    while (c_network.waitLocalPacketSending)
			    {
				if (GlobalVariable.c_gv.isOfflineLogin == true)
				{
				    yield break;
				}

				yield return null;
			    }
			}
			
		    }
                    }
		
		c_network.setPost(url, post, type, _bZip);		
	}

  
 
	
	public void touchBtnLogin()
	{
		
		if (GlobalVariable.c_gv.bLoading == true)
						return;
			
		if (GlobalVariable.c_gv.isOfflineLogin == true)
		{
			touchBtnGeust();
			return;
		}
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GlobalVariable.c_gv.isOfflineLogin = true;
			touchBtnGeust();
			
		}
		else
		{		 
			GlobalVariable.c_gv.bMoveToMain = false;
						
			if (c_facebook.isInit == true)
			{
				GlobalVariable.c_gv.bLoading = true;
		 
				g_GuestBtn.SetActive(false);
				g_LogouyBtn.SetActive(false);

				c_facebook.loginToFacebook();		
			}
		 
		}
	}
	
	public void QuitButton()
	{
		_WS_GameOutPopUp.ShowPopup();
	}
	
	void Update()
	{
		if (isWaitMapDownload == true)
			return;

		if (GlobalVariable.c_gv.isOfflineLogin == true && isChangedToNetOffline == false)
		{
			isChangedToNetOffline = true;

			if (c_data.isFirstBtnLogin() == 0)
			{
				g_LoginBtn.SetActive(false);
				g_PlayBtn.SetActive(true);
				g_GuestBtn.SetActive(false);
				g_LogouyBtn.SetActive(false);
			}
			else
			{
				g_LoginBtn.SetActive(false);
				g_PlayBtn.SetActive(true);
				g_GuestBtn.SetActive(false);
				g_LogouyBtn.SetActive(false);
			}
		}

		if (GlobalVariable.c_gv.isNetworking == false && GlobalVariable.c_gv.version_check == "1"
			 && isUpdate == false)
		{
			_UpdatePopup.ShowPopup();
			isUpdate = true;
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GlobalVariable.c_gv.bLoading == true)
			{
				return;
			}
			if (GlobalVariable.c_gv.isNetworking == true)
			{
				return;
			}
			if(GlobalVariable.c_gv.bShowPopup == true)
			{
				_WS_GameOutPopUp.Close();
			}
			else {
				_WS_GameOutPopUp.ShowPopup();
			}
		}
		
		if (c_facebook.checkFacebookLogin()== true && bLogin == false && GlobalVariable.c_gv.bMoveToMain == false)
		{
			bLogin = true;
		 
			bAutoLoginInit = true;
			GlobalVariable.c_gv.bParsingEnd = false;
			
			c_facebook.AppEvent_Launch("03. Stat Button Clicked", 2);	
			c_data.setFirstBtnLogin(1);
#if UNITY_ANDROID
			
			
			c_util.N_LOG("1231231");
			
#endif
			c_util.F_LOG("success fb login");
			
			Dictionary<string, string> obj = new Dictionary<string, string>();
			obj.Add("access_token", c_facebook.s_userAccessToken);
			obj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			obj.Add("zip", "1");
			obj.Add("device", "android");
			obj.Add("max_stage", GAME_DEFINE.MaxStage.ToString());
			obj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			
			StartCoroutine(WaitLocalPacketProcess(c_url.GAME_INFO, obj, 0, true));
		}
		
		
		if (GlobalVariable.c_gv.bParsingEnd == true)
		{
			GlobalVariable.c_gv.bParsingEnd = false;
			
			GlobalVariable.c_gv.myInfo = null;
			
			bool isFBAccount = false;
			
			if (GlobalVariable.c_gv.isOfflineLogin == true && c_data.getLocalUserType() == LocalUserType.FBUser)
			{
				isFBAccount = true;
			}
			else if (GlobalVariable.c_gv.isOfflineLogin == false)
			{
				isFBAccount = GlobalVariable.c_gv.bLogin;
			}

                if (isFBAccount == true)
			{
				GlobalVariable.c_gv.myInfo = new c_user(
					0,
					c_xml.userInfo["mid"],		c_xml.userInfo["uid"],
					c_xml.userInfo["game_level"], c_xml.userInfo["experience"],	c_xml.userInfo["star_point"],
					c_xml.userInfo["wdate"],	c_xml.userInfo["coin"],
					c_xml.userInfo["jewel"],	c_xml.userInfo["max_life"],
					c_xml.userInfo["fb_credit"],	c_xml.userInfo["fb_fname"],	c_xml.userInfo["fb_name"],
					c_xml.userInfo["fb_imgsrc"],	c_xml.userInfo["total_spend"],	c_xml.userInfo["neighbor_count"],
					c_xml.userInfo["life_reward_date"], c_xml.userInfo["start_unix_time"], c_xml.userInfo["level_zone"],
					c_xml.userInfo["life_process_time"],
					c_xml.userInfo["unix_life_reward_date"],
                                        c_xml.userInfo["signed_key"],
					c_xml.userInfo["dailyspin"],
					c_xml.userInfo["days"],
					c_xml.userInfo["dailyspin_leftTime"],
                                        c_xml.userInfo["friends_count"],
                                        c_xml.userInfo["MAX_LEVEL"],
					c_xml.userInfo["BONUS_TERM"],
					null, null,
					c_xml.userInfo["life"]
					);
				GlobalVariable.c_gv.bConnectInit = false;

				c_data.setFirstLogin();
				if(GlobalVariable.c_gv.myInfo.game_level <= 10)
				{
					GlobalVariable.c_gv.levelZone = 1;
				}
				else
				{
					GlobalVariable.c_gv.levelZone = (GlobalVariable.c_gv.myInfo.game_level - 10 - 1)/ 15 + 2;
				}
                        }
            else
			{
				c_util.F_LOG("success nf login");

                            if(GlobalVariable.c_gv.isFBLogin == true)
                            {
                                GlobalVariable.c_gv.myInfo = new c_user(
                                                0,
                                                c_xml.userInfo["mid"],		c_xml.userInfo["uid"],
                                                c_xml.userInfo["game_level"], c_xml.userInfo["experience"],	c_xml.userInfo["star_point"],
                                                c_xml.userInfo["wdate"],	c_xml.userInfo["coin"],
                                                c_xml.userInfo["jewel"],	c_xml.userInfo["max_life"],
                                                c_xml.userInfo["fb_credit"],	c_xml.userInfo["fb_fname"],	c_xml.userInfo["fb_name"],
                                                c_xml.userInfo["fb_imgsrc"],	c_xml.userInfo["total_spend"],	c_xml.userInfo["neighbor_count"],
                                                c_xml.userInfo["life_reward_date"], c_xml.userInfo["start_unix_time"], c_xml.userInfo["level_zone"],
                                                c_xml.userInfo["life_process_time"],
                                                c_xml.userInfo["unix_life_reward_date"],
                                                c_xml.userInfo["signed_key"],
                                                c_xml.userInfo["dailyspin"],
                                                c_xml.userInfo["days"],
                                                c_xml.userInfo["dailyspin_leftTime"],
                                                c_xml.userInfo["friends_count"],
                                                c_xml.userInfo["MAX_LEVEL"],
                                                c_xml.userInfo["BONUS_TERM"],
                                                null, null,
                                                c_xml.userInfo["life"]
                                    );
                            }else
                            {
                                GlobalVariable.c_gv.myInfo = new c_user(
                                    2,
                                    c_xml.userInfo["unique_id"],		c_xml.userInfo["uid"],
                                    c_xml.userInfo["game_level"], c_xml.userInfo["experience"],	c_xml.userInfo["star_point"],
                                    c_xml.userInfo["wdate"],	c_xml.userInfo["coin"],
                                    c_xml.userInfo["jewel"],	c_xml.userInfo["max_life"],
                                    null, null,	null,
                                    null,	c_xml.userInfo["total_spend"],	null,
                                    null, c_xml.userInfo["start_unix_time"], c_xml.userInfo["level_zone"],
                                    c_xml.userInfo["life_process_time"],
                                    c_xml.userInfo["unix_life_reward_date"],
                                    c_xml.userInfo["signed_key"],
                                    null,
                                    null,
                                    null,
                                    null,
                                    c_xml.userInfo["MAX_LEVEL"],
                                    c_xml.userInfo["BONUS_TERM"],
                                    null, null,
                                    c_xml.userInfo["life"]
                                    );
                            }

                            

				GlobalVariable.c_gv.bConnectInit = false;
				if(GlobalVariable.c_gv.myInfo.game_level <= 10)
				{
					GlobalVariable.c_gv.levelZone = 1;
				}
				else
				{
					GlobalVariable.c_gv.levelZone = (GlobalVariable.c_gv.myInfo.game_level - 10 - 1)/ 15 + 2;
				}				
				c_data.setFirstLogin();
				}						
			
			
			StartCoroutine(waitDownloadMapData());
			
		}
	}
	
	private IEnumerator waitDownloadMapData()
	{

		isWaitMapDownload = true;
		GlobalVariable.c_gv.bParsingEnd = false;

		string mapVersion = "100";
		string mapXML = c_xml.LocalSaveObj.GetMapXMLString();
		if (mapXML != null && mapXML.Length > 0)
		{
		    XmlDocument xmlDoc = new XmlDocument();
		    xmlDoc.LoadXml(mapXML);
		    XmlNodeList mapList = xmlDoc.GetElementsByTagName("MAPINFO");
		    if (mapList != null)
		    {
			mapVersion = mapList.Item(0).Attributes["map_version"].Value;
		    }
		}

		Dictionary<string, string> obj = new Dictionary<string, string>();
		obj.Add("map_version", mapVersion);
		obj.Add("device", "android");
		obj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

		c_network.setPost(c_url.GET_MAP_ALL, obj, c_network.TYPE_select_level_start_sync, false);
		while (GlobalVariable.c_gv.bParsingEnd == false)
		{
			yield return null;
		}

		GlobalVariable.c_gv.bParsingEnd = false;
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			Loading.instance._Loading_k.SetActive(false);
		}else
		{
			Loading.instance._Loading.SetActive(false);
		}
		c_scenemanager.instance.MoveToScene("WorldMap_Optimizing", GAME_STATE.START);	 	 
		 
	}
}
