/*
 * Builds and scrolls a long vertical map made of one background object per stage, loading each
 * background lazily into the tmp array and placing it under Content at its entry in _stagePosY.
 * Start sizes the scroll area and calls SetLobbyBGList, which picks a starting stage and hands it
 * to checkMyPoint_re. That method loads the nearby backgrounds, jumps Content there and subscribes
 * HandleScroll, which then maps Content's Y to a stage on every scroll, loads the stages around it
 * and toggles their visibility, the home button and the star gauge. HomeButton and moveStage load
 * every background between the current and target stage one frame at a time behind a loading
 * overlay, then tween Content there with HOTween.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Networks;


public class WS_BackGroundScroll : MonoBehaviour {
	
	public GameObject Content;
	public tk2dUIScrollableArea Panel_Scroll;
	public tk2dUILayoutContainerSizer Lobby_list;
     
	/// <summary>
	/// Backgrounds indexed by stage minus one; a null slot means that stage is not loaded yet, and
	/// roadLobbyBG fills it.
	/// </summary>
	GameObject[] 	tmp;
	public GameObject HomeButtonObj;
	public WS_UIStarGauge _WS_UIStarGauge;
	public tk2dCameraAnchor anckor;
	
	private bool isScroll 		= false;
	/// <summary>
	/// Y that Content takes to show the last stage; computed in Start and replaced with fixed
	/// values for two screen scales.
	/// </summary>
	private float contentY;
	/// <summary>
	/// Zero-based stage index last computed by HandleScroll.
	/// </summary>
	private int 	tmpStage;
	
	/// <summary>
	/// Local Y of each stage background under Content, one entry per stage, descending by roughly
	/// 962 per stage; moving Content to the negated entry brings that stage to the top of the view.
	/// </summary>
	private float[] _stagePosY;
	
	private void Start()
    {
		if(tmp == null)
			tmp 		= new GameObject[GAME_DEFINE.MaxStage];
		
		// Lookups read this table up to index MaxStage-1, so it must hold at least MaxStage
		// entries.
		if(_stagePosY == null)
			_stagePosY	= new float[] 
			{-3.25f, -960f, -1922.56f, -2885.11f, -3847.67f, -4810.23f, -5772.79f, -6735.342f, -7697.9f, -8660.45f, -9623f, 
			 -10585.55f, -11548.11f, -12510.66f, -13473.21f, -14435.75f, -15398.28f, -16360.82f, -17323.37f, -18285.93f, 
			 -19248.5f,-20211.06f,-21173.62f,-22136.18f,-23098.74f,-24061.27f,-25023.83f,-25986.38f,-26948.93f,-27911.48f,
			 -28874.01f,-29836.57f,-30799.14f,-31761.7f,-32724.26f,-33686.83f,-34649.37f,-35611.92f,-36574.48f,-37536.98f,
			 -38499.53f,-39462.12f,-40424.68f,-41387.23f,-42349.79f,-43312.34f,-44274.9f,-45237.45f,-46199.98f,-47162.53f,
			 -48125.09f,-49087.65f,-50050.2f,-51012.75f,-51975.3f,-52937.86f,-53900.41f,-54862.98f,-55825.54f,-56788.1f,
			 -57750.65f,-58713.2f,-59675.75f,-60638.3f,-61600.85f,-62563.41f,-63525.97f,-64488.53f,-65451.1f,-66413.65f,
			 -67376.2f,-68338.75f,-69301.32f,-70241f,-71202f,-72163.1f,-73120.1f,-74079.1f,-75037.5f,-75998.5f,-76964.5f
			};
		
		// Negated sum of the first and last offsets; with only two stages it would be (-3.25 +
		// -960) * -1 = 963.25, and the scroll length below adds one more 960-unit screen.
		contentY = (_stagePosY[0] + _stagePosY[GAME_DEFINE.MaxStage-1])*-1;
		
		Panel_Scroll.ContentLength = contentY + 960;
		
		// These two screen scales use exact equality and replace both the scroll length and the
		// end position with fixed values.
		if( DorteRia.Global.Define.c_define.SCREEN_SCALE == 0.5625 )
		{
			Panel_Scroll.ContentLength = 75880;
			contentY = 74920F;
		}
		
		if( DorteRia.Global.Define.c_define.SCREEN_SCALE == 0.625 )
		{
			Panel_Scroll.ContentLength = 76000;
			contentY = 75040F;
		}
		
		
		SetLobbyBGList();
	}
	
	void Update() {
		
	}
	
	/// <summary>
	/// Chooses the opening stage: the player's own zone when the selected level equals the current
	/// game level minus one or is zero, otherwise the stage that holds the selected level.
	/// </summary>
	void SetLobbyBGList()
	{
		if (GAME_DEFINE.SELECT_LEVEL == GlobalVariable.c_gv.myInfo.game_level - 1 )
		{
			checkMyPoint_re(GlobalVariable.c_gv.levelZone);
		}
		else if( GAME_DEFINE.SELECT_LEVEL == 0 ) // top Button
		{
			checkMyPoint_re(GlobalVariable.c_gv.levelZone);
		}
		else
		{
			int __stage = 0;
			// Levels up to 10 sit in stage 1 and each later stage holds 15, so levels 11 and 25
			// give 0/15+2 and 14/15+2, both 2, and level 26 gives 3; the result is clamped to
			// MaxStage.
			if( GAME_DEFINE.SELECT_LEVEL <= 10 )
				__stage = 1;
			else
				__stage = (GAME_DEFINE.SELECT_LEVEL-10-1)/15+2;
			
			if(__stage > GAME_DEFINE.MaxStage)
				__stage = GAME_DEFINE.MaxStage;
			
			checkMyPoint_re(__stage);
		}
	}
	
	/// <summary>
	/// Loads the background for a 1-based stage once, renames it and its children to that stage,
	/// parents it to Content and places it at the stage's offset; an already filled slot is left
	/// alone.
	/// </summary>
	void roadLobbyBG(int __stage)
	{
		int __tmpStage = __stage;
		
		if(tmp[__stage-1] == null)
		{
			
			// Stages above 57 reuse earlier prefabs, e.g. stage 58 loads Stage_3 because 58 % 55
			// is 3.
			if( __stage > 57 )
			{
				__tmpStage = __stage % 55;
			}
			
			tmp[__stage-1] =  s_util.LoadLobbyBG("Stage_"+__tmpStage);
			
			tmp[__stage-1].tag 		= "stage_" + __stage.ToString("D2");
			tmp[__stage-1].name 	= "Stage_" + __stage;
			
			// The prefab's children carry the prefab's stage number and are renamed to the real
			// stage; the unlock child is optional, while the level-ball child is renamed without a
			// null check and so must exist.
			Transform UnlockStageObj = tmp[__stage-1].transform.FindChild("Unlock_NextStage_"+__tmpStage);
			
			if( UnlockStageObj != null )
			{
				UnlockStageObj.name = "Unlock_NextStage_"+__stage;
			}
			
			tmp[__stage-1].transform.FindChild("Stage" + __tmpStage.ToString("D2")+"_Levelball").name 
			= "Stage"+__stage.ToString("D2")+"_LevelBall";
			tmp[__stage-1].transform.parent			= Content.transform;
			
			tmp[__stage-1].transform.localPosition	= new Vector3(0,_stagePosY[__stage-1],0);
			
		}
	}
	
	/// <summary>
	/// Opens the map at a 1-based stage: the home button shows only when that stage is not the
	/// player's zone and never at the last stage, the stage and its neighbours are loaded, Content
	/// snaps to it and scroll handling starts.
	/// </summary>
	void checkMyPoint_re(int __stage)
	{
		HomeButtonObj.SetActive(false);
		
		if( __stage != GlobalVariable.c_gv.levelZone )
		{
			HomeButtonObj.SetActive(true);
		}
		
		bool __isMaxStage = false;
		
		if (__stage >= GAME_DEFINE.MaxStage)
		{
			__stage = GAME_DEFINE.MaxStage;
			__isMaxStage = true;
			HomeButtonObj.SetActive(false);
		}
		
		if((__stage-1) >= 0)
		{
			if(tmp[__stage-1] == null)
				roadLobbyBG(__stage);
		}
		
		if((__stage-2) >= 0)
		{
			if(tmp[__stage-2] == null)
				roadLobbyBG(__stage-1);
		}
		
		// tmp[__stage] is the next stage's slot; it is skipped at the last stage, where that index
		// would be past the array.
		if(!__isMaxStage)
		{
			if(tmp[__stage] == null)
				roadLobbyBG(__stage+1);
		}
		
		float tmpY = 0;
		
		// The last stage uses contentY so the view ends at the bottom of the map rather than at
		// the stage's top.
		if( __stage == GAME_DEFINE.MaxStage )
			tmpY = contentY;
		else
			tmpY = -1 * _stagePosY[__stage-1];
		Content.transform.localPosition = new Vector3(Content.transform.localPosition.x,tmpY,Content.transform.localPosition.z);
		
		Panel_Scroll.OnScroll += HandleScroll;
	}
	
	/// <summary>
	/// Same stage choice as SetLobbyBGList, but it subscribes HandleScroll first and calls
	/// checkMyPoint, which positions Content without loading any background.
	/// </summary>
	void setBgList()
	{	
		Panel_Scroll.OnScroll += HandleScroll;
		
		if (GAME_DEFINE.SELECT_LEVEL == GlobalVariable.c_gv.myInfo.game_level - 1 )
		{
			checkMyPoint(GlobalVariable.c_gv.levelZone);
		}
		else if( GAME_DEFINE.SELECT_LEVEL == 0 ) // top Button
		{
			checkMyPoint(GlobalVariable.c_gv.levelZone);
		}
		else
		{
			int __stage = 0;
			if( GAME_DEFINE.SELECT_LEVEL <= 10 )
				__stage = 1;
			else
				__stage = (GAME_DEFINE.SELECT_LEVEL-10-1)/15+2;
			
			if(__stage > GAME_DEFINE.MaxStage)
				__stage = GAME_DEFINE.MaxStage;
			
			checkMyPoint(__stage);
		}
	}
	
	void HandleScroll(tk2dUIScrollableArea obj)
	{
		isScroll = true;
		
		// The cast applies to Y before dividing, so this is integer division of the truncated Y: Y
		// 1500 gives index 1, Y 940 gives 0.
		tmpStage = (int)obj.contentContainer.transform.localPosition.y/960;
		
		// Within 32 units of the first 960 boundary the view already counts as the second stage.
		if( tmpStage == 0 )
		{
			if( (int)obj.contentContainer.transform.localPosition.y > 960-32 )
				tmpStage = 1;
		}
		
		if( tmpStage < 0 )
			tmpStage = 0;
		
		if( tmpStage > GAME_DEFINE.MaxStage-1 )
			tmpStage = GAME_DEFINE.MaxStage-1;
		
		// On the second-to-last index, coming within 80 units of contentY counts as the last
		// stage, because the last stage's view ends at contentY rather than at a multiple of 960.
		if( tmpStage+1 == GAME_DEFINE.MaxStage-1 )
		{
			if( obj.contentContainer.transform.localPosition.y >= contentY-80 )
				tmpStage = GAME_DEFINE.MaxStage-1;
		}
		
		_WS_UIStarGauge.setStageQuest(tmpStage+1);
		
		// Home is offered whenever the visible stage is not the player's zone, except at the last
		// stage when the zone is already at or past it.
		if( tmpStage+1 != GlobalVariable.c_gv.levelZone )
		{
			if( !HomeButtonObj.activeSelf )
				HomeButtonObj.SetActive(true);
			
			if( tmpStage == GAME_DEFINE.MaxStage-1 )
			{
				if( GlobalVariable.c_gv.levelZone >= GAME_DEFINE.MaxStage )
					HomeButtonObj.SetActive(false);
			}
		}
		else HomeButtonObj.SetActive(false);
		
		// Raised to at least 2 so the tmpStage-2 index below stays valid; the gauge and
		// home-button checks above used the unraised value.
		if(tmpStage <= 2)
		{
			tmpStage = 2;
		}
		
		// Loads 1-based stages tmpStage-1 through tmpStage+3, returning early near the end so no
		// index runs past the array; on those early returns the visibility changes below are
		// skipped.
		if( tmp[tmpStage-2] == null )
				roadLobbyBG(tmpStage-1);
		
		if( tmp[tmpStage-1] == null )
				roadLobbyBG(tmpStage);
		
		if( tmp[tmpStage] == null )
			roadLobbyBG(tmpStage+1);
		
		if( tmpStage+1 > GAME_DEFINE.MaxStage-1)
			return;
		
		if( tmp[tmpStage+1] == null )
			roadLobbyBG(tmpStage+2);
		
		if( tmpStage+2 > GAME_DEFINE.MaxStage-1 )
			return;
		
		if( tmp[tmpStage+2] == null )
			roadLobbyBG(tmpStage+3);
		
		
		// Keeps the stage just below the view active and hides the one two below it.
		if(tmpStage > 2)
		{
			tmp[tmpStage-1].SetActive(true);
			tmp[tmpStage-2].SetActive(false);
			
			if( tmpStage-1 == 0)
			{
				tmp[tmpStage-1].SetActive(true);
			}
		}
		
		// Shows the next two stages and hides the third one ahead if it is loaded.
		if(tmp.Length > tmpStage+4)
		{
			tmp[tmpStage+1].SetActive(true);
			tmp[tmpStage+2].SetActive(true);
			
			if( tmp[tmpStage+3] != null )
				tmp[tmpStage+3].SetActive(false);
		}
		
		// The second slot and the second-to-last slot are switched on whenever they are loaded,
		// regardless of the scroll position.
		if(tmp.Length > 2)
		{
			if(tmp[tmp.Length-2] != null)
				tmp[tmp.Length-2].SetActive(true);
		}
				
		if(tmp[1] != null)
			tmp[1].SetActive(true);
		
		tmp[tmpStage].SetActive(true);
	}
	
	/// <summary>
	/// Positions Content at a 1-based stage and updates the home button and gauge like
	/// checkMyPoint_re, but loads no backgrounds and does not subscribe HandleScroll.
	/// </summary>
	void checkMyPoint(int levelZone)
	{
		HomeButtonObj.SetActive(false);
		
		if( levelZone != GlobalVariable.c_gv.levelZone )
			HomeButtonObj.SetActive(true);
		
		bool __isMaxStage = false;
		
		if( levelZone >= GAME_DEFINE.MaxStage )
		{
			levelZone = GAME_DEFINE.MaxStage;
			__isMaxStage = true;
			HomeButtonObj.SetActive(false);
		}
		
		float tmpY = 0;
		
		if( levelZone == GAME_DEFINE.MaxStage )
			tmpY = contentY;
		else
			tmpY = -1 * _stagePosY[levelZone-1];

		Content.transform.localPosition = new Vector3(Content.transform.localPosition.x,tmpY,Content.transform.localPosition.z);
		
		_WS_UIStarGauge.setStageQuest(levelZone);
	}
	
	
	public void HomeButton()
	{
		StartCoroutine("_HoneButton");
	}
	
	/// <summary>
	/// Returns to the player's zone: takes the current index from Content's Y, shows the loading
	/// overlay, loads or activates every slot between there and the zone one per frame, then tweens
	/// Content over one second with moveComplete as the callback.
	/// </summary>
	IEnumerator _HoneButton()
	{
		int tmpStage1 = 0;
		
		tmpStage1 = (int)Content.transform.localPosition.y/960;
		
		HomeButtonObj.SetActive(false);
		
		int tmpStage = GlobalVariable.c_gv.levelZone;
		
		if( tmpStage > GAME_DEFINE.MaxStage )
			tmpStage = GAME_DEFINE.MaxStage;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			Loading.instance._Loading_k.SetActive(true);
		}
		else
		{
			Loading.instance._Loading.SetActive(true);
		}
		
		// HandleScroll is detached while slots are walked so it cannot hide backgrounds being
		// activated; it is reattached right after the tween starts, not after it finishes.
		Panel_Scroll.OnScroll -= HandleScroll;
		// The forward walk covers indices tmpStage1 to zone-1; the backward walk covers zone-1 to
		// tmpStage1-1 and only yields when a slot was loaded or switched on.
		if(tmpStage1 < tmpStage)
		{
			for(int i = tmpStage1; i < tmpStage; i++)
			{
				if(tmp[i] == null)
				{
					roadLobbyBG(i+1);
					yield return null;
				}
				else
				{
					tmp[i].SetActive(true);
					yield return null;
				}
			}
		}
		else
		{
			for(int i = tmpStage-1; i < tmpStage1; i++)
			{
				if(tmp[i] == null)
				{
					roadLobbyBG(i+1);
					yield return null;
				}
				else
				{
					if(!tmp[i].activeInHierarchy)
					{
						tmp[i].SetActive(true);
						yield return null;
					}
				}
			}
		}
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			Loading.instance._Loading_k.SetActive(false);
		}
		else
		{
			Loading.instance._Loading.SetActive(false);
		}
	
		
		float tmpY = 0;
		
		if( tmpStage == GAME_DEFINE.MaxStage )
			tmpY = contentY;
		else
			tmpY = -1 * _stagePosY[tmpStage-1];
		
		HOTween.To(Content.transform,1f,(new TweenParms().Prop("localPosition",
		new Vector3(Content.transform.localPosition.x,tmpY,Content.transform.localPosition.z)).Ease(EaseType.Linear)
		.OnComplete(moveComplete)));
		
		Panel_Scroll.OnScroll += HandleScroll;
	}
	
	/// <summary>
	/// Tween callback for the home move: shows the zone's quests in the gauge, clamped to MaxStage,
	/// and hides the home button.
	/// </summary>
	void moveComplete()
	{
		int tmpstage = GlobalVariable.c_gv.levelZone;
		
		if(tmpstage > GAME_DEFINE.MaxStage)
			tmpstage = GAME_DEFINE.MaxStage;
		
		_WS_UIStarGauge.setStageQuest(tmpstage);
		HomeButtonObj.SetActive(false);
	}
	
	/// <summary>
	/// Moves to a 1-based stage, keeping WS_StageManager.isMoving true while backgrounds load, then
	/// tweens Content there and hands __level to moveComplete1.
	/// </summary>
	IEnumerator _moveStage(int __stage,bool __isShowLevel = false,int __level=0)
	{
		WS_StageManager.isMoving = true;
		// Unlike _HoneButton this index is 1-based: Y 1500 gives stage 2.
		int tmpStage1 = (int)Content.transform.localPosition.y/960+1;
		
		HomeButtonObj.SetActive(false);
		
		int tmpStage = GlobalVariable.c_gv.levelZone;
		
		if( tmpStage > GAME_DEFINE.MaxStage )
			tmpStage = GAME_DEFINE.MaxStage;

		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			Loading.instance._Loading_k.SetActive(true);
		}
		else
		{
			Loading.instance._Loading.SetActive(true);
		}
			
		if(tmpStage1 < __stage)
		{
			// Moving down the map, every stage up to the target is loaded and activated, plus the
			// stage after the target unless the target is the last.
			for(int i = tmpStage1; i <= __stage; i++)
			{
				if(i == 0)
					continue;
				
				if(tmp[i-1] == null)	
				{
					roadLobbyBG(i);
					
					if(i == __stage)
					{
						if(i != GAME_DEFINE.MaxStage)
							roadLobbyBG(i+1);
					}
				}
				tmp[i-1].SetActive(true);
			}
		}
		else
		{
			// Moving up, stages 0 and 1 are skipped because each step also reads the stage below
			// through index i-2; each load waits one frame first.
			for(int i = tmpStage1; i >= __stage; i--)
			{
				if(i == 0 || i == 1)
					continue;
				
				if(tmp[i-1] == null)	
				{
					yield return null;
					roadLobbyBG(i);
				}
				
				
				if(tmp[i-2] == null)	
				{
					yield return null;
					roadLobbyBG(i-1);
				}
				tmp[i-1].SetActive(true);
			}
		}
		

		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			Loading.instance._Loading_k.SetActive(false);
		}
		else
		{
			Loading.instance._Loading.SetActive(false);
		}
		
		WS_StageManager.isMoving = false;
		
		float tmpy = 0;
		
		// The table is read before the last-stage override, so __stage must lie between 1 and the
		// table length.
		tmpy = -1 * _stagePosY[__stage-1];
		
		if( __stage == GAME_DEFINE.MaxStage )
			tmpy = contentY;
			
		// __level reaches moveComplete1 as the tween callback's first parameter.
		HOTween.To(Content.transform,1f,(new TweenParms().Prop("localPosition",
		new Vector3(Content.transform.localPosition.x,tmpy,Content.transform.localPosition.z)).Ease(EaseType.Linear)
		.OnComplete(moveComplete1,__level)));
		
	}
	
	public void moveStage(int __stage,bool __isShowLevel = false,int __level=0)
	{
		
		
		StartCoroutine(_moveStage(__stage,__isShowLevel,__level));
	}
	
	/// <summary>
	/// Recomputes the 1-based stage from the final Y with the same 32-unit early switch to stage 2,
	/// updates the home button and gauge, and for a positive level selects it and queues the
	/// level-info popup.
	/// </summary>
	void moveComplete1(TweenEvent __data)
	{
		int __Level = (int)__data.parms[0];
		
		int tmpstage = 0;
		
		tmpstage = (int)Content.transform.localPosition.y/960+1;
		
		if( tmpstage == 1 )
		{
			if( (int)Content.transform.localPosition.y >= 960- 32)
				tmpstage = 2;
		}
		
		if( tmpstage != GlobalVariable.c_gv.levelZone)
		{
			HomeButtonObj.SetActive(true);
		}
		else
		{
			HomeButtonObj.SetActive(false);
		}
		
		_WS_UIStarGauge.setStageQuest(tmpstage);
		
		if(__Level > 0)
		{
			GAME_DEFINE.SELECT_LEVEL = __Level;
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
		}
	}
	
	
}
