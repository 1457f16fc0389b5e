/*
 * Runs the pre-level popup. It shows the level number, earned stars, the mission, localized
 * labels, four boost slots and a candy gauge, then slides the panels in with HOTween. ShowPopup
 * fills the popup in this order: ItemInit, initText, initCandy, then LevelPopupInit after the
 * chosen level is stored globally, and finally the entry tweens. The isTween flag is set when any
 * slide starts and cleared in its completion callback; entry, exit and boost handlers return early
 * while it is set. Boost choices live in four places that the click handlers keep in step: the
 * global selection flags, the GameDefine flags, the isitmeUse codes and the useCoin total.
 * LevelStart ends in goGame, which spends a heart and posts the start request with those codes.
 */
using UnityEngine;
using System.Collections.Generic;

using DorteRia.Global;
using DorteRia.Util;
using DorteRia.Networks;
using DorteRia.Data;
using DorteRia.Encrypt;
using DorteRia.Define;

using Holoville.HOTween;
using Holoville.HOTween.Core;


using System;

public class InGameLevelInfoPopup : MonoBehaviour
{
	
	public Game _game;
	
	public GameObject Main;
	public GameObject FriendsBar;
	public GameObject LoginBar;
	public GameObject FriendObj;
	public GameObject ObjFBLogin; 
	public GameObject reWardObj;
	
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
	
	public GameObject _Add3CountText;
	public GameObject _Add3CountTextBg;

	/// <summary>
	/// Guards against overlapping slides. ShowPopup, the exit paths, LevelStart and the boost
	/// clicks return early while it is true. It is cleared in TweenComp, TweenCompClose1,
	/// TweenCompClose or gameStartL.
	/// </summary>
	private bool isTween;
	/// <summary>
	/// Level this popup was opened for. ShowPopup stores it after initCandy has run. LevelPopupInit
	/// and gameStartL read it.
	/// </summary>
	private int SelectLevel;
	
	public GameObject ScoreMissionObj;
	public GameObject etcMissionObj; 
	
	public GameObject MissionTest;
	public GameObject MissionTest_kr;
	
	public GameObject loginButtonObj;
	
	public GameObject buttonStart;
	public Coin_UI _Coin_UI;
	public Jewel_UI _Jewel_UI;
	public WS_RankingFriend  _WS_RankingFriend;
	
		
	/// <summary>
	/// One code per boost slot, sent as special_ball_1 to special_ball_4 by goGame. A slot holds
	/// "0" when unselected, otherwise its own code "1" to "4".
	/// </summary>
	string[] isitmeUse = {"0","0","0","0"};

	/// <summary>
	/// Uses of the fourth boost still available as displayed. ItemInit loads it from itemModel
	/// leftCount, and it is lowered locally while the boost is selected, so the shown number
	/// already excludes the pending use. The stored leftCount is only reduced in goGame.
	/// </summary>
	int add3MoveCount = 0;
	
	
	/// <summary>
	/// Set true by ItemInit when the matching slot is unlocked at the player's level; for slot 4
	/// this also needs a login. The click handlers ignore taps while their flag is false.
	/// </summary>
	bool isClick1 = false;
	bool isClick2 = false;
	bool isClick3 = false;
	bool isClick4 = false; 
	
	/// <summary>
	/// Whether the fourth boost is selected in this popup. Kept equal to
	/// GlobalVariable.c_gv.isSelected3MoveItem by ItemInit and ClickBoostItem4.
	/// </summary>
	private bool isItem4 = false;
	
	public GameObject _itemUnLockLevel1;
	public GameObject _itemUnLockLevel2;
	public GameObject _itemUnLockLevel3;

	public GameObject _itemCost1;
	public GameObject _itemCost2;
	public GameObject _itemCost3;
	
	
	public GameObject _unlockBg1;
	public GameObject _unlockBg2;
	public GameObject _unlockBg3;
	public GameObject _unlockBg4;

	public GameObject tTitle;
	public GameObject tSelectBoost;
	public GameObject tStartButton;
	public GameObject tAddButton;
	
	public GameObject tTitle_kr;
	public GameObject tSelectBoost_kr;
	public GameObject tStartButton_kr;
	public GameObject tAddButton_kr;
	
	public GameObject _itemUnLockLevel1_kr;
	public GameObject _itemUnLockLevel2_kr;
	public GameObject _itemUnLockLevel3_kr;
	
	/// <summary>
	/// Sum of the prices of the selected coin boosts: 2000, 3000 and 4000 for slots 1 to 3. Coins
	/// are not deducted here; the coin display shows balance minus this total as a preview.
	/// </summary>
	private int useCoin = 0;
	
	public GameObject CandyGuageUI;
	public GameObject CandyRefreshUI;
	public GameObject CandyText;
	public GameObject CandyGuage;
	
	/// <summary>
	/// Restores a candy level so its gauge can be played again. With fewer than 2 jewels it closes
	/// the popup, queues the level-info and jewel-shop popups and records the jewel path for the
	/// refresh. Otherwise it posts the refresh request and subscribes completeRefresh. Each
	/// successful tap adds one more subscription.
	/// </summary>
	public void refreshCandyButton()
	{
		if( GlobalVariable.c_gv.myInfo.jewel < 2 )
		{
			
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_JEWLESHOP );
			GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_candyrefresh;
			return;
		}
		
