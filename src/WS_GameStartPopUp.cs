/*
 * Drives the popup shown before a level starts. ShowPopup reads the booster, candy, mission and
 * friend state for the chosen level into the panel, then slides it in with HOTween, and TweenComp
 * may show a tutorial once the slide ends. The isTween flag makes the buttons ignore input while a
 * slide runs. Booster choices are kept in shared globals (the c_gv.isSelected flags and the
 * GameDefine flags) and in isitmeUse, while useCoin holds the coins set aside so far. LevelStart
 * slides the panel out and goGame spends a heart and posts the start request, while the candy
 * refresh posts its own request and redraws the gauge from a network callback.
 */
using UnityEngine;
using System.Collections.Generic;


using DorteRia.Networks;
using DorteRia.Global;
using DorteRia.Data;
using Holoville.HOTween;
using JsonFx.Json;
using DorteRia.Util;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

/// <summary>
/// Each popup closes through CloseButton then TweenCompClose, or through LevelStart then
/// gameStartL, and both reset POPUP_DEFINE.POPUP_STATE and hide Switch.
/// </summary>
public class WS_GameStartPopUp : MonoBehaviour
{
	public WSLobby _WSLobby;
	
	public GameObject Main;
	public GameObject FriendsBar;
	public GameObject LoginBar;
	public GameObject Switch;

	public GameObject _levelText;

	public GameObject _star1;
	public GameObject _star2;
	public GameObject _star3;
	
	public GameObject _BoostItem1;
	public GameObject _BoostItem2;
	public GameObject _BoostItem3;
	public GameObject _BoostItem4;
	
	public GameObject _ItemLcok1;
	public GameObject _ItemLcok2;
	public GameObject _ItemLcok3;
	public GameObject _ItemLcok4;
	
	public GameObject _itemUnLockLevel1;
	public GameObject _itemUnLockLevel2;
	public GameObject _itemUnLockLevel3;
	
	public GameObject _itemCost1;
	public GameObject _itemCost2;
	public GameObject _itemCost3;
	
	public GameObject _Add3CountText;
	public GameObject _Add3CountTextBg;

	/// <summary>
	/// One string per booster slot, sent as special_ball_1 to special_ball_4 in goGame: "0" when
	/// unused, otherwise the slot's item number as text ("1" for slot 0 up to "4" for slot 3).
	/// </summary>
	private string[] isitmeUse = new string[]{"0","0","0","0"};
	
	/// <summary>
	/// Set when a slide-in or slide-out starts and cleared in TweenComp, TweenCompClose or
	/// gameStartL, so a second tap during an animation can't start another tween.
	/// </summary>
	private bool isTween;
	
	/// <summary>
	/// One-based level number, so gameInfoObj is indexed with SelectLevel - 1; level 1 reads entry
	/// 0.
	/// </summary>
	private int SelectLevel;
	
	public GameObject ScoreMissionObj;
	public GameObject etcMissionObj;
	
	public GameObject MissionTest;
	public GameObject MissionTest_kr;
	
	public GameObject loginButtonObj;
	
	public LobbyTopUI _lobbyTopUI;
	public WS_RankingFriend _WS_RankingFriend;
	
	/// <summary>
	/// Moves boosters left for slot 4, loaded from the itemModel entry with index 4 and lowered at
	/// once when that booster is picked; the value is copied to c_gv.add3MoveForApp when it is
	/// loaded or spent.
	/// </summary>
	private int add3MoveCount = 0;
	
	/// <summary>
	/// Whether each booster slot responds to taps; ItemInit sets slots 1 to 3 on every showing and
	/// sets slot 4 only when it unlocks for a logged-in player.
	/// </summary>
	private bool isClick1 = false;
	private bool isClick2 = false;
	private bool isClick3 = false;
	private bool isClick4 = false;
	
	/// <summary>
	/// Whether slot 4 is picked in this popup; ClickBoostItem4 uses it to decide between picking
	/// and returning.
	/// </summary>
	private bool isItem4 = false;
	
	/// <summary>
	/// Coins set aside for boosters 1 to 3 at 2000, 3000 and 4000; for example Cross plus 5Move
	/// gives 6000, and the top bar shows coin minus this sum.
	/// </summary>
	private int useCoin = 0;
	
	public GameObject StartTuto;
	public GameObject Level5Tuto;
	public GameObject Level8Tuto;
	public GameObject Level13Tuto;
	
	/// <summary>
	/// When true, the level 2, 5, 8 and 13 tutorial steps are neither opened in TweenComp nor
	/// advanced by booster taps.
	/// </summary>
	public bool isSkip = false;
	
	public GameObject _unlockBg1;
	public GameObject _unlockBg2;
	public GameObject _unlockBg3;
	public GameObject _unlockBg4;
	
	public GameObject tTitle;
	public GameObject tSelectBoost;
	public GameObject tStartButton;
	public GameObject tStartButtonFrame;
	public GameObject tAddButton;

	public GameObject tTitle_kr;
	public GameObject tSelectBoost_kr;
	public GameObject tStartButton_kr;
	public GameObject tAddButton_kr;
	
	public GameObject _itemUnLockLevel1_kr;
	public GameObject _itemUnLockLevel2_kr;
	public GameObject _itemUnLockLevel3_kr;
	
	public GameObject CandyGuageUI;
	public GameObject CandyRefreshUI;
	public GameObject CandyText;
	public GameObject CandyGuage;

	public GameObject ObjFBLogin;	
	public GameObject reWardObj;
	public GameObject FriendObj;

