/*
 * Sets up one level ball on the lobby map and handles clicks on it. Start waits for level data and
 * then runs Refresh. Refresh works out which level counts as current. It picks the ball sprite
 * from the level's mission type, shows a locked or open ball with its earned stars, and on the
 * current level adds idle and light effects and a photo. Photos arrive through
 * WS_BufferManager.GetImage into SetImg, which creates a sprite named "photo_v_" plus the level
 * number; Refresh and ChaneLevelBall later find that sprite by name to hide it. checkCandyObj and
 * changeInitCandy set isCandyLevel, which clickLevelBall reads to choose the popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Data;
using Holoville.HOTween;

public class WS_LevelBall_X : MonoBehaviour
{
	public GameObject _levelText;
	public GameObject _star1;
	public GameObject _star2;
	public GameObject _star3;
	public GameObject _starBG1;
	public GameObject _starBG2;
	public GameObject _starBG3;
	public GameObject _userPhoto;
	public GameObject _userPhotoBg;
	public GameObject _LevelBall;
	public GameObject _CloseLevelBall;
	public GameObject _levelAnim1;
	public GameObject _levelAnim2;
	public GameObject _FriendsPhoto;
	public GameObject _FriendsPhotoBg;

	/// <summary>
	/// One-based level number, used as levelNum - 1 to index gameInfoObj and rankInfoObj; when left
	/// at 0, Refresh reads it from the GameObject name.
	/// </summary>
	public int levelNum;

	/// <summary>
	/// Level treated as current for this ball: game_level capped at GAME_DEFINE.MaxLevel, and one
	/// lower while a treasure box at a zone boundary is still unopened.
	/// </summary>
	private int testCurrentLevel;
	/// <summary>
	/// Candy effect owned by this ball; changeInitCandy destroys the previous one before creating
	/// the next, so they never pile up.
	/// </summary>
	private GameObject CandyObj;
	/// <summary>
	/// True only for candy levels not yet in PlayedCandyLevels; clickLevelBall reads it to decide
	/// whether the candy tutorial popup may appear.
	/// </summary>
	private bool isCandyLevel;

	private IEnumerator Start ()
	{
		// Waits for level data so that Refresh does not start while gameInfoObj is still null.
		yield return new WaitUntil(() => c_xml.gameInfoObj != null);
		StartCoroutine (Refresh());
	}

	public IEnumerator Refresh()
	{
		// Refresh can run again on a ball that is already shown, so photo and star visibility are
		// reset first.
		_userPhoto.SetActive(false);
		_userPhotoBg.SetActive(false);
		_star1.SetActive(false);
		_star2.SetActive(false);
		_star3.SetActive(false);
		testCurrentLevel = GlobalVariable.c_gv.myInfo.game_level;
		
		if( GlobalVariable.c_gv.myInfo.game_level > GAME_DEFINE.MaxLevel )
		{
			testCurrentLevel = GAME_DEFINE.MaxLevel;
		}
		
		// While the zone's box is unopened, reaching level 11 in zone 2 still shows level 10 as
		// current, so level 11 stays locked.
		if( GlobalVariable.c_gv.levelZone == 2 && GlobalVariable.c_gv.myInfo.game_level == 11 && c_xml.tBoxInfoObj[0]["opened"] == "false" )
		{
			testCurrentLevel = testCurrentLevel - 1;
		}
		
		if( GlobalVariable.c_gv.levelZone == 3 && GlobalVariable.c_gv.myInfo.game_level == 26 && c_xml.tBoxInfoObj[1]["opened"] == "false" )
		{
			testCurrentLevel = testCurrentLevel - 1;
		}
		
		// General zone rule: the boundary level is (levelZone - 2) * 15 + 11, checked against box
		// index levelZone - 2. For zone 4 that is level 41 and box 2. Level 26 fails the "> 26"
		// test, so zone 3 relies on the separate check above.
		if( GlobalVariable.c_gv.levelZone >= 3 && GlobalVariable.c_gv.myInfo.game_level > 26 && GlobalVariable.c_gv.myInfo.game_level < GAME_DEFINE.MaxLevel && GlobalVariable.c_gv.myInfo.game_level == (GlobalVariable.c_gv.levelZone -2) * 15 + 11 && c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["opened"] == "false" )
		{
			testCurrentLevel = testCurrentLevel - 1;
		}
		
		// A ball named "LevelBall7" gives levelNum 7. A name without a number after "LevelBall"
		// makes int.Parse throw.
		if( levelNum == 0 ) levelNum = int.Parse(gameObject.name.Replace("LevelBall", string.Empty));
		
		gameObject.name = "LevelBall" + levelNum;
		// The photo background gets a level-specific name so the backgrounds of different balls
		// can be told apart.
		_userPhotoBg.name = "pho_" + levelNum;
		_levelText.GetComponent<tk2dTextMesh>().text = levelNum.ToString();
		
		// Repeats the wait from Start, because other callers can start Refresh before the data is
		// loaded.
		yield return new WaitUntil(() => c_xml.gameInfoObj != null);
		// Each mission type sets a matching open and closed sprite pair. A mission string that
		// matches none of them leaves the prefab's sprites unchanged.
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_SCORE.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall5" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall5_Off" );
		}
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_TILE.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall3" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall3_Off" );	
		}
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BRINGDOWN.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall2" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall2_Off" );
		}
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_COLLECT.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall1" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall1_Off" );
		}
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_SPLASH.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall6" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall6_Off" );
		}
		if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BOSS.ToString() )
		{
			_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall4" );
			_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVBall4_Off" );
		}
		
		// Levels above the current one show only the closed ball, with no star backgrounds.
		if(levelNum > testCurrentLevel)
		{
			_LevelBall.SetActive(false);
			_starBG1.SetActive(false);
			_starBG2.SetActive(false);
			_starBG3.SetActive(false);
		}
		else
		{
			_CloseLevelBall.SetActive(false);
			
			string StarTmp = string.Empty;
			
			// Stars are filled here only for cleared levels; the current level is handled further
			// down.
			if( levelNum < testCurrentLevel )
			{
				if( GlobalVariable.c_gv.bLogin )
				{
					// Only the logged-in path waits for rank data; the Facebook path and the guest
					// path index rankInfoObj at once.
					yield return new WaitUntil(() => c_xml.rankInfoObj != null);
					
					// If the uid appears more than once, the last matching entry's star_point
					// wins.
					int cnt = c_xml.rankInfoObj[levelNum - 1].Count;
					for(int i = 0;i<cnt;i++)
						if(GlobalVariable.c_gv.myInfo.uid == c_xml.rankInfoObj[levelNum - 1][i]["uid"])
							StarTmp = c_xml.rankInfoObj[levelNum - 1][i]["star_point"];
				}
				else if(GlobalVariable.c_gv.isFBLogin)
				{
					int cnt = c_xml.rankInfoObj[levelNum - 1].Count;
					for(int i = 0;i<cnt;i++)
						if(GlobalVariable.c_gv.myInfo.uid == c_xml.rankInfoObj[levelNum - 1][i]["uid"])
							StarTmp = c_xml.rankInfoObj[levelNum - 1][i]["star_point"];
				}
				else
				{
					// With neither login, the first rank entry for the level gives the stars.
					StarTmp = c_xml.rankInfoObj[levelNum - 1][0]["star_point"];
				}
				
				// Stars fill from the right: "1" shows only _star3, "2" shows _star2 and _star3.
				// Any other value, including an empty string, shows no stars.
				if( StarTmp == "1" ) 
				{
					_star3.SetActive(true);
				}
				
				if( StarTmp == "2" ) 
				{
					_star2.SetActive(true);
					_star3.SetActive(true);
				}
				
				if( StarTmp == "3" ) 
				{
					_star1.SetActive(true);
					_star2.SetActive(true);
					_star3.SetActive(true);
				}
			}
		}
		
		_userPhoto.SetActive(false);
		_userPhotoBg.SetActive(false);
		
		if( testCurrentLevel == levelNum )
		{
			bool isCandyIdle = false;
			// The change effect plays for 1.7 seconds before the idle effects start. The shared
			// flag is cleared afterwards, so the effect plays once per newly opened level.
			if( GameDefine.isNewLevelOpen )
			{
				_levelAnim1 = s_util.setUnity2DAnimation("Eff_levelball_change", -1f);
				_levelAnim1.transform.parent = gameObject.transform; 
				_levelAnim1.transform.localPosition = new Vector3(-8.6f, -33.7f, -1.0f);
				_starBG1.SetActive(false);
				_starBG2.SetActive(false);
				_starBG3.SetActive(false);
				_star1.SetActive(false);
				_star2.SetActive(false);
				_star3.SetActive(false);
				yield return new WaitForSeconds(1.7f);
				GameDefine.isNewLevelOpen = false;
			}
			
			// Destroys effects from an earlier Refresh so the idle and light effects do not stack.
			if( _levelAnim1 != null ) s_util.destroyGameObject(_levelAnim1);
			if( _levelAnim2 != null ) s_util.destroyGameObject(_levelAnim2);
			
			if( GlobalVariable.c_gv.bLogin )
			{
				// Candy levels get their own idle effect, but only when logged in; otherwise the
				// normal idle effect is used.
				for( int i = 0; i < GlobalVariable.c_gv.CandyLevels.Length; i ++ )				
				{
					if( levelNum == GlobalVariable.c_gv.CandyLevels[ i ] )
					{
						_levelAnim1 = s_util.setUnity2DAnimation("Eff_Clvlball_idle", -1f);
						isCandyIdle = true;
						break;
					}
				}
			}
			
			// The normal and candy idle effects use different offsets under the ball.
			if( !isCandyIdle )
			{
				_levelAnim1 = s_util.setUnity2DAnimation("Eff_levelball_idle", -1f);
				_levelAnim1.transform.parent = gameObject.transform; 
				_levelAnim1.transform.localPosition = new Vector3(-12.4f, -43.4f, -1.0f);
			}
			else
			{
				_levelAnim1.transform.parent = gameObject.transform; 
				_levelAnim1.transform.localPosition = new Vector3(-10.9f, -34f, -1.0f);
			}
			
			_levelAnim2 = s_util.setUnity2DAnimation("Eff_levelball_light", -1f);
			_levelAnim2.transform.parent = gameObject.transform; 
			_levelAnim2.transform.localPosition = new Vector3(-8.7f, -43.7f, 0.0f);
			
			_userPhoto.SetActive(true);
			_userPhotoBg.SetActive(true);
			
			// Guests keep the placeholder photo; only a logged-in player's picture is requested.
			if( GlobalVariable.c_gv.bLogin )
			{
				WS_BufferManager.instance.GetImage( GlobalVariable.c_gv.myInfo.uid, SetImg );
			}
			
			string StarTmp = string.Empty;
			if( GlobalVariable.c_gv.bLogin )
			{
				int cnt = c_xml.rankInfoObj[levelNum - 1].Count;
				for(int i = 0;i<cnt;i++)
					if(GlobalVariable.c_gv.myInfo.uid == c_xml.rankInfoObj[levelNum - 1][i]["uid"])
						StarTmp = c_xml.rankInfoObj[levelNum - 1][i]["star_point"];
			}
			else
			{
				// When not logged in, the loop overwrites StarTmp on every pass, so the last rank
				// entry wins. An empty list leaves StarTmp empty and no stars show.
				int cnt = c_xml.rankInfoObj[levelNum - 1].Count;
				for(int i = 0;i<cnt;i++)
					StarTmp = c_xml.rankInfoObj[levelNum - 1][i]["star_point"];
			}
			
			// Unlike cleared levels, the current level also turns the star backgrounds back on,
			// which the new-level effect may have hidden.
			if( StarTmp == "1" ) 
			{
				_starBG1.SetActive(true);
				_starBG2.SetActive(true);
				_starBG3.SetActive(true);
				_star3.SetActive(true);
			}
			if( StarTmp == "2" ) 
			{
				_starBG1.SetActive(true);
				_starBG2.SetActive(true);
				_starBG3.SetActive(true);
				_star2.SetActive(true);
				_star3.SetActive(true);
			}
			if( StarTmp == "3" ) 
			{
				_starBG1.SetActive(true);
				_starBG2.SetActive(true);
				_starBG3.SetActive(true);
				_star1.SetActive(true);
				_star2.SetActive(true);
				_star3.SetActive(true);
			}
		}
		else
		{
			_userPhoto.SetActive(false);
			_userPhotoBg.SetActive(false);
			// Hides a photo sprite that SetImg created for this level during an earlier Refresh.
			if( GameObject.Find( "photo_v_" + levelNum ) != null ) GameObject.Find( "photo_v_" + levelNum ).SetActive(false);
			
			if( GlobalVariable.c_gv.bLogin )
			{
				// Shows the first friend at this level who is not the player; the break stops any
				// further image requests.
				for(int i = 0;i < GlobalVariable.c_gv.friendsModel.Length;i++)
				{
					if(GlobalVariable.c_gv.friendsModel[i].game_level == levelNum && GlobalVariable.c_gv.friendsModel[i].uid != GlobalVariable.c_gv.myInfo.uid)
					{
						_userPhoto.SetActive(true);
						_userPhotoBg.SetActive(true);
						WS_BufferManager.instance.GetImage(GlobalVariable.c_gv.friendsModel[i].uid, SetImg);
						break;
					}
				}
			}
		}
		
		// Runs last so that candy sprites replace the mission sprites chosen above.
		if( GlobalVariable.c_gv.bLogin ) checkCandyObj();
	}
	
	/// <summary>
	/// Replaces the candy effect. Unplayed levels get the normal effect and keep isCandyLevel true;
	/// played levels get the "_g" effect and isCandyLevel false.
	/// </summary>
	public void changeInitCandy()
	{
		isCandyLevel = true;
		if( CandyObj != null ) s_util.destroyGameObject(CandyObj);
		if( GlobalVariable.c_gv.PlayedCandyLevels.IndexOf( levelNum ) == -1 )
			CandyObj = s_util.setUnity2DAnimation("Eff_Lobby_Candy_idle", -1f);
		else
		{
			CandyObj = s_util.setUnity2DAnimation("Eff_Lobby_Candy_idle_g", -1f);
			isCandyLevel = false;
		}
		CandyObj.transform.parent = gameObject.transform;
		CandyObj.transform.localPosition = new Vector3(-13f, -24f, -10f);
		CandyObj.transform.localScale = new Vector3( 0.75f, 0.75f, 0.75f );
	}
	
	/// <summary>
	/// For a level listed in CandyLevels, moves the stars into the candy layout, swaps in candy
	/// sprites and sets isCandyLevel. The break stops the search at the first match.
	/// </summary>
	private void checkCandyObj()
	{
		for( int a = 0; a < GlobalVariable.c_gv.CandyLevels.Length; a ++ )
		{
			if( levelNum == GlobalVariable.c_gv.CandyLevels[a] )
			{
				_starBG1.transform.localPosition = new Vector3(-46.40387f, -19.55392f, -0.01f);
				_starBG2.transform.localPosition = new Vector3(-29.92898f, -4.710174f, -0.01f);
				_starBG3.transform.localPosition = new Vector3(-8.491115f, -1.204829f, -0.01f);	
				
				_star1.transform.localPosition = new Vector3(-46.74288f, -19.43057f, -0.02f);
				_star2.transform.localPosition = new Vector3(-29.94899f, -4.490876f, -0.02f);
				_star3.transform.localPosition = new Vector3(-8.685115f, -1.07462f, -0.02f);
				
				isCandyLevel = true;
				
				// Unplayed candy levels have no score-mission entry, so a score mission keeps the
				// sprite Refresh gave it.
				if( GlobalVariable.c_gv.PlayedCandyLevels.IndexOf( levelNum ) == -1 )
				{
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_TILE.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy3" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy3_Off" );	
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BRINGDOWN.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy2" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy2_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_COLLECT.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy1" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy1_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_SPLASH.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy5" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy5_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BOSS.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy4" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy4_Off" );
					}
				}
				else
				{
					// Played candy levels use the "_Out" open sprite but the same "_Off" closed
					// sprite, and isCandyLevel is cleared.
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_TILE.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy3_Out" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy3_Off" );	
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BRINGDOWN.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy2_Out" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy2_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_COLLECT.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy1_Out" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy1_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_SPLASH.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy5_Out" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy5_Off" );
					}
					if ( c_xml.gameInfoObj[levelNum - 1]["mission"] == GameDefine.MISSION_TYPE_BOSS.ToString() )
					{
						_LevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy4_Out" );
						_CloseLevelBall.GetComponent<tk2dSprite>().SetSprite( "Icon_LVball_candy4_Off" );
					}
					
					isCandyLevel = false;
				}
				break;
			}
		}
	}
	
	void Update ()
	{
	
	}
	
	/// <summary>
	/// true turns on this ball's current-level look: idle and light effects, photo and open sprite.
	/// false removes the effects and hides the photo. The login check only adds the photo request
	/// and the hiding of the photo_v_ sprite.
	/// </summary>
	public void ChaneLevelBall( bool _bSet )
	{
		if( GlobalVariable.c_gv.bLogin )
		{
			if( _bSet )
			{
				_levelAnim1 = s_util.setUnity2DAnimation("Eff_levelball_idle", -1f);
				_levelAnim1.transform.parent = gameObject.transform; 
				_levelAnim1.transform.localPosition = new Vector3(-12.4f, -43.4f, -1.0f);
				
				_levelAnim2 = s_util.setUnity2DAnimation("Eff_levelball_light", -1f);
				_levelAnim2.transform.parent = gameObject.transform; 
				_levelAnim2.transform.localPosition = new Vector3(-8.7f, -43.7f, 0.0f);
				
				_userPhoto.SetActive(true);
				_userPhotoBg.SetActive(true);
				
				_LevelBall.SetActive(true);
				_CloseLevelBall.SetActive(false);
				
				WS_BufferManager.instance.GetImage( GlobalVariable.c_gv.myInfo.uid, SetImg );
			}
			else
			{
				if( _levelAnim1 != null ) s_util.destroyGameObject( _levelAnim1 );
				if( _levelAnim2 != null ) s_util.destroyGameObject( _levelAnim2 );
				
				_userPhoto.SetActive(false);
				_userPhotoBg.SetActive(false);
				
				GameObject photo = GameObject.Find( "photo_v_" + levelNum );
				if( photo != null ) photo.SetActive(false);
			}
		}
		else
		{
			if( _bSet )
			{
				_levelAnim1 = s_util.setUnity2DAnimation("Eff_levelball_idle", -1f);
				_levelAnim1.transform.parent = gameObject.transform; 
				_levelAnim1.transform.localPosition = new Vector3(-12.4f, -43.4f, -1.0f);
				
				_levelAnim2 = s_util.setUnity2DAnimation("Eff_levelball_light", -1f);
				_levelAnim2.transform.parent = gameObject.transform; 
				_levelAnim2.transform.localPosition = new Vector3(-8.7f, -43.7f, 0.0f);
				
				_userPhoto.SetActive(true);
				_userPhotoBg.SetActive(true);
				
				_LevelBall.SetActive(true);
				_CloseLevelBall.SetActive(false);
			}
			else
			{
				if( _levelAnim1 != null ) s_util.destroyGameObject( _levelAnim1 );
				if( _levelAnim2 != null ) s_util.destroyGameObject( _levelAnim2 );
				
				_userPhoto.SetActive(false);
				_userPhotoBg.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Clicks are ignored unless isLobbyDelay is true. The selected level is stored before either
	/// branch runs.
	/// </summary>
	public void clickLevelBall()
	{
		if (!GlobalVariable.c_gv.isLobbyDelay)
			return;
		
		// At game level 2, a click closes the first lobby tutorial and logs an app event.
		if(GlobalVariable.c_gv.myInfo.game_level == 2)
		{
			WSLobby.instance.LobbyTuto0.SetActive(false);
			DorteRia.Networks.c_facebook.AppEvent_Launch("20. Tutorial : Lobby 1 Finished", 0);
		}

		if( GlobalVariable.c_gv.bEff_on)
			AudioController.Play(SoundCommon.ONLEVELBALLCLICK);
		
		GAME_DEFINE.SELECT_LEVEL = levelNum;
		
		// With no lives left and no unlimited-heart day, the more-life popup is queued instead of
		// level info, and isMoreForLevelball records where it came from.
		if(GlobalVariable.c_gv.iLifeCnt > 0 || GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART == true)
		{
			if( isCandyLevel )
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				// The candy collecting popup is queued after the level info popup, and only while
				// getCandyTutoLobby returns 0; setCandyTutoLobby runs first so later clicks skip
				// it.
				if( c_data.getCandyTutoLobby() == 0 )
				{
					c_data.setCandyTutoLobby();
					POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_CANDYCOLLECTING);
				}
			}
			else
			{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
			}
			
		}
		else
		{
			GlobalVariable.c_gv.isMoreForLevelball = true;
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_MORELIFE);
		}
	}
	
	/// <summary>
	/// Callback for WS_BufferManager.GetImage. A null texture shows the _userPhoto placeholder;
	/// otherwise the texture becomes a photo sprite placed where the placeholder was, and the
	/// placeholder is hidden.
	/// </summary>
	private void SetImg( Texture2D img2D )
	{

		if (img2D != null)
		{
			// The image is dropped when the game state no longer equals the buffer manager's
			// tmpTarget.
			if(GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
			{
				return;
			}
			
			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera ();

			Rect rect = new Rect(0, 0, (float)img2D.width, (float)img2D.height);
			// The anchor is the texture's center; a 100x100 image gets anchor (50, 50).
			Vector2 anchor = new Vector2(rect.width / 2,rect.height / 2);
			GameObject go = tk2dSprite.CreateFromTexture (img2D, size, rect, anchor);
			go.layer = LayerMask.NameToLayer("UI");
			
			// Refresh and ChaneLevelBall find the photo again by this name to hide it.
			go.name = "photo_v_" + levelNum;
			((tk2dSprite)go.GetComponent<tk2dSprite>()).Collection.transform.parent = gameObject.transform;
			go.transform.parent = gameObject.transform;
			go.transform.localPosition = _userPhoto.transform.localPosition;
			go.transform.localScale = new  Vector3(0.66f, 0.66f, 0.66f);
			// This overrides the "UI" layer set above, so the photo ends up on the "Picture"
			// layer.
			go.layer = LayerMask.NameToLayer("Picture");
			
			_userPhoto.SetActive(false);
		}
		else 
		{
			_userPhoto.SetActive(true);
		}

	}

}