		System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
		dic.Add("access_token", c_facebook.s_userAccessToken );
		dic.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString() );
		dic.Add("device", "android" );
		dic.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString() );
		
		c_network.setPost(c_url.CANDY_REFRESH ,dic , c_network.TYPE_candy_refresh);
		c_network.onCompleteCandyRefresh += completeRefresh;
	}
	
	/// <summary>
	/// Unsubscribes itself so it runs once per subscription. It then drops the level from the
	/// played list and rebuilds the candy UI, so the gauge replaces the refresh button.
	/// </summary>
	private void completeRefresh()
	{
		c_network.onCompleteCandyRefresh -= completeRefresh;
		
		// List.Remove deletes only the first match, so a level listed twice would still count as
		// played.
		if( GlobalVariable.c_gv.PlayedCandyLevels.IndexOf( GAME_DEFINE.SELECT_LEVEL ) != -1 )
		{
			GlobalVariable.c_gv.PlayedCandyLevels.Remove( GAME_DEFINE.SELECT_LEVEL );
		}
		initCandy(GAME_DEFINE.SELECT_LEVEL);
	}

	
	
	/// <summary>
	/// Chooses one of three states for the candy area: hidden, gauge or refresh button. It also
	/// sets is_CandyLevle to the string "true" only in the gauge state. A guest always gets the
	/// hidden state.
	/// </summary>
	private void initCandy( int __level )
	{
		if( GlobalVariable.c_gv.bLogin == false )
		{
			CandyGuageUI.SetActive(false);
			CandyRefreshUI.SetActive(false);
			GlobalVariable.c_gv.is_CandyLevle = "false";
			return;
		}	
		
		bool isCandyLevel = false;
		
		// Linear scan of the configured candy levels; any match makes this a candy level.
		for( int i = 0 ; i < GlobalVariable.c_gv.CandyLevels.Length ; i++ )
		{
			if( __level == GlobalVariable.c_gv.CandyLevels[i] )
			{
				isCandyLevel = true;
				break;
			}
		}
		
		if( isCandyLevel )
		{
			bool isPlayed = false;
			
			for( int i = 0 ; i < GlobalVariable.c_gv.PlayedCandyLevels.Count ; i++ )
			{
				if( __level == GlobalVariable.c_gv.PlayedCandyLevels[i] )
				{
					isPlayed = true;
					break;
				}
			}
			
			
			// A candy level already played shows the refresh button instead of the gauge and is
			// not counted as a candy level for is_CandyLevle.
			if( isPlayed )
			{
				CandyGuageUI.SetActive(false);
				CandyRefreshUI.SetActive(true);
				GlobalVariable.c_gv.is_CandyLevle = "false";
			}
			else
			{
				CandyGuageUI.SetActive(true);
				CandyRefreshUI.SetActive(false);

				int maxCount = 0;
				int minCount = 0;

				GlobalVariable.c_gv.is_CandyLevle = "true";
				
				// Finds the first goal tier whose goal_count is strictly above the player's candy
				// count. That goal becomes maxCount and the previous goal becomes minCount, or 0
				// for the first tier. Example: goals 10, 30, 60 and count 35 give max 60 and min
				// 30.
				for( int i = 0 ; i < c_xml.CandyGoalInfoObj.Count ; i++ )
				{
					if( GlobalVariable.c_gv.myCandyCount < int.Parse( c_xml.CandyGoalInfoObj[i]["goal_count"] ) )
					{
						maxCount =  int.Parse( c_xml.CandyGoalInfoObj[i]["goal_count"] );
						if( i > 0 )
						{
							minCount = int.Parse( c_xml.CandyGoalInfoObj[i - 1]["goal_count"] );
						}
						
						break;
					}
				}
				
				// When the count has reached every goal, the loop leaves maxCount at 0, so the
				// last tier is used. Example: goals 10, 30, 60 and count 70 give max 60 and min
				// 30.
				if( maxCount == 0 && c_xml.CandyGoalInfoObj.Count > 0 )
				{
					int last = c_xml.CandyGoalInfoObj.Count - 1;
					maxCount = int.Parse( c_xml.CandyGoalInfoObj[last]["goal_count"] );
					if( last > 0 )
					{
						minCount = int.Parse( c_xml.CandyGoalInfoObj[last - 1]["goal_count"] );
					}
				}
				
				// Progress within the current tier, capped at the tier size. Example: count 35 in
				// tier 30 to 60 shows "5 / 30". Count 70 is capped to 60 and shows "30 / 30".
				CandyText.GetComponent<tk2dTextMesh>().text = (Math.Min( GlobalVariable.c_gv.myCandyCount , maxCount ) - minCount).ToString() + " / " + (maxCount - minCount).ToString();
				float guageValue = ((float)(Math.Min( GlobalVariable.c_gv.myCandyCount , maxCount ) - minCount) ) / ((float)( maxCount - minCount));
				// The gauge is drawn by scaling the sliced sprite on x, so the fraction 5/30 gives
				// about 0.167 of full width.
				CandyGuage.GetComponent<tk2dSlicedSprite>().scale = new Vector3( guageValue , 1f , 1f );
			}
		}
		else
		{
			GlobalVariable.c_gv.is_CandyLevle = "false";
			CandyGuageUI.SetActive(false);
			CandyRefreshUI.SetActive(false);
		}
	}
	
	
	private void Start()
	{
	}
	
	
	private void initText()
	{
		// Korean uses EasyFontTextMesh objects and every other country code uses tk2dTextMesh
		// objects; the unused set is hidden. Both read the same gameTextObj entries, so only the
		// renderer differs.
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tTitle.SetActive(false);
			tSelectBoost.SetActive(false);
			tStartButton.SetActive(false);
			tAddButton.SetActive(false);
			
			tTitle_kr.SetActive(true);
			tSelectBoost_kr.SetActive(true);
			tStartButton_kr.SetActive(true);
			tAddButton_kr.SetActive(true);
			
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 13 ]["text"];
			tSelectBoost_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 14 ]["text"];
			tStartButton_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 16 ]["text"];
			tAddButton_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 17 ]["text"];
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
			
			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 13 ]["text"];
			tSelectBoost.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 14 ]["text"];
			tStartButton.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 16 ]["text"];
			tAddButton.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 17 ]["text"];
			
			// These three country codes shrink the add-button label to 0.8 scale.
			if( GlobalVariable.c_gv.APP_COUNTY == "Ge" || 
				GlobalVariable.c_gv.APP_COUNTY == "Fr" ||
				GlobalVariable.c_gv.APP_COUNTY == "It" )
			{
				tAddButton.GetComponent<tk2dTextMesh>().scale = new Vector3( 0.8f,0.8f,0.8f );
			}
		}
	}
	
	
	
	/// <summary>
	/// Rebuilds the boost slots from itemModel and the saved selections. A slot whose unlock_level
	/// is at or below the player's game_level becomes clickable. A locked slot shows the unlock
	/// label with the required level and an unlock background instead of its cost. The selections
	/// carried in the global flags are then re-applied, and useCoin is rebuilt from 0 to match.
	/// </summary>
	private void ItemInit()
	{
		useCoin = 0;
		for( int i = 0 ; i < GlobalVariable.c_gv.itemModel.Length ; i++ )
		{
			if( GlobalVariable.c_gv.itemModel[i].index == 1 )
			{
				if( GlobalVariable.c_gv.itemModel[i].unlock_level <= GlobalVariable.c_gv.myInfo.game_level )
				{
					_ItemLcok1.SetActive( false );
					isClick1 = true;

					_itemCost1.SetActive(true);
					_itemUnLockLevel1.SetActive(false);
					_itemUnLockLevel1_kr.SetActive(false);
					
					_unlockBg1.SetActive( false );
				}
				else
				{
					isClick1 = false;
					
					_itemCost1.SetActive(false);
					
					// The unlock label is gameTextObj entry 13 followed by the unlock level, drawn
					// with the Korean or the tk2d text object; the same pattern repeats for slots
					// 2 and 3.
					if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel1.SetActive(false);
						_itemUnLockLevel1_kr.SetActive(true);
						
						_itemUnLockLevel1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
					}
					else
					{
						_itemUnLockLevel1.SetActive(true);
						_itemUnLockLevel1_kr.SetActive(false);
						
						tk2dTextMesh textMesh = _itemUnLockLevel1.GetComponent<tk2dTextMesh>();
						textMesh.text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
						
						if(GlobalVariable.c_gv.APP_COUNTY == "Fr" ||
							GlobalVariable.c_gv.APP_COUNTY == "It" )
						{
							textMesh.scale = new Vector3( 0.8f,0.8f,0.8f );
						}
					}
					_unlockBg1.SetActive( true );
				}
			}
			else if( GlobalVariable.c_gv.itemModel[i].index == 2 )
			{
				if( GlobalVariable.c_gv.itemModel[i].unlock_level <= GlobalVariable.c_gv.myInfo.game_level )
				{
					_ItemLcok2.SetActive( false );
					isClick2 = true;
					
					_itemCost2.SetActive(true);
					_itemUnLockLevel2.SetActive(false);
					_itemUnLockLevel2_kr.SetActive(false);
					
					_unlockBg2.SetActive( false );
				}
				else
				{
					isClick2 = false;
					
					_itemCost2.SetActive(false);
					
					if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel2.SetActive(false);
						_itemUnLockLevel2_kr.SetActive(true);
						
						_itemUnLockLevel2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
					}
					else
					{
						_itemUnLockLevel2.SetActive(true);
						_itemUnLockLevel2_kr.SetActive(false);
						
						tk2dTextMesh textMesh = _itemUnLockLevel2.GetComponent<tk2dTextMesh>();
						textMesh.text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
						
						if(GlobalVariable.c_gv.APP_COUNTY == "Fr" ||
							GlobalVariable.c_gv.APP_COUNTY == "It" )
						{
							textMesh.scale = new Vector3( 0.8f,0.8f,0.8f );
						}
					}
					
					_unlockBg2.SetActive( true );
				}
			}
			else if( GlobalVariable.c_gv.itemModel[i].index == 3 )
			{
				if( GlobalVariable.c_gv.itemModel[i].unlock_level <= GlobalVariable.c_gv.myInfo.game_level )
				{
					_ItemLcok3.SetActive( false );
					isClick3 = true;
					
					_itemCost3.SetActive(true);
					_itemUnLockLevel3.SetActive(false);
					_itemUnLockLevel3_kr.SetActive(false);
					
					_unlockBg3.SetActive( false );
				}
				else
				{
					isClick3 = false;
					
					_itemCost3.SetActive(false);
					
					if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
					{
						_itemUnLockLevel3.SetActive(false);
						_itemUnLockLevel3_kr.SetActive(true);
						
						_itemUnLockLevel3_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
					}
					else
					{
						_itemUnLockLevel3.SetActive(true);
						_itemUnLockLevel3_kr.SetActive(false);
						
						tk2dTextMesh textMesh = _itemUnLockLevel3.GetComponent<tk2dTextMesh>();
						textMesh.text = s_XMLData.gameTextObj[ 13 ]["text"] + " " + GlobalVariable.c_gv.itemModel[i].unlock_level.ToString() ;
						
						if(GlobalVariable.c_gv.APP_COUNTY == "Fr" ||
							GlobalVariable.c_gv.APP_COUNTY == "It" )
						{
							textMesh.scale =new Vector3( 0.8f,0.8f,0.8f );
						}
					}
					
					_unlockBg3.SetActive( true );
				}
			}
			else if( GlobalVariable.c_gv.itemModel[i].index == 4 )
			{
				if( GlobalVariable.c_gv.itemModel[i].unlock_level <= GlobalVariable.c_gv.myInfo.game_level )
				{
					// Slot 4 also needs a login: guests see it locked with its count badge hidden
					// even when the level allows it. Logged-in players get their remaining uses
					// from leftCount.
					if( GlobalVariable.c_gv.bLogin == false )
					{
						_ItemLcok4.SetActive( true );
						_Add3CountTextBg.SetActive( false );
						
						_unlockBg4.SetActive( true );
					}
					else
					{
						_ItemLcok4.SetActive( false );
						
						add3MoveCount = GlobalVariable.c_gv.itemModel[i].leftCount;
						
						_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
						
						isClick4 = true; 

						_unlockBg4.SetActive( false );
					}
				}
			}
		}
		
		// Re-applies the coin boosts chosen during an earlier showing, adding each price to
		// useCoin.
		if(GlobalVariable.c_gv.isSelectedCrossItem)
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
		
		if(GlobalVariable.c_gv.isSelectedWildItem)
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
		
		
		if(GlobalVariable.c_gv.isSelected5MoveItem)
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
		
		
		// The fourth boost stays selected only while uses remain. Selecting it takes one from the
		// displayed count, so a leftCount of 2 shows 1. With none left, the global selection is
		// cleared.
		if(GlobalVariable.c_gv.isSelected3MoveItem)
		{
			if( add3MoveCount > 0 )
			{
				isItem4 = true;
				
				_BoostItem4.SetActive(true);
				isitmeUse[3] = "4";
				
				add3MoveCount -- ;
				
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
				
				GameDefine._isAddSocial3MoveItem = true;
			}
			else
			{
				GlobalVariable.c_gv.isSelected3MoveItem = false;
				
				isItem4 = false;
				
				_BoostItem4.SetActive(false);
				
				GameDefine._isAddSocial3MoveItem = false;
				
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
		
		
		
		// When the combined price exceeds the balance, all three coin boosts are dropped together,
		// not just some of them. Example: 5000 coins with all three selected (9000) clears every
		// one and resets useCoin to 0.
		if( useCoin > GlobalVariable.c_gv.myInfo.coin )
		{
			GlobalVariable.c_gv.isSelectedCrossItem = false;
			GlobalVariable.c_gv.isSelectedWildItem = false;
			GlobalVariable.c_gv.isSelected5MoveItem = false;
			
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
			_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
		}
	}
	
	
	
	/// <summary>
	/// Fills the level-specific parts. The friends ranking is shown for logged-in players and the
	/// login button for guests. Stars are shown for cleared levels, and a mission icon and text
	/// come from the level's mission type. Mission lookups use GAME_DEFINE.SELECT_LEVEL, so
	/// ShowPopup must set it before calling this. gameInfoObj is zero-based, so level 1 reads entry
	/// 0.
	/// </summary>
	private void LevelPopupInit()
	{
		_BoostItem4.SetActive( false );
		
		_star1.SetActive(false);
		_star2.SetActive(false);
		_star3.SetActive(false);
		
		if( GlobalVariable.c_gv.bLogin )
		{
			loginButtonObj.SetActive(false);
			_WS_RankingFriend.SetFriendsList( SelectLevel );
		}
		else
		{
			loginButtonObj.SetActive(true);
		}
		
		// Stars are shown only for levels below the player's game_level, that is, levels already
		// passed.
		if( GlobalVariable.c_gv.myInfo.game_level > SelectLevel )
		{
			int starCount = c_xml.getUserLevelStarPoint(SelectLevel);
			
			// A star count other than 1, 2 or 3 leaves all three stars hidden.
			if( starCount == 1 )
			{
				_star1.SetActive(true);
			}
			if( starCount == 2)
			{
				_star1.SetActive(true);
				_star2.SetActive(true);
			}
			if( starCount == 3 )
			{
				_star1.SetActive(true);
				_star2.SetActive(true);
				_star3.SetActive(true);
			}
		}
		
		// Each mission type is tested by its own if. A value matching none of them leaves the
		// mission objects as the previous showing left them.
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_SCORE.ToString() )
		{
			ScoreMissionObj.SetActive(true);
			etcMissionObj.SetActive(false);
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				// Score missions state the level's star_point_1 target with thousands separators.
				// The phrase depends on the country code, with an English fallback.
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + "점을 달성하세요!";
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				
				if( GlobalVariable.c_gv.APP_COUNTY == "Fr" )
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Marquez " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " points!";
				}
				else if( GlobalVariable.c_gv.APP_COUNTY == "Du" )
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Scoor " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " punten!";
				}
				else if( GlobalVariable.c_gv.APP_COUNTY == "Ge" )
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Erziele " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " Punkte!";
				}
				else if( GlobalVariable.c_gv.APP_COUNTY == "It" )
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Ottieni " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " punti!";
				}
				else if( GlobalVariable.c_gv.APP_COUNTY == "Nr" )
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Ta " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " poeng!";
				}
				else
				{
					MissionTest.GetComponent<tk2dTextMesh>().text = "Score " + c_util.SetCommaText( int.Parse(c_xml.gameInfoObj[SelectLevel - 1]["star_point_1"]) ) + " points!";
				}
			}
		}
		
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_TILE.ToString() )
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			// Non-score missions swap the icon sprite by name and show a fixed gameTextObj entry;
			// the same pattern follows for each remaining type.
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("mud_1");
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 8 ]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 8 ]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_BRINGDOWN.ToString() )
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("B08");
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 10 ]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 10 ]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_COLLECT.ToString() )
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("B01");
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 12 ]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 12 ]["text"];
				
				if( GlobalVariable.c_gv.APP_COUNTY == "Fr" )
				{
					// The French collect text is reduced to 0.7 scale.
					MissionTest.GetComponent<tk2dTextMesh>().scale = new Vector3( 0.7f , 0.7f , 0.7f );
				}
			}
		}
		
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_SPLASH.ToString() )
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("splash_normal");
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 11 ]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 11 ]["text"];
			}
		}
		
		if(c_xml.gameInfoObj[GAME_DEFINE.SELECT_LEVEL - 1]["mission"] == GameDefine.MISSION_TYPE_BOSS.ToString() )
		{
			ScoreMissionObj.SetActive(false);
			etcMissionObj.SetActive(true);
			
			etcMissionObj.GetComponent<tk2dSprite>().SetSprite("Icon_Boss");
			
			if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
			{
				MissionTest.SetActive(false);
				MissionTest_kr.SetActive(true);
				MissionTest_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 9 ]["text"];
			}
			else
			{
				MissionTest.SetActive(true);
				MissionTest_kr.SetActive(false);
				MissionTest.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 9 ]["text"];
			}
		}
	}
	/// <summary>
	/// Opens the popup for a level. bShowPopup and INGAME_STATE are set before the isTween check,
	/// so they change even when a slide in progress makes the call return.
	/// </summary>
	public void ShowPopup( int _levlel)
	{
		GlobalVariable.c_gv.bShowPopup = true;
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		
		if( isTween ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONPOPUPFADEIN );
		}
		
		
		_Coin_UI.ShowUI();
		
		ItemInit();
		
		initText();

		// initCandy gets the level as an argument because SELECT_LEVEL is only updated two steps
		// later.
		initCandy( _levlel );
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LEVELINFO;
		
		SelectLevel = _levlel;
		// Must precede LevelPopupInit, which looks up the mission through
		// GAME_DEFINE.SELECT_LEVEL.
		GAME_DEFINE.SELECT_LEVEL = _levlel;
		
		
		Switch.SetActive( true );
		LevelPopupInit();
		
		isTween = true;
		
		// Panels start 900 units off their resting y, Main above and the bottom bar below, and
		// slide to y 0. Only one bar is used: the friends bar when logged in, the login bar
		// otherwise.
		Main.transform.localPosition = new Vector3( 0 , 900 , - 50.4f );
		
		if(GlobalVariable.c_gv.bLogin )
		{
			FriendObj.SetActive(true);
			ObjFBLogin.SetActive(false);
			FriendsBar.transform.localPosition = new Vector3( 320f , -900f , - 50.4f );
		}
		else
		{ 
			FriendObj.SetActive(false);
			ObjFBLogin.SetActive(true);
			if( GlobalVariable.c_gv.isFBLogin )
			{
				reWardObj.SetActive(false);
			}
			else
			{
				reWardObj.SetActive( false );
			}
			LoginBar.transform.localPosition = new Vector3( 0f , -900f , - 50.4f ); 
		}
		
		_levelText.GetComponent<tk2dTextMesh>().text = _levlel.ToString();
		
		
		// Timeline: Main drops in over 0.5s and calls TweenComp at the end. The bar starts at 0.5s
		// and lands at 1.0s. Main squashes to (1.05, 0.95) at 0.3s and recovers at 0.4s; the bar
		// stretches at 0.8s and recovers at 0.9s. TweenComp clears isTween at 0.5s, so buttons
		// respond while the bar is still sliding.
		HOTween.To ( Main.transform , 0.5f , new TweenParms()
					.Prop( "localPosition" , new Vector3( 0 , 0f , - 50.4f ) )
					.Ease( EaseType.EaseOutBack ) 
					.OnComplete( TweenComp )
					);

		if(GlobalVariable.c_gv.bLogin )
		{
			HOTween.To ( FriendsBar.transform , 0.5f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 320f , 0f , - 50.4f ) )
						.Ease( EaseType.EaseOutCirc )
						.Delay( 0.5f )
						);			
		}
		else
		{
			HOTween.To ( LoginBar.transform , 0.5f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 0f , 0f , - 50.4f ) )
						.Ease( EaseType.EaseOutCirc )
						.Delay( 0.5f )
						);
		}
		
		
		HOTween.To ( Main.transform , 0.05f , new TweenParms()
					.Prop( "localScale" , new Vector3( 1.05f , 0.95f  , 1f ) )
					.Ease( EaseType.EaseOutCirc )  
					.Delay( 0.3f )
					);
		
		HOTween.To ( Main.transform , 0.05f , new TweenParms()
					.Prop( "localScale" , new Vector3( 1 , 1  , 1 ) )
					.Ease( EaseType.EaseInCirc ) 	
					.Delay( 0.4f )
					);
		
		
		if(GlobalVariable.c_gv.bLogin )
		{
			HOTween.To ( FriendsBar.transform , 0.05f , new TweenParms()
				.Prop( "localScale" , new Vector3( 1f , 1.05f  , 1f ) )
				.Ease( EaseType.EaseOutCirc )  
				.Delay( 0.8f )
				);
			
			HOTween.To ( FriendsBar.transform , 0.05f , new TweenParms()
						.Prop( "localScale" , new Vector3( 1f , 1f  , 1f ) )
						.Ease( EaseType.EaseInBack ) 	
						.Delay( 0.9f )
						);
		}
		else
		{
			HOTween.To ( LoginBar.transform , 0.05f , new TweenParms()
				.Prop( "localScale" , new Vector3( 1f , 1.05f  , 1f ) )
				.Ease( EaseType.EaseOutCirc )  
				.Delay( 0.8f )
				);
			
			HOTween.To ( LoginBar.transform , 0.05f , new TweenParms()
						.Prop( "localScale" , new Vector3( 1f , 1f  , 1f ) )
						.Ease( EaseType.EaseInBack ) 	
						.Delay( 0.9f )
						);
		}
	}
	
	/// <summary>
	/// The start button pulses between its current scale and 1.07 times it, looping in yoyo until
	/// stopped. A pulse still running from an earlier showing is kept.
	/// </summary>
	public void TweenComp()
	{
		if( !HOTween.IsTweening( buttonStart.transform ) )
			HOTween.To ( buttonStart.transform , 0.7f , new TweenParms()
						.Prop( "localScale" , buttonStart.transform.localScale * 1.07f )
						.Ease( EaseType.EaseInBack )
						.Loops(int.MaxValue , LoopType.Yoyo)
			);
		
		// Reopens input once Main has landed.
		isTween = false;
	}

	/// <summary>
	/// Slides the popup out without leaving the scene; boost and no-connection branches use it
	/// before queuing other popups. Those callers add to POPUP_MANAGER right after this call,
	/// before the 0.3s slide ends. TweenCompClose1 then finds the list non-empty and leaves
	/// bShowPopup set.
	/// </summary>
	public void closePopup()
	{
		if( isTween ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONPOPUPFADEOUT );
		}
		
		isTween = true;
		
		// Shows the full balance again, dropping the useCoin preview. The selection flags remain,
		// so ItemInit restores the choices next time.
		_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin );
		
		HOTween.To ( Main.transform , 0.3f , new TweenParms()
					.Prop( "localPosition" , new Vector3( 0 , 900f , - 50.4f ) )
					.Ease( EaseType.EaseInBack )
					.OnComplete( TweenCompClose1 )
					);
		
		if(GlobalVariable.c_gv.bLogin )
		{
			HOTween.To ( FriendsBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 320f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
						);	
		}
		else
		{
			HOTween.To ( LoginBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 0f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
						);
		}
	}
	
	/// <summary>
	/// End of closePopup's slide. bShowPopup is cleared only when no popups are queued, and the
	/// Switch root is then hidden.
	/// </summary>
	public void TweenCompClose1()
	{
		if( POPUP_DEFINE.POPUP_MANAGER.Count == 0 )
		{ 
			GlobalVariable.c_gv.bShowPopup = false; 
		}
		_Coin_UI.HideUI();		
		
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}
	
	/// <summary>
	/// Same slide-out as closePopup, but its completion leaves for the world map.
	/// </summary>
	public void CloseButton()
	{
		if( isTween ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONPOPUPFADEOUT );
		}
		
		isTween = true;
		
		_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin );
		
		HOTween.To ( Main.transform , 0.3f , new TweenParms()
					.Prop( "localPosition" , new Vector3( 0 , 900f , - 50.4f ) )
					.Ease( EaseType.EaseInBack )
					.OnComplete( TweenCompClose )
					);
		
		if(GlobalVariable.c_gv.bLogin )
		{
			HOTween.To ( FriendsBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 320f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
						);
		}
		else
		{
			HOTween.To ( LoginBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 0f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
						);
		}
	}
	
	
	/// <summary>
	/// Always clears bShowPopup, hides the popup and loads the world map scene in its START state.
	/// </summary>
	public void TweenCompClose()
	{
		GlobalVariable.c_gv.bShowPopup = false;
		POPUP_DEFINE.POPUP_STATE = 0;
		
		isTween = false;
		Switch.SetActive(false);
		
		_Coin_UI.HideUI();
		
		c_scenemanager.instance.MoveToScene("WorldMap_Optimizing" , GAME_STATE.START);
	}
	

	/// <summary>
	/// Slides the popup out with no sound and starts the level in the completion callback,
	/// gameStartL.
	/// </summary>
	public void LevelStart()
	{
		if( isTween ) return;
		
		isTween = true;
		
		HOTween.To ( Main.transform , 0.3f , new TweenParms()
					.Prop( "localPosition" , new Vector3( 0 , 900f , - 50.4f ) )
					.Ease( EaseType.EaseInBack )
					.OnComplete( gameStartL )
					);
		
		if(GlobalVariable.c_gv.bLogin )
		{
			HOTween.To ( FriendsBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 320f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
					   );
		}
		else
		{
			HOTween.To ( LoginBar.transform , 0.3f , new TweenParms()
						.Prop( "localPosition" , new Vector3( 0f , -900f , - 50.4f ) )
						.Ease( EaseType.EaseInCirc ) 
						);	
		}
	}
	
	private void gameStartL()
	{
		POPUP_DEFINE.POPUP_STATE = 0;
		_Coin_UI.HideUI();	
		
		isTween = false;
		Switch.SetActive(false);
		
		// Stops coroutines running on this component before the start request is sent.
		StopAllCoroutines();
		
		goGame( SelectLevel );
	}

	
	
	
	
	
	/// <summary>
	/// Spends a heart unless ONEDAY_UNLIMITE_HEART is set. A count of 1 saves 0 and proceeds; a
	/// count of 0 becomes -1, which queues the level-info and more-life popups and sends nothing.
	/// The popup has already slid out in that case.
	/// </summary>
	private void goGame( int _level )
	{
		GAME_DEFINE.SELECT_LEVEL = _level;
		
		if( GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART == false )
		{
			int CurHeart = c_data.GetHeartCount();
			CurHeart -- ;
			
			if( CurHeart < 0 )
			{
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_MORELIFE);
				return;
			}
			else
			{
				c_data.saveLifeData( CurHeart );
			}
		}
		
		// The boost codes and level id are turned into JSON by the SyncManager object's
		// c_synchronize and encrypted with NETWORK_KEY. They are posted as decrypt_param with
		// signed_key, and the same values are also sent as plain fields.
		System.Collections.Generic.Dictionary<string, string> decDic = new System.Collections.Generic.Dictionary<string, string>();
		decDic.Add("special_ball_1", isitmeUse[0] );
		decDic.Add("special_ball_2", isitmeUse[1] );
		decDic.Add("special_ball_3", isitmeUse[2] );
		decDic.Add("special_ball_4", isitmeUse[3] );
		decDic.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString() );
		
		string ResultString = GameObject.Find ("SyncManager").GetComponent<c_synchronize>().MakeJson(decDic);
		System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
		dic.Add("decrypt_param", c_Encrypted_3DES.EncryptString(ResultString,false,GlobalVariable.c_gv.NETWORK_KEY) );
		dic.Add("signed_key", GlobalVariable.c_gv.NETWORK_KEY_OR );
		
		dic.Add("special_ball_1",isitmeUse[0]);
		dic.Add("special_ball_2",isitmeUse[1]);
		dic.Add("special_ball_3",isitmeUse[2]);
		dic.Add("special_ball_4",isitmeUse[3]);
		dic.Add("gid",GAME_DEFINE.SELECT_LEVEL.ToString());
		dic.Add("device","android");
		dic.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString() );
		
		if( GlobalVariable.c_gv.bLogin == true )
		{
			// For logged-in players the stored leftCount of the index-4 item is reduced here, just
			// before the request, when the fourth boost is selected.
			if(GlobalVariable.c_gv.isSelected3MoveItem)
			{
				for( int i = 0 ; i < GlobalVariable.c_gv.itemModel.Length ; i++ )
				{
					if( GlobalVariable.c_gv.itemModel[i].index == 4 )
					{
						GlobalVariable.c_gv.itemModel[i].leftCount -= 1;
					}
				}
			}
			dic.Add("access_token",c_facebook.s_userAccessToken);
			c_network.setPost(c_url.GAME_PLAY , dic , c_network.TYPE_level_start);	
		}
		else
		{
			// Guests send their unique and client ids. isFBLogin picks the endpoint: GAME_PLAY
			// with the guest uid and level-start type, or GAME_PLAY_NF with game-start type.
			dic.Add("unique_id",GlobalVariable.c_gv.sUnique_id);
			dic.Add("ccid",GlobalVariable.c_gv.sCid);
			
			if( GlobalVariable.c_gv.isFBLogin )
			{
				dic.Add("uid",GlobalVariable.c_gv.sGuest_uid);
				c_network.setPost(c_url.GAME_PLAY , dic , c_network.TYPE_level_start );
			}
			else
			{
				c_network.setPost(c_url.GAME_PLAY_NF , dic , c_network.TYPE_game_start);
			}
		}
	}
	
	/// <summary>
	/// Toggles the 2000-coin boost, code "1". Offline login or no reachability closes the popup and
	/// queues the no-internet popup, even when the tap would only deselect.
	/// </summary>
	public void ClickBoostItem1()
	{
		if( isTween == true ) return;
		if( isClick1 == false ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONBUTTONCLICK );
		}
		
		if( GlobalVariable.c_gv.isOfflineLogin )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			
			return;
		}
		
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if(GlobalVariable.c_gv.isSelectedCrossItem)
		{
			GlobalVariable.c_gv.isSelectedCrossItem = false;
			_BoostItem1.SetActive(false);
			
			useCoin -= 2000;
			
			_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
			
			GameDefine._isAddCrossItem = false;
			
			isitmeUse[0] = "0";
		}
		else
		{
			// Selecting needs the price covered by the balance alone, then the running total too.
			// Example: 4000 coins with the 3000 boost already chosen makes useCoin 5000, and 4000
			// - 5000 < 0 opens the coin shop.
			if( GlobalVariable.c_gv.myInfo.coin >= 2000 )
			{
				useCoin += 2000;
				
				if( (int)GlobalVariable.c_gv.myInfo.coin - useCoin < 0 )
				{
					closePopup();
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
					
					return;
				}
				
				//USE COIN
				GlobalVariable.c_gv.isSelectedCrossItem = true;
				_BoostItem1.SetActive(true);
				
				_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
				
				isitmeUse[0] = "1";
				GameDefine._isAddCrossItem = true;
			}
			else
			{
				closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
				return;
			}
		}
	}
	
	/// <summary>
	/// Same toggle as ClickBoostItem1 for the 3000-coin boost, code "2".
	/// </summary>
	public void ClickBoostItem2()
	{
		if( isTween == true ) return;
		if( isClick2 == false ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONBUTTONCLICK );
		}
		
		if( GlobalVariable.c_gv.isOfflineLogin )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if(GlobalVariable.c_gv.isSelectedWildItem)
		{
			GlobalVariable.c_gv.isSelectedWildItem = false;
			_BoostItem2.SetActive(false);
			
			useCoin -= 3000;
			
			_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
			
			isitmeUse[1] = "0";
			
			GameDefine._isAddWildItem = false;
		}
		else
		{
			if( GlobalVariable.c_gv.myInfo.coin >= 3000 )
			{
				useCoin += 3000;
				
				if( (int)GlobalVariable.c_gv.myInfo.coin - useCoin < 0 )
				{
					closePopup();
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
					
					return;
				}
				
				GlobalVariable.c_gv.isSelectedWildItem = true;
				_BoostItem2.SetActive(true);
				
				_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
				isitmeUse[1] = "2";
				GameDefine._isAddWildItem = true;
			}
			else
			{
				closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
				return;
			}
		}
	}
	
	/// <summary>
	/// Same toggle as ClickBoostItem1 for the 4000-coin boost, code "3".
	/// </summary>
	public void ClickBoostItem3()
	{
		if( isTween == true ) return;
		if( isClick3 == false ) return;
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONBUTTONCLICK );
		}
		
		
		if( GlobalVariable.c_gv.isOfflineLogin )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if(GlobalVariable.c_gv.isSelected5MoveItem)
		{
			GlobalVariable.c_gv.isSelected5MoveItem = false;
			_BoostItem3.SetActive(false);
			
			useCoin -= 4000;
			
			_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
			isitmeUse[2] = "0";
			
			GameDefine._isAdd5Moves = false;
		}
		else
		{
			if( GlobalVariable.c_gv.myInfo.coin >= 4000 )
			{
				useCoin += 4000;
				
				if( (int)GlobalVariable.c_gv.myInfo.coin - useCoin < 0 )
				{
					closePopup();
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
					POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
					
					return;
				}
				
				GlobalVariable.c_gv.isSelected5MoveItem = true;
				_BoostItem3.SetActive(true);
				
				_Coin_UI.SetCoinText( (int)GlobalVariable.c_gv.myInfo.coin - useCoin );
				isitmeUse[2] = "3";
				GameDefine._isAdd5Moves = true;
			}
			else
			{
				closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
				POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_COINSHOP );
				return;
			}
		}
	}
	
	/// <summary>
	/// Toggles the free fourth boost, code "4", which is limited by add3MoveCount instead of coins.
	/// Selecting takes one use and deselecting gives it back.
	/// </summary>
	public void ClickBoostItem4()
	{
		if( isTween == true ) return;
		if( isClick4 == false ) return;

		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONBUTTONCLICK );
		}
		
		if( GlobalVariable.c_gv.isOfflineLogin )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_NOINTERNET );
			return;
		}
		
		
		if( add3MoveCount > 0 )
		{
			if( isItem4 )
			{
				GlobalVariable.c_gv.isSelected3MoveItem = false;
				GameDefine._isAddSocial3MoveItem = false;
				isItem4 = false;
				
				_BoostItem4.SetActive( false );
				
				add3MoveCount += 1;
				
				isitmeUse[3] = "0";
								
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
			}
			else
			{
				GlobalVariable.c_gv.isSelected3MoveItem = true;
				GameDefine._isAddSocial3MoveItem = true;
				isItem4 = true;
				
				_BoostItem4.SetActive( true );
				isitmeUse[3] = "4";
				add3MoveCount -- ;
				
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
			}
			return;
		}
		else
		{
			if( GlobalVariable.c_gv.isSelected3MoveItem )
			{
				GlobalVariable.c_gv.isSelected3MoveItem = false;
				GameDefine._isAddSocial3MoveItem = false;
				
				add3MoveCount += 1;
				isItem4 = false;
				
				_BoostItem4.SetActive( false );
				isitmeUse[3] = "0";
				_Add3CountText.GetComponent<tk2dTextMesh>().text = add3MoveCount.ToString();
				
				return;
			}
			
			closePopup();
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_LEVELINFO );
			POPUP_DEFINE.POPUP_MANAGER.Add( POPUP_DEFINE.POPUP_ASKFORMOVES );
		}
	}
	
	/// <summary>
	/// Only plays the click sound; the login itself is not started here.
	/// </summary>
	public void ClickFaceBookLogin()
	{
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play( SoundCommon.ONBUTTONCLICK );
		}
	}
}