	/// <summary>
	/// Refreshes the bonus candy of GAME_DEFINE.SELECT_LEVEL, which ShowPopup sets, so it is only
	/// meaningful while a popup is open.
	/// </summary>
	public void refreshCandyButton()
	{
		// A bonus-candy refresh costs 2 jewels. With fewer, the popup closes and the jewel shop is
		// queued, followed by this level popup, and the purchase is tagged as coming from the candy refresh.
		if(c_gv.myInfo.jewel < 2)
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);

			c_gv.Jewel_path = c_gv.Jewel_path_candyrefresh;
		}
		else
		{
			// The request carries the access token, the level id, a fixed device name and the app
			// version; the answer arrives through c_network.onCompleteCandyRefresh.
			Dictionary<string, string> _dicParam = new Dictionary<string, string>();
			_dicParam.Add("access_token", c_facebook.s_userAccessToken);
			_dicParam.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
			_dicParam.Add("device", "android");
			_dicParam.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

			c_network.setPost(DorteRia.Define.c_url.CANDY_REFRESH, _dicParam, c_network.TYPE_candy_refresh, false);
			c_network.onCompleteCandyRefresh += completeRefresh;
		}
	}

	/// <summary>
	/// Runs when the refresh request completes and removes itself from the event first, so one
	/// subscription is handled once.
	/// </summary>
	private void completeRefresh()
	{
		c_network.onCompleteCandyRefresh -= completeRefresh;
		
		// Taking the level out of PlayedCandyLevels makes initCandy treat it as not played, so the
		// gauge returns in place of the refresh button.
		if(c_gv.PlayedCandyLevels.IndexOf(GAME_DEFINE.SELECT_LEVEL) != -1)
		{
			c_gv.PlayedCandyLevels.Remove(GAME_DEFINE.SELECT_LEVEL);
		}
		// The map ball is found by its name "LevelBall" plus the level number; that object must
		// exist in the scene or GetComponent is called on null.
		GameObject.Find("LevelBall"+GAME_DEFINE.SELECT_LEVEL.ToString()).GetComponent<WS_LevelBall_X>().changeInitCandy();
		initCandy(GAME_DEFINE.SELECT_LEVEL);
	}

	/// <summary>
	/// Chooses between the candy gauge, the refresh button or neither for a level, and records the
	/// result in c_gv.is_CandyLevle as the text "true" or "false". Guests see neither. Levels
	/// listed in CandyLevels show the refresh button once they are in PlayedCandyLevels, and the
	/// gauge otherwise.
	/// </summary>
	private void initCandy(int __level)
	{
		if(c_gv.bLogin == false)
		{
			CandyGuageUI.SetActive(false);
			CandyRefreshUI.SetActive(false);
			c_gv.is_CandyLevle = "false";
			return;
		}

		bool bIsCandyLevle = false;

		for(int i = 0; i < c_gv.CandyLevels.Length; i++)
		{
			if(__level == c_gv.CandyLevels[i])
			{
				bIsCandyLevle = true;
				break;
			}
		}		

		if(bIsCandyLevle == true)
		{
			bool bPlayFlag = false;
			for(int i = 0; i < c_gv.PlayedCandyLevels.Count; i++)
			{
				if(__level == c_gv.PlayedCandyLevels[i])
				{
					bPlayFlag = true;
					break;
				}
			}
			
			if(bPlayFlag == true)
			{
				CandyGuageUI.SetActive(false);
				CandyRefreshUI.SetActive(true);
				c_gv.is_CandyLevle = "false";

			}
			else
			{
				CandyGuageUI.SetActive(true);
				CandyRefreshUI.SetActive(false);

				int iMax = 0;
				int iMin = 0;

				c_gv.is_CandyLevle = "true";

				// Finds the first goal tier above the player's candy count; the gauge runs from
				// the previous tier's goal (or 0 for the first) to that goal. Example: goals 10,
				// 30, 60 and 25 candies give i = 1, iMax 30 and iMin 10.
				for(int i = 0; i < c_xml.CandyGoalInfoObj.Count; i++)
				{
					if(c_gv.myCandyCount < int.Parse(c_xml.CandyGoalInfoObj[i]["goal_count"]))
					{
						iMax = int.Parse(c_xml.CandyGoalInfoObj[i]["goal_count"]);
						if(i > 0)
						{
							iMin =int.Parse(c_xml.CandyGoalInfoObj[i-1]["goal_count"]);
						}

						break;
					}
				}

				// Past the last goal no tier matches, so the last tier is shown full.
				if(iMax == 0 && c_xml.CandyGoalInfoObj.Count > 0)
				{
					int last = c_xml.CandyGoalInfoObj.Count - 1;
					iMax = int.Parse(c_xml.CandyGoalInfoObj[last]["goal_count"]);
					if(last > 0)
					{
						iMin = int.Parse(c_xml.CandyGoalInfoObj[last - 1]["goal_count"]);
					}
				}

				// Following that example, the text is "15 / 20" and the gauge scale is 0.75; Min
				// caps the count at iMax, so 80 candies past a last goal of 60 read "30 / 30" and
				// scale 1.
				CandyText.GetComponent<tk2dTextMesh>().text =(System.Math.Min(c_gv.myCandyCount, iMax)-iMin) +" / "+ (iMax - iMin); 
				float iGuage = (System.Math.Min(c_gv.myCandyCount, iMax)-iMin) / (float)(iMax - iMin); 
				// The gauge fills by scaling the sliced sprite on x only, so 0 is empty and 1 is
				// full width.
				CandyGuage.GetComponent<tk2dSlicedSprite>().scale = new Vector3(iGuage,1f,1f);
			}
		}
		else
		{
			c_gv.is_CandyLevle = "false";
			CandyGuageUI.SetActive(false);
			CandyRefreshUI.SetActive(false);
		}
	}

	void Start()
	{

	}

	void Update() {
    }

	/// <summary>
	/// Shows either the EasyFontTextMesh objects (for APP_COUNTY "Kr") or the tk2dTextMesh objects,
	/// never both, and fills the visible set from gameTextObj entries 13, 14, 16 and 17.
	/// </summary>
	private void initText()
	{
		if(c_gv.APP_COUNTY == "Kr")
		{
			tTitle.SetActive(false);
			tSelectBoost.SetActive(false);
			tStartButton.SetActive(false);
			tAddButton.SetActive(false);
			
			tTitle_kr.SetActive(true);
			tSelectBoost_kr.SetActive(true);
			tStartButton_kr.SetActive(true);
			tAddButton_kr.SetActive(true);
			
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"];
			tSelectBoost_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[14]["text"];
			tStartButton_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[16]["text"];
			tAddButton_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[17]["text"];
		}
		else
		{
			tTitle.SetActive(true);
			tSelectBoost.SetActive(true);
			tStartButton.SetActive(true);
			tAddButton.SetActive(true);
			
			tTitle_kr.SetActive(false);
			tSelectBoost_kr.SetActive(false);
			tStartButton_kr.SetActive(false);
			tAddButton_kr.SetActive(false);
			
			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"];
			tSelectBoost.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[14]["text"];
			tStartButton.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[16]["text"];
			tAddButton.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[17]["text"];
			
			// For these three country codes the add button text is drawn at 0.8 scale.
			if(c_gv.APP_COUNTY == "Ge" || c_gv.APP_COUNTY == "Fr" || c_gv.APP_COUNTY == "It")
			{
				tAddButton.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f,0.8f,0.8f);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the four booster slots on each showing. Slots unlock by comparing each item's
	/// unlock_level with the player's game_level, and the selections kept in the c_gv flags from an
	/// earlier popup are applied again, with useCoin rebuilt from zero.
	/// </summary>
	void ItemInit()
	{
		useCoin = 0;
		// Items are matched by their index field, not by array position, so the order of
		// c_gv.itemModel does not matter.
		for(int i = 0; i < c_gv.itemModel.Length; i++)
		{
			if(c_gv.itemModel[i].index == 1) //Cross
			{
				if(c_gv.itemModel[i].unlock_level <= c_gv.myInfo.game_level)
				{
					_ItemLcok1.SetActive(false);
					isClick1 = true;
					_itemCost1.SetActive(true);
					_itemUnLockLevel1.SetActive(false);
					_itemUnLockLevel1_kr.SetActive(false);
					_unlockBg1.SetActive(false);
				}
				else
				{
					isClick1 = false;
					_itemCost1.SetActive(false);

					if(c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel1.SetActive(false);
						_itemUnLockLevel1_kr.SetActive(true);
						// A locked slot shows text entry 13 followed by the unlock level, for
						// example that text plus " 7" when the item unlocks at level 7.
						_itemUnLockLevel1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();
					}
					else
					{
						_itemUnLockLevel1.SetActive(true);
						_itemUnLockLevel1_kr.SetActive(false);
						_itemUnLockLevel1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();

						if(c_gv.APP_COUNTY == "Fr" || c_gv.APP_COUNTY == "It")
						{
							_itemUnLockLevel1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f,0.8f,0.8f);
						}
					}

					_unlockBg1.SetActive(true);
				}
			}
			else if(c_gv.itemModel[i].index == 2) //Wild 
			{
				if(c_gv.itemModel[i].unlock_level <= c_gv.myInfo.game_level)
				{
					_ItemLcok2.SetActive(false);
					isClick2 = true;
					_itemCost2.SetActive(true);
					_itemUnLockLevel2.SetActive(false);
					_itemUnLockLevel2_kr.SetActive(false);
					_unlockBg2.SetActive(false);
				}
				else
				{
					isClick2 = false;
					_itemCost2.SetActive(false);

					if(c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel2.SetActive(false);
						_itemUnLockLevel2_kr.SetActive(true);
						_itemUnLockLevel2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();
					}
					else
					{
						_itemUnLockLevel2.SetActive(true);
						_itemUnLockLevel2_kr.SetActive(false);
						_itemUnLockLevel2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();

						if(c_gv.APP_COUNTY == "Fr" || c_gv.APP_COUNTY == "It")
						{
							_itemUnLockLevel2.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f,0.8f,0.8f);
						}
					}

					_unlockBg2.SetActive(true);
				}
			}
			else if(c_gv.itemModel[i].index == 3) //5Move
			{
				if(c_gv.itemModel[i].unlock_level <= c_gv.myInfo.game_level)
				{
					_ItemLcok3.SetActive(false);
					isClick3 = true;
					_itemCost3.SetActive(true);
					_itemUnLockLevel3.SetActive(false);
					_itemUnLockLevel3_kr.SetActive(false);
					_unlockBg3.SetActive(false);
				}
				else
				{
					isClick3 = false;
					_itemCost3.SetActive(false);

					if(c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel3.SetActive(false);
						_itemUnLockLevel3_kr.SetActive(true);
						_itemUnLockLevel3_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();
					}
					else
					{
						_itemUnLockLevel3.SetActive(true);
						_itemUnLockLevel3_kr.SetActive(false);
						_itemUnLockLevel3.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[13]["text"] + " " + c_gv.itemModel[i].unlock_level.ToString();

						if(c_gv.APP_COUNTY == "Fr" || c_gv.APP_COUNTY == "It")
						{
							_itemUnLockLevel3.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f,0.8f,0.8f);
						}
					}

					_unlockBg3.SetActive(true);
				}
			}
			else if(c_gv.itemModel[i].index == 4) //3Move
			{
				// Slot 4 also needs a login: guests past the unlock level still see the lock, and
				// below the unlock level this branch changes nothing at all.
				if(c_gv.itemModel[i].unlock_level <= c_gv.myInfo.game_level)
				{
					if(c_gv.bLogin)
					{
						_ItemLcok4.SetActive(false);
						add3MoveCount = c_gv.itemModel[i].leftCount;

						c_gv.add3MoveForApp = add3MoveCount;

						_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
						
						isClick4 = true;
						_unlockBg4.SetActive(false);
					}
					else
					{
						_ItemLcok4.SetActive(true);
						_Add3CountTextBg.SetActive(false);
						_unlockBg4.SetActive(true);
					}
				}
			}
		}
		
		
		// Each coin booster still selected adds its price back into useCoin, so its cost is
		// counted again on this showing.
		if(c_gv.isSelectedCrossItem == true)
		{
			useCoin += 2000;
			
			_BoostItem1.SetActive(true);
			
			isitmeUse[0] = "1";
			
			GameDefine._isAddCrossItem = true;
		}
		else
		{
			_BoostItem1.SetActive(false);
			
			isitmeUse[0] = "0";
			
			GameDefine._isAddCrossItem = false;
		}
		
		if(c_gv.isSelectedWildItem == true)
		{
			useCoin += 3000;
			
			_BoostItem2.SetActive(true);
			
			isitmeUse[1] = "2";
			
			GameDefine._isAddWildItem = true;
		}
		else
		{
			_BoostItem2.SetActive(false);
			
			isitmeUse[1] = "0";
			
			GameDefine._isAddWildItem = false;
		}
		
		
		if(c_gv.isSelected5MoveItem == true)
		{
			useCoin += 4000;
			
			_BoostItem3.SetActive(true);
			
			isitmeUse[2] = "3";
			
			GameDefine._isAdd5Moves = true;
		}
		else
		{
			_BoostItem3.SetActive(false);
			
			isitmeUse[2] = "0";
			
			GameDefine._isAdd5Moves = false;
		}
		
		// A slot 4 selection takes one move from the count right away; with none left, the global
		// selection is cleared so it does not carry over again.
		if(c_gv.isSelected3MoveItem == true) 
		{
			if(add3MoveCount > 0)
			{
				isItem4 = true;
				
				_BoostItem4.SetActive(true);
				
				isitmeUse[3] = "4";
				
				add3MoveCount--;
				
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
				
				GameDefine._isAddSocial3MoveItem = true;

				c_gv.add3MoveForApp = add3MoveCount;
			}
			else
			{
				isItem4 = false;
				
				_BoostItem4.SetActive(false);
				
				GameDefine._isAddSocial3MoveItem = false;
				
				c_gv.isSelected3MoveItem = false;
				
				isitmeUse[3] = "0";
				
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
			}
		}
		else
		{
			isItem4 = false;
			
			_BoostItem4.SetActive(false);
			
			GameDefine._isAddSocial3MoveItem = false;
			
			isitmeUse[3] = "0";
			
			_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
		}
		
		// If the boosters taken together cost more than the player has, all three coin boosters
		// are dropped at once; slot 4 stays because it uses its count and not coins. Example: 5000
		// coins against Cross, Wild and 5Move (9000) clears all three, while Cross and Wild alone
		// (5000) leave 0 on the top bar.
		if(useCoin > c_gv.myInfo.coin)
		{
			c_gv.isSelectedCrossItem = false;
			c_gv.isSelectedWildItem = false;
			c_gv.isSelected5MoveItem = false;
			
			_BoostItem1.SetActive(false);
			isitmeUse[0] = "0";
			GameDefine._isAddCrossItem = false;
			
			_BoostItem2.SetActive(false);
			isitmeUse[1] = "0";
			GameDefine._isAddWildItem = false;
			
			_BoostItem3.SetActive(false);
			isitmeUse[2] = "0";
			GameDefine._isAdd5Moves = false;
			
			useCoin = 0;
		}
		else
		{
			_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
		}
	}
	
	/// <summary>
	/// Sets the stars, the friend list or login button, and the mission display for SelectLevel,
	/// which must already be set.
	/// </summary>
	void LevelPopupInit()
	{
		_star1.SetActive(false);
		_star2.SetActive(false);
		_star3.SetActive(false);
		
		if(c_gv.bLogin == true)
		{
			loginButtonObj.SetActive(false);

			_WS_RankingFriend.SetFriendsList(SelectLevel);
		}
		else
		{
			loginButtonObj.SetActive(true);
		}
		
		// A level below the player's game_level has been passed, so its saved star count from
		// getUserLevelStarPoint decides how many stars show; any value other than 1 to 3 shows
		// none.
		if(c_gv.myInfo.game_level > SelectLevel)
		{
			int starPoint = c_xml.getUserLevelStarPoint(SelectLevel);
			
			if(starPoint == 1) { _star1.SetActive(true); }
			if(starPoint == 2) { _star1.SetActive(true); _star2.SetActive(true); }
			if(starPoint == 3) { _star1.SetActive(true); _star2.SetActive(true); _star3.SetActive(true); }
		}
		
		// The mission field is compared as text with each MISSION_TYPE constant. These are
		// separate checks, so a value matching no type leaves the mission objects as an earlier
		// showing left them.
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_SCORE.ToString())
		{
			ScoreMissionObj.SetActive(true);
			etcMissionObj.SetActive(false);

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				// The score goal is star_point_1 of the level, shown with commas by
				// c_util.SetCommaText, inside a sentence chosen by APP_COUNTY.
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + "점을 달성하세요!";
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);

				if(c_gv.APP_COUNTY == "Fr")
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Marquez " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " points!";
				}
				else if(c_gv.APP_COUNTY == "Du")
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Scoor " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " punten!";
				}
				else if(c_gv.APP_COUNTY == "Ge")
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Erziele " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " Punkte!";
				}
				else if(c_gv.APP_COUNTY == "It")
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Ottieni " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " punti!";
				}
				else if(c_gv.APP_COUNTY == "Nr")
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Ta " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " poeng!";
				}
				else
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Score " + c_util.SetCommaText(int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"])) + " points!";
				}
			}
		}
		
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_TILE.ToString())
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			// Non-score missions show an icon on etcMissionObj by sprite name, with the matching
			// mission text taken from gameTextObj.
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("mud_1");

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[8]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[8]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_BRINGDOWN.ToString())
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("B08");

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[10]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[10]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_COLLECT.ToString())
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("B01");

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[12]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[12]["text"];

				if(c_gv.APP_COUNTY == "Fr")
				{
					// For "Fr" the collect mission text is drawn at 0.7 scale.
					MissionTest.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f,0.7f,0.7f);
				}
			}
		}
		
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_SPLASH.ToString())
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("splash_normal");

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[11]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[11]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[SelectLevel - 1]["mission"] == GameDefine.MISSION_TYPE_BOSS.ToString())
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("Icon_Boss");

			if(c_gv.APP_COUNTY == "Kr")
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[9]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[9]["text"];
			}
		}
	}
	
	/// <summary>
	/// Opens the popup for a level; the call is ignored while a slide runs, though c_gv.bShowPopup
	/// is set before that check.
	/// </summary>
	public void ShowPopup(int _levlel)
	{
		c_gv.bShowPopup = true;
		
		if(isTween == true) { return; }

		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		}
		
		_WSLobby.BlockAlpha.SetActive(true);
		
		// ItemInit, initText and initCandy do not read SelectLevel (initCandy takes the level as
		// an argument), so they can run before it is assigned.
		ItemInit();
		initText();
		initCandy(_levlel);

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LEVELINFO;
		
		// Both level fields must be set before LevelPopupInit, which indexes by SelectLevel, and
		// before any candy refresh or level start, which read GAME_DEFINE.SELECT_LEVEL.
		SelectLevel = _levlel;
		GAME_DEFINE.SELECT_LEVEL = _levlel;
		
		Switch.SetActive(true);
		
		LevelPopupInit();
		
		isTween = true;
		
		// The panel starts 900 units above its rest position and drops to 0 over 0.5 s; its
		// OnComplete, TweenComp, is the only place the opening clears isTween.
		Main.transform.localPosition = new Vector3(0.0f, 900.0f, -50.4f);

		if(c_gv.bLogin)
		{
			FriendObj.SetActive(true);
			ObjFBLogin.SetActive(false);
		}
		else
		{
			FriendObj.SetActive(false);
			ObjFBLogin.SetActive(true);
			
			if(c_gv.isFBLogin == true)
				reWardObj.SetActive(false);
			else
				reWardObj.SetActive(false);
		}
		

		// Only the bar that matches the login state is used: it starts 400 units below and, after
		// a 0.5 s delay, slides up once the main panel has landed.
		if(c_gv.bLogin == true)
		{
			FriendsBar.transform.localPosition = new Vector3(320.0f, -400.0f, -50.4f);
		}
		else
		{
			LoginBar.transform.localPosition = new Vector3(0.0f, -400.0f, -50.4f);
		}
		
		_levelText.GetComponent<tk2dTextMesh>().text = _levlel.ToString();
		
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0.0f, 0.0f, -50.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
		
		if(c_gv.bLogin == true)
		{
			HOTween.To(FriendsBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(320.0f, 0.0f, -50.4f)).Ease(EaseType.EaseOutExpo).Delay(0.5f));
		}
		else
		{
			HOTween.To(LoginBar.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0.0f, 0.0f, -50.4f)).Ease(EaseType.EaseOutExpo).Delay(0.5f));
		}
		
		// A short squash and stretch: the panel goes to 1.05 by 0.95 at 0.3 s and back at 0.4 s,
		// and the bar bounces at 0.8 s and 0.9 s.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1.0f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		
		if(c_gv.bLogin == true)
		{
			HOTween.To(FriendsBar.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.05f, 1.0f)).Ease(EaseType.EaseOutCirc).Delay(0.8f));
			HOTween.To(FriendsBar.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseInBack).Delay(0.9f));
		}
		else
		{
			HOTween.To(LoginBar.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.05f, 1.0f)).Ease(EaseType.EaseOutCirc).Delay(0.8f));
			HOTween.To(LoginBar.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseInBack).Delay(0.9f));
		}
	}
	
	/// <summary>
	/// Runs when the opening slide ends. It may show one of the tutorials, starts the start-button
	/// pulse, and only then lets the buttons respond again.
	/// </summary>
	public void TweenComp()
	{
		// The start tutorial shows whenever a level 2 player opens their current level, with no
		// stored once-only flag.
		if(c_gv.myInfo.game_level == 2 && SelectLevel == c_gv.myInfo.game_level && isSkip == false)
		{
			StartTuto.SetActive(true);
			_WSLobby._TutorialSkipButton.SetActive(true);
		}
		
		if(c_gv.isOfflineLogin == false)
		{
			if(c_gv.bLogin == true)
			{
				// The booster tutorials at levels 5, 8 and 13 need the player to afford that
				// booster after the coins already set aside (2000, 3000, 4000), and each shows
				// once, tracked by a c_data flag that is set as it opens.
				if(c_gv.myInfo.game_level == 5 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 2000) && isSkip == false)
				{
					if(c_data.getTuto5() == 0)
					{
						c_data.setTuto5();
						Level5Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}

				}
				
				if(c_gv.myInfo.game_level == 8 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 3000) && isSkip == false)
				{
					if(c_data.getTuto8() == 0)
					{
						c_data.setTuto8();
						Level8Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}

				}
				
				if(c_gv.myInfo.game_level == 13 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 4000) && isSkip == false)
				{
					if(c_data.getTuto13() == 0)
					{
						c_data.setTuto13();
						Level13Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}

				}
			}
			else
			{
				// Guests use a separate set of once-only flags, so a tutorial seen as a guest can
				// show again after logging in. No tutorial past level 2 shows during an offline
				// login.
				if(c_gv.myInfo.game_level == 5 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 2000) && isSkip == false)
				{
					if(c_data.getTuto5_guest() == 0)
					{
						c_data.setTuto5_guest();
						Level5Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}
				}
				
				if(c_gv.myInfo.game_level == 8 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 3000) && isSkip == false)
				{
					if(c_data.getTuto8_guest() == 0)
					{
						c_data.setTuto8_guest();
						Level8Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}
				}
				
				if(c_gv.myInfo.game_level == 13 && SelectLevel == c_gv.myInfo.game_level && (c_gv.myInfo.coin - useCoin >= 4000) && isSkip == false)
				{
					if(c_data.getTuto13_guest() == 0)
					{
						c_data.setTuto13_guest();
						Level13Tuto.SetActive(true);
						_WSLobby._TutorialSkipButton.SetActive(true);
					}
				}
			}
		}
		
		// The start button frame pulses in an endless yoyo loop, growing 7 percent from its
		// current scale; a pulse still running from an earlier showing is kept.
		if(!HOTween.IsTweening(tStartButtonFrame.transform))
			HOTween.To(tStartButtonFrame.transform, 0.7f, new TweenParms().Prop("localScale", tStartButtonFrame.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue,LoopType.Yoyo));
		
		// Cleared last so no button can act while a tutorial is still being set up.
		isTween = false;
	}
	
	/// <summary>
	/// Slides the popup away without starting the level. The booster choices stay in the c_gv
	/// flags, so ItemInit applies them again next time, and the top bar goes back to the full coin
	/// count because nothing was spent.
	/// </summary>
	public void CloseButton()
	{
		if(isTween == true) { return; }

		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		}
		
		isTween = true;
		
		if(c_gv.myInfo.game_level == 2 && SelectLevel == c_gv.myInfo.game_level)
		{
			StartTuto.SetActive(false);
			c_facebook.AppEvent_Launch("20. Tutorial : Lobby 2 Finished", 0);
		}
		
		// Removes the preview of set-aside coins that ItemInit and the booster taps put on the top
		// bar.
		_lobbyTopUI.SetCoinText((int)c_gv.myInfo.coin);
		
		// The panel rises 900 units and the bar drops 900 units over 0.3 s, and TweenCompClose
		// finishes the close.
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0.0f, 900.0f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
		
		if(c_gv.bLogin == true)
		{
			HOTween.To(FriendsBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320.0f, -900.0f, -50.4f)).Ease(EaseType.EaseInCirc));
		}
		else
		{
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0.0f, -900.0f, -50.4f)).Ease(EaseType.EaseInCirc));
		}
	}
	
	/// <summary>
	/// Callers that queue further popups call CloseButton and then add to POPUP_MANAGER, so the
	/// blocker and bShowPopup stay on while that list is not empty.
	/// </summary>
	public void TweenCompClose()
	{
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			c_gv.bShowPopup = false;
			_WSLobby.BlockAlpha.SetActive(false);
		}
		
		POPUP_DEFINE.POPUP_STATE = 0;
		
		isTween = false;
		
		Switch.SetActive(false);
	}
	
	/// <summary>
	/// Slides the popup out like CloseButton, but finishes in gameStartL, which goes on to the
	/// level. It also hides the level 2 tutorial and its skip button.
	/// </summary>
	public void LevelStart()
	{
		if(isTween == true) { return; }
		
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		}
		
		StartTuto.SetActive(false);
		_WSLobby._TutorialSkipButton.SetActive(false);
		isTween = true;
		
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0.0f, 900.0f, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(gameStartL));
		
		if(c_gv.bLogin == true)
		{
			HOTween.To(FriendsBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(320.0f, -900.0f, -50.4f)).Ease(EaseType.EaseInCirc));
		}
		else
		{
			HOTween.To(LoginBar.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0.0f, -900.0f, -50.4f)).Ease(EaseType.EaseInCirc));
		}
	}
	
	/// <summary>
	/// Resets the popup state like TweenCompClose, but keeps BlockAlpha and bShowPopup on while the
	/// level loads, and stops this component's coroutines before leaving.
	/// </summary>
	private void gameStartL()
	{
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
		
		StopAllCoroutines();

		goGame(SelectLevel);
	}
	
	/// <summary>
	/// Starts the level: it shows the loading image, uses a heart unless the one-day unlimited
	/// hearts flag is set, saves a local play record, and posts the start request to an address
	/// picked by login state.
	/// </summary>
	private void goGame(int _level)
	{
		Loading.instance.ShowLoadingImage();
		
		GAME_DEFINE.SELECT_LEVEL = _level;

		if(c_gv.ONEDAY_UNLIMITE_HEART == false)
		{
			_WSLobby._HeartManager.UseHeart();
		}

		// The item choices and level id are put into JSON through the c_synchronize component on
		// the "SyncManager" object, encrypted with c_Encrypted_3DES under c_gv.NETWORK_KEY, and
		// sent as decrypt_param next to the same values in plain fields.
		Dictionary<string, string> _tParam = new Dictionary<string, string>();
		_tParam.Add("special_ball_1", isitmeUse[0]);
		_tParam.Add("special_ball_2", isitmeUse[1]);
		_tParam.Add("special_ball_3", isitmeUse[2]);
		_tParam.Add("special_ball_4", isitmeUse[3]);
		_tParam.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
		
		string _sJson = GameObject.Find("SyncManager").GetComponent<c_synchronize>().MakeJson(_tParam);
		
		Dictionary<string, string> _dicParam = new Dictionary<string, string>();
		_dicParam.Add("decrypt_param", DorteRia.Encrypt.c_Encrypted_3DES.EncryptString(_sJson, false, c_gv.NETWORK_KEY));
		_dicParam.Add("signed_key", c_gv.NETWORK_KEY_OR);
		
		_dicParam.Add("special_ball_1", isitmeUse[0]);
		_dicParam.Add("special_ball_2", isitmeUse[1]);
		_dicParam.Add("special_ball_3", isitmeUse[2]);
		_dicParam.Add("special_ball_4", isitmeUse[3]);
		_dicParam.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
		_dicParam.Add("device", "android");
		_dicParam.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

		// A local play record with the level id as a ushort is queued through LocalSaveObj before
		// the request is posted.
		localPacketGamePlay reservation = new localPacketGamePlay();
		
		reservation.ver = 133;
		reservation.gid = (ushort)GAME_DEFINE.SELECT_LEVEL;
		
		c_xml.LocalSaveObj.ReservationLocalPacketData(reservation);
		
		if(c_gv.bLogin)
		{
			// For a logged-in player the shared item count for index 4 is lowered here, so the
			// next ItemInit loads the reduced leftCount.
			if(c_gv.isSelected3MoveItem == true)
			{
				for(int i = 0; i < c_gv.itemModel.Length; i++)
				{
					if(c_gv.itemModel[i].index == 4)
					{
						c_gv.itemModel[i].leftCount--;
					}
				}
			}

			_dicParam.Add("access_token", c_facebook.s_userAccessToken);
			c_network.setPost(DorteRia.Define.c_url.GAME_PLAY, _dicParam, c_network.TYPE_level_start, false);
		}
		else
		{
			// Guests are identified by unique_id and ccid; guests with isFBLogin set also send
			// their guest uid and use the same GAME_PLAY address as logged-in players.
			_dicParam.Add("unique_id", c_gv.sUnique_id);
			_dicParam.Add("ccid", c_gv.sCid);
			
			if(c_gv.isFBLogin == false)
			{
				c_network.setPost(DorteRia.Define.c_url.GAME_PLAY_NF, _dicParam,  c_network.TYPE_game_start, false);
			}
			else
			{
				_dicParam.Add("uid", c_gv.sGuest_uid);
				c_network.setPost(DorteRia.Define.c_url.GAME_PLAY, _dicParam, c_network.TYPE_level_start, false);
			}
		}
	}
	
	/// <summary>
	/// Toggles the Cross booster at 2000 coins. During an offline login or with no network, the
	/// popup closes and queues the level popup followed by the no-internet popup, so this level
	/// popup follows it in the queue.
	/// </summary>
	public void ClickBoostItem1()
	{
		if(isTween == true) { return; }
		if(isClick1 == false) { return; }
		
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		
		if(c_gv.isOfflineLogin == true)
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else
			{
				// Unselecting gives the 2000 back to useCoin and refreshes the top bar preview.
				if(c_gv.isSelectedCrossItem == true)
				{
					c_gv.isSelectedCrossItem = false;
					
					_BoostItem1.SetActive(false);
					
					useCoin -= 2000;
					
					_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
					
					GameDefine._isAddCrossItem = false;
					
					isitmeUse[0] = "0";
				}
				else
				{
					// Selecting needs 2000 coins on hand and the total set aside to stay within
					// the coin count. Example: 4500 coins with Wild already taken (3000) brings
					// useCoin to 5000, more than 4500, so the coin shop is queued instead.
					if(c_gv.myInfo.coin >= 2000)
					{
						useCoin += 2000;
						
						if((int)c_gv.myInfo.coin - useCoin < 0)
						{
							CloseButton();
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
						}
						else
						{
							c_gv.isSelectedCrossItem = true;
							
							_BoostItem1.SetActive(true);
							
							_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
							
							isitmeUse[0] = "1";
							
							GameDefine._isAddCrossItem = true;

							// Taking Cross during the level 5 tutorial closes that step, logs it
							// through c_facebook.AppEvent_Launch, and shows the start tutorial
							// next.
							if(c_gv.myInfo.game_level == 5 && SelectLevel == c_gv.myInfo.game_level && isSkip == false)
							{
								if(Level5Tuto.activeSelf == true)
								{
									Level5Tuto.SetActive(false);
									
									c_facebook.AppEvent_Launch("25. Tutorial : Booster 1 Finished", 0);
									
									StartTuto.SetActive(true);
								}
							}
						}
					}
					else
					{
						CloseButton();
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Toggles the Wild booster at 3000 coins, in the same way as ClickBoostItem1, marking slot 1
	/// with "2" and advancing the level 8 tutorial.
	/// </summary>
	public void ClickBoostItem2()
	{
		if(isTween == true) { return; }
		if(isClick2 == false) { return; }
		
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		
		if(c_gv.isOfflineLogin == true)
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else
			{
				if(c_gv.isSelectedWildItem == true)
				{
					c_gv.isSelectedWildItem = false;
					
					_BoostItem2.SetActive(false);
					
					useCoin -= 3000;
					
					_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
					
					isitmeUse[1] = "0";
					
					GameDefine._isAddWildItem = false;
				}
				else
				{
					if(c_gv.myInfo.coin >= 3000)
					{
						useCoin += 3000;
						
						// Example: 5000 coins with Cross taken (2000) brings useCoin to 5000,
						// which leaves 0, so Wild is taken and the top bar shows 0.
						if((int)c_gv.myInfo.coin - useCoin < 0)
						{
							CloseButton();
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
						}
						else
						{
							c_gv.isSelectedWildItem = true;
							
							_BoostItem2.SetActive(true);
							
							_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
							
							isitmeUse[1] = "2";
							
							GameDefine._isAddWildItem = true;

							if(c_gv.myInfo.game_level == 8 && SelectLevel == c_gv.myInfo.game_level && isSkip == false)
							{
								if(Level8Tuto.activeSelf == true)
								{
									Level8Tuto.SetActive(false);
									
									c_facebook.AppEvent_Launch("29. Tutorial : Booster 2 Finished", 0);
									
									StartTuto.SetActive(true);
								}
							}
						}
					}
					else
					{
						CloseButton();
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Toggles the 5Move booster at 4000 coins, in the same way as ClickBoostItem1, marking slot 2
	/// with "3" and advancing the level 13 tutorial.
	/// </summary>
	public void ClickBoostItem3()
	{
		if(isTween == true) { return; }
		if(isClick3 == false) { return; }
		
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		
		if(c_gv.isOfflineLogin == true)
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else
			{
				if(c_gv.isSelected5MoveItem == true)
				{
					c_gv.isSelected5MoveItem = false;
					
					_BoostItem3.SetActive(false);
					
					useCoin -= 4000;
					
					_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
					
					isitmeUse[2] = "0";
					
					GameDefine._isAdd5Moves = false;
				}
				else
				{
					if(c_gv.myInfo.coin >= 4000)
					{
						useCoin += 4000;
						
						if((int)c_gv.myInfo.coin - useCoin < 0)
						{
							CloseButton();
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
							POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
						}
						else
						{
							c_gv.isSelected5MoveItem = true;
							
							_BoostItem3.SetActive(true);
							
							_lobbyTopUI.SetCoinText(((int)c_gv.myInfo.coin - useCoin));
							
							isitmeUse[2] = "3";
							
							GameDefine._isAdd5Moves = true;

							if(c_gv.myInfo.game_level == 13 && SelectLevel == c_gv.myInfo.game_level && isSkip == false)
							{
								if(Level13Tuto.activeSelf == true)
								{
									Level13Tuto.SetActive(false);
									
									c_facebook.AppEvent_Launch("39. Tutorial : Booster 3 Finished", 0);
									
									StartTuto.SetActive(true);
								}
							}
						}
					}
					else
					{
						CloseButton();
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Toggles the slot 4 booster, which spends from add3MoveCount and not from coins: picking
	/// takes one move and returning gives it back.
	/// </summary>
	public void ClickBoostItem4()
	{
		if(isTween == true) { return; }
		if(isClick4 == false) { return; }
		
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
		
		if(c_gv.isOfflineLogin == true)
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else
			{
				// With moves left, isItem4 decides whether this tap picks or returns the booster.
				if(add3MoveCount > 0)
				{
					if(isItem4 == true)
					{
						c_gv.isSelected3MoveItem = false;
						
						GameDefine._isAddSocial3MoveItem = false;
						
						isItem4 = false;
						
						_BoostItem4.SetActive(false);
						
						add3MoveCount++;
						
						isitmeUse[3] = "0";
						
						_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
					}
					else
					{
						c_gv.isSelected3MoveItem = true;
						
						GameDefine._isAddSocial3MoveItem = true;
						
						isItem4 = true;
						
						_BoostItem4.SetActive(true);
						
						isitmeUse[3] = "4";
						
						add3MoveCount--;
						
						_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();

						c_gv.add3MoveForApp = add3MoveCount;
					}
				}
				else
				{
					// With none left, a selected booster (which took the last move) is returned
					// and the count goes from 0 back to 1; otherwise the popup closes and the
					// ask-for-moves popup is queued after this one.
					if(c_gv.isSelected3MoveItem == true)
					{
						c_gv.isSelected3MoveItem = false;
						
						GameDefine._isAddSocial3MoveItem = false;
						
						add3MoveCount++;
						
						isItem4 = false;
						
						_BoostItem4.SetActive(false);
						
						isitmeUse[3] = "0";
						
						_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
					}
					else
					{
						CloseButton();
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
						POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORMOVES);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the click sound when effects are on; nothing else happens in this handler.
	/// </summary>
	public void ClickFaceBookLogin()
	{
		if(c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONBUTTONCLICK);
		}
	}
}
