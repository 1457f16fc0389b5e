/*
 * Runs the in-game bottom bar, which has four item buttons and a slide-in option panel with BGM,
 * effect, help and quit buttons. Awake and RefillItem read GlobalVariable.c_gv.itemModel and the
 * player's game_level to set each button's visibility, its plus badge or count label, and a local
 * count. An item tap passes a chain of shared GameDefine and global gates. It then either opens
 * the purchase popup or arms the item through the GameDefine statics and lowers the local count.
 * While the option panel animates, isTween blocks further taps, and isOption records whether the
 * panel is open. The sound toggles write the global flags and save them with saveOptionData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using PathologicalGames;
using DorteRia.Global;

/// <summary>
/// Scene component whose public fields are serialized by Unity and assigned in the inspector; Awake
/// dereferences all of them without null checks.
/// </summary>
public class BottomUI : MonoBehaviour {
	/// <summary>
	/// Opened with the item's model index when the player taps an item whose local count is zero or
	/// less.
	/// </summary>
	public InGameItemPopUp	_InGameItemPopUp;
	/// <summary>
	/// Shown by ClickQuitButton after the board cursor is reset.
	/// </summary>
	public GameQuitPopup	_GameQuitPopup;

  /// <summary>
  /// Root object of each item button; Awake and RefillItem deactivate it while game_level is below
  /// that item's unlock_level.
  /// </summary>
  public GameObject DartObj;
  public GameObject SapObj;
  public GameObject WildObj;
  public GameObject DuckObj;

  /// <summary>
  /// Objects carrying a tk2dTextMesh for the remaining count; their text is rewritten only when
  /// leftCount is positive.
  /// </summary>
  public GameObject DartCnt;
  public GameObject SapCnt;
  public GameObject WildCnt;
  public GameObject DuckCnt;
  /// <summary>
  /// Count containers are always toggled opposite to the Plus badges, so exactly one of the pair is
  /// active for an unlocked item.
  /// </summary>
  public GameObject DartCntObj;
  public GameObject SapCntObj;
  public GameObject WildCntObj;
  public GameObject DuckCntObj;
  public GameObject DartPlus;
  public GameObject SapPlus;
  public GameObject WildPlus;
  public GameObject DuckPlus;

  /// <summary>
  /// Local counts copied from itemModel.leftCount. The item buttons decrement them on use, and only
  /// Awake and RefillItem overwrite them from the model again.
  /// </summary>
  public int DartNum;
  public int SapNum;
  public int WildNum;
  public int DuckNum;

  /// <summary>
  /// True only after the open sequence has fully finished; ClickOptionButton reads it to choose
  /// between opening and closing.
  /// </summary>
  private bool                     isOption;
  /// <summary>
  /// Sound button sprites switch between "Bt_option3"/"Bt_option3_off" for music and
  /// "Bt_option2"/"Bt_option2_off" for effects; the Off overlays are active while the matching
  /// sound is disabled.
  /// </summary>
  public GameObject BgmObj;
  public GameObject BgmOffObj;
  public GameObject EffectObj;
  public GameObject EffectOffObj;
  /// <summary>
  /// Panel buttons that showButton pops in one at a time; they stay inactive while the panel is
  /// closed.
  /// </summary>
  public GameObject BGMMotionObj;
  public GameObject EffectMotionObj;
  public GameObject QuitMotionObj;
  public GameObject HelpMotionObj;

  /// <summary>
  /// Panel root, moved between local y -400 when closed and y 0 when open while keeping the same z.
  /// </summary>
  public GameObject optionMain;
	public GameObject ItemBgObject;
	public GameManager _gameManager;
  /// <summary>
  /// Active only while the panel is fully open; OptionCompleteQuit turns it on and OptionComplete
  /// turns it off.
  /// </summary>
  public GameObject optionClose;
  /// <summary>
  /// Fetched once in Awake and used only by ClickHelpButton.
  /// </summary>
  private Helpshift.HelpshiftSdk _help;
  /// <summary>
  /// True from the start of an option-panel tween until OptionCompleteQuit or OptionComplete clears
  /// it; ClickOptionButton and ClickHelpButton ignore taps meanwhile.
  /// </summary>
  private bool isTween;


  // Use this for initialization
  void Awake () {
      // Visits every model entry and matches on index: 5 drives the Dart controls, 6 Sap, 7 Wild
      // and 19 Duck. An index missing from the array leaves its controls and count as the
      // inspector set them.
      for(int i = 0; i < GlobalVariable.c_gv.itemModel.Length; i ++)
      {
          if(GlobalVariable.c_gv.itemModel[i].index == 5)
          {
              DartNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              // The count is copied before the lock check, so a locked item still carries its
              // stock in DartNum even though its button is hidden.
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  DartObj.SetActive(false);
              }
              else
              {
                  DartObj.SetActive(true);
                  // A stock of zero or less shows the plus badge. For example, leftCount 0 turns
                  // on DartPlus and hides DartCntObj, while leftCount 3 shows the container and
                  // sets the label to "3".
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      DartPlus.SetActive(true);
                      DartCntObj.SetActive(false);
                  }
                  else
                  {
                      DartPlus.SetActive(false);
                      DartCntObj.SetActive(true);
                      DartCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          // Same lock and badge rules as the Dart block, applied to the Sap controls.
          if(GlobalVariable.c_gv.itemModel[i].index == 6)
          {
              SapNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  SapObj.SetActive(false);
              }
              else
              {
                  SapObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      SapPlus.SetActive(true);
                      SapCntObj.SetActive(false);
                  }
                  else
                  {
                      SapPlus.SetActive(false);
                      SapCntObj.SetActive(true);
                      SapCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          // Same rules for the Wild controls; the count object and badge are set in the reverse
          // order, which ends in the same state.
          if(GlobalVariable.c_gv.itemModel[i].index == 7)
          {
              WildNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  WildObj.SetActive(false);
              }
              else
              {
                  WildObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      WildCntObj.SetActive(false);
                      WildPlus.SetActive(true);
                  }
                  else
                  {
                      WildCntObj.SetActive(true);
                      WildPlus.SetActive(false);
                      WildCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          // Same rules for the Duck controls.
          if(GlobalVariable.c_gv.itemModel[i].index == 19)
          {
              DuckNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  DuckObj.SetActive(false);
              }
              else
              {
                  DuckObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      DuckPlus.SetActive(true);
                      DuckCntObj.SetActive(false);
                  }
                  else
                  {
                      DuckPlus.SetActive(false);
                      DuckCntObj.SetActive(true);
                      DuckCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
      }
      // Puts the panel in its closed state: the flag is cleared, the panel is parked at y -400,
      // and the close control and all four pop-in buttons are hidden so showButton can reveal them
      // later.
      isOption = false;
      _help = Helpshift.HelpshiftSdk.getInstance();

    optionMain.transform.localPosition = new Vector3(0, -400, -0.01009583f);

    optionClose.SetActive(false);

    BGMMotionObj.SetActive(false);
    EffectMotionObj.SetActive(false);
    QuitMotionObj.SetActive(false);
    HelpMotionObj.SetActive(false);

  }
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Gates run in order: touch must be enabled, no item may be armed yet (INGAME_ITEM_USE is 0),
	/// the state must be INGAME_PLAY, no network call may be running, the option panel must be
	/// closed, and no combo may be in progress. Any failing gate returns without playing a sound.
	/// </summary>
	public void ItemButtonDart(){
    if(GameDefine.isTouch == false)return;
    if(GameDefine.INGAME_ITEM_USE != 0)			return;                                                                                            
    if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)					return;
		if(GlobalVariable.c_gv.isNetworking == true)							return;	
		if(GameDefine.isOptionButton == true)									return;
		if(GlobalVariable.c_gv.isCombo )										return;
		
    // The click sound plays only after every gate has passed, and only when effects are on.
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
		
		// Item use needs a connection. An offline login or no network reachability queues the
		// no-internet popup, and nothing is armed or decremented.
		if(GlobalVariable.c_gv.isOfflineLogin)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			// With no local stock, the purchase popup opens for index 5. Otherwise the item is
			// armed in the shared statics, and that blocks all item taps until INGAME_ITEM_USE
			// returns to 0. The local count then drops by one, for example 2 to 1, but the label
			// text is left unchanged.
			if(DartNum <= 0)
		    {
				_InGameItemPopUp.showPopUp(5, true);
				
		    }
		    else
		    {
			    GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_DART;
			    GameDefine.INGAME_ITEM_FLAG  = true;
			    DartNum --;
		    }	
		}
	}
	
	/// <summary>
	/// Same gates, connection check and arming flow as ItemButtonDart, using index 6, SapNum and
	/// INGAME_ITEM_SAP.
	/// </summary>
	public void ItemButtonSap(){
    if(GameDefine.isTouch == false)return;
		if(GameDefine.INGAME_ITEM_USE != 0)			return;                                                                                            
    if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)					return;
		if(GlobalVariable.c_gv.isNetworking == true)							return;		
		if(GameDefine.isOptionButton == true)									return;
		if(GlobalVariable.c_gv.isCombo )										return;
		
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
		
		if(GlobalVariable.c_gv.isOfflineLogin)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(SapNum <= 0)
		    {
		 		_InGameItemPopUp.showPopUp(6, true);
		    }
		    else
		    {
			    GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_SAP;
			    GameDefine.INGAME_ITEM_FLAG  = true;
			    SapNum --;
		    }	
		}
	}
	
	/// <summary>
	/// Same flow as ItemButtonDart, using index 7, WildNum and INGAME_ITEM_WILD.
	/// </summary>
	public void ItemButtonWild(){
    if(GameDefine.isTouch == false)return;
		if(GameDefine.INGAME_ITEM_USE != 0)			return;                                                                                            
    if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)					return;
		if(GlobalVariable.c_gv.isNetworking == true)							return;		
		if(GameDefine.isOptionButton == true)									return;
		if(GlobalVariable.c_gv.isCombo )										return;
		
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
		
		if(GlobalVariable.c_gv.isOfflineLogin)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(WildNum <= 0)
		    {
		  		_InGameItemPopUp.showPopUp(7, true);
		    }
		    else
		    {
			    GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_WILD;
			    GameDefine.INGAME_ITEM_FLAG  = true;
			    WildNum --;
		    }	
		}
	}
	
	/// <summary>
	/// Same flow as ItemButtonDart, using index 19, DuckNum and INGAME_ITEM_DUCKHAMMER.
	/// </summary>
	public void ItemButtonDuckHammer(){
    if(GameDefine.isTouch == false)return;
		if(GameDefine.INGAME_ITEM_USE != 0)			return;                                                                                            
    if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)					return;
		if(GlobalVariable.c_gv.isNetworking == true)							return;	
		if(GameDefine.isOptionButton == true)									return;
		if(GlobalVariable.c_gv.isCombo )										return;
		
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
		
		if(GlobalVariable.c_gv.isOfflineLogin)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
		}
		else
		{
			if(DuckNum <= 0)
		    {
		  		_InGameItemPopUp.showPopUp(19, true);
		    }
		    else
		    {
			    GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_DUCKHAMMER;
			    GameDefine.INGAME_ITEM_FLAG  = true;
			    DuckNum --;
		    }	
		}
	}
	
	/// <summary>
	/// Runs the same pass as Awake, so visibility, badges, labels and local counts match the
	/// current itemModel and game_level. Any decrements made by the item buttons since the last
	/// sync are replaced by the model's leftCount.
	/// </summary>
	public void RefillItem()
	{
		
		for(int i = 0; i < GlobalVariable.c_gv.itemModel.Length; i ++)
      {
          if(GlobalVariable.c_gv.itemModel[i].index == 5)
          {
              DartNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  DartObj.SetActive(false);
              }
              else
              {
                  DartObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      DartPlus.SetActive(true);
                      DartCntObj.SetActive(false);
                  }
                  else
                  {
                      DartPlus.SetActive(false);
                      DartCntObj.SetActive(true);
                      DartCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          if(GlobalVariable.c_gv.itemModel[i].index == 6)
          {
              SapNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  SapObj.SetActive(false);
              }
              else
              {
                  SapObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      SapPlus.SetActive(true);
                      SapCntObj.SetActive(false);
                  }
                  else
                  {
                      SapPlus.SetActive(false);
                      SapCntObj.SetActive(true);
                      SapCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          if(GlobalVariable.c_gv.itemModel[i].index == 7)
          {
              WildNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  WildObj.SetActive(false);
              }
              else
              {
                  WildObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      WildCntObj.SetActive(false);
                      WildPlus.SetActive(true);
                  }
                  else
                  {
                      WildCntObj.SetActive(true);
                      WildPlus.SetActive(false);
                      WildCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
          if(GlobalVariable.c_gv.itemModel[i].index == 19)
          {
              DuckNum = GlobalVariable.c_gv.itemModel[i].leftCount;
              
              if(GlobalVariable.c_gv.myInfo.game_level < GlobalVariable.c_gv.itemModel[i].unlock_level)
              {
                  DuckObj.SetActive(false);
              }
              else
              {
                  DuckObj.SetActive(true);
                  if(GlobalVariable.c_gv.itemModel[i].leftCount <= 0)
                  {
                      DuckPlus.SetActive(true);
                      DuckCntObj.SetActive(false);
                  }
                  else
                  {
                      DuckPlus.SetActive(false);
                      DuckCntObj.SetActive(true);
                      DuckCnt.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.itemModel[i].leftCount.ToString();
                  }
              }
          }
          
      }
		
	}

  /// <summary>
  /// Toggles the panel. Taps are ignored while a tween runs or outside INGAME_PLAY. isTween is
  /// raised before either tween starts and is lowered only by the matching completion callback.
  /// </summary>
  public void ClickOptionButton(){
	  if(isTween == true )return;
    if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) return;
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
	  isTween = true;
	  
    if(isOption == false){
		  // Set as soon as opening begins so the item buttons stop responding; only OptionComplete
		  // clears it, after the panel has closed.
		  GameDefine.isOptionButton = true;
      // The sound sprites are refreshed from the global flags on every open, so they show the
      // current setting however it was changed.
      if(GlobalVariable.c_gv.bBg_on){
        BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3");
        BgmOffObj.SetActive(false);
      }else{
        BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3_off");
        BgmOffObj.SetActive(true);
      }
      
      if(GlobalVariable.c_gv.bEff_on){
        EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2");
        EffectOffObj.SetActive(false);
      }else{
        EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2_off");
        EffectOffObj.SetActive(true);
      }
      

      // Opens with a 0.3 s EaseOutBack tween to y 0; when it completes, OptionComplete1 starts the
      // button pop-in chain.
      HOTween.To(optionMain.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -0.01009583f)).Ease(EaseType.EaseOutBack).OnComplete(OptionComplete1));
      
    }else{
      // Closes with a 0.3 s EaseInBack tween back to y -400; when it completes, OptionComplete
      // resets the flags and hides the buttons.
      HOTween.To(optionMain.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, -400, -0.01009583f)).Ease(EaseType.EaseInBack).OnComplete(OptionComplete));
    }
    
    DorteRia.Data.c_data.saveOptionData();
  }

  /// <summary>
  /// Completion callback of the open tween; it starts showButton by name.
  /// </summary>
  private void OptionComplete1(){
	  StartCoroutine("showButton");
  }

  /// <summary>
  /// Reveals BGM, Effect, Help and Quit 0.1 s apart. Each button starts at scale 0.8 and grows to
  /// 1.2 over 0.1 s, then its callback shrinks it to 1.0 over another 0.1 s. The Quit pop starts
  /// about 0.3 s in, so the panel becomes usable about 0.4 s after the slide ends.
  /// </summary>
  IEnumerator showButton(){
	  BGMMotionObj.SetActive(true);
	  BGMMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	  HOTween.To(BGMMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteBGM));
	  yield return new WaitForSeconds(0.1f);
	  EffectMotionObj.SetActive(true);
	  EffectMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	  HOTween.To(EffectMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteEffect));
	  yield return new WaitForSeconds(0.1f);
	  HelpMotionObj.SetActive(true);
	  HelpMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	  HOTween.To(HelpMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteHelp));
	  yield return new WaitForSeconds(0.1f);
	  QuitMotionObj.SetActive(true);
	  QuitMotionObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	  HOTween.To(QuitMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.Linear).OnComplete(OptionCompleteQuit));
  }
  
  /// <summary>
  /// Second half of the BGM pop, settling the button back to unit scale; the next three methods do
  /// the same for their buttons.
  /// </summary>
  private void OptionCompleteBGM(){
	  HOTween.To(BGMMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).Ease(EaseType.Linear));
  }
  private void OptionCompleteEffect(){
	  HOTween.To(EffectMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).Ease(EaseType.Linear));
  }
  private void OptionCompleteHelp(){
	  HOTween.To(HelpMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).Ease(EaseType.Linear));
  }
  /// <summary>
  /// Quit is the last button to pop, so its completion marks the panel fully open, releases isTween
  /// and shows the close control.
  /// </summary>
  private void OptionCompleteQuit(){
	  HOTween.To(QuitMotionObj.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).Ease(EaseType.Linear));
	  isOption = true;
	  isTween = false;
	  
	  optionClose.SetActive(true);
  }
  /// <summary>
  /// Completion of the close tween. It restores the closed state that Awake sets up, so the next
  /// open starts with hidden buttons and can pop them in again.
  /// </summary>
  private void OptionComplete(){
	  optionClose.SetActive(false);
	  GameDefine.isOptionButton = false;
	  isOption = false;
	  isTween = false;
	  
	  BGMMotionObj.SetActive(false);
	  EffectMotionObj.SetActive(false);
	  QuitMotionObj.SetActive(false);
	  HelpMotionObj.SetActive(false);
  }
  /// <summary>
  /// The click sound is gated on the effect flag, not on music. Turning music off stops all audio.
  /// Turning it on stops everything first, then plays BOSSBGM in boss missions and SCOREBGM in any
  /// other mission.
  /// </summary>
  public void ClickBGMButton(){
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
    
    if(GlobalVariable.c_gv.bBg_on){
      AudioController.StopAll();
      GlobalVariable.c_gv.bBg_on = false;
      BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3_off");
      BgmOffObj.SetActive(true);
    }else{
      GlobalVariable.c_gv.bBg_on = true;
      if(GlobalVariable.c_gv.bBg_on)
      {
		    if(_gameManager._gameModel.mission == GameDefine.MISSION_TYPE_BOSS){
			    AudioController.StopAll();
			    
	        AudioController.Play(SoundCommon.BOSSBGM);
		    }
		    else{
			    AudioController.StopAll();
			    
  	      AudioController.Play(SoundCommon.SCOREBGM);
		    }
      }
      BgmObj.GetComponent<tk2dSprite>().SetSprite("Bt_option3");
      BgmOffObj.SetActive(false);
    }

    // Saves the option flags after every toggle.
    DorteRia.Data.c_data.saveOptionData();
  }

  /// <summary>
  /// The click check runs before the flag flips. As a result, turning effects off still plays one
  /// click, and turning them on plays none.
  /// </summary>
  public void ClickEffectButton(){
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
    if(GlobalVariable.c_gv.bEff_on){
      GlobalVariable.c_gv.bEff_on = false;
      EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2_off");
      EffectOffObj.SetActive(true);
    }else{
      GlobalVariable.c_gv.bEff_on = true;
      EffectObj.GetComponent<tk2dSprite>().SetSprite("Bt_option2");
      EffectOffObj.SetActive(false);
    }
    DorteRia.Data.c_data.saveOptionData();
  }

  /// <summary>
  /// Unlike the item buttons, this is not blocked by an open option panel or a running combo, only
  /// by the touch lock, a non-play state or a network call.
  /// </summary>
  public void ClickQuitButton(){
    if(GameDefine.isTouch == false)return;
		if(GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY)					return;
		if(GlobalVariable.c_gv.isNetworking == true)							return;		
    
    if(GlobalVariable.c_gv.bEff_on)
    {
      AudioController.Play(SoundCommon.ONBUTTONCLICK);   
    }
    
    _gameManager._blockUtil.SetCursor(0, 0, false);
		_GameQuitPopup.ShowPopup(true);
  }
  
  /// <summary>
  /// Opens the Helpshift FAQ screen with player metadata attached. It is ignored while the option
  /// panel animates and needs a connection, just like the item buttons.
  /// </summary>
  public void ClickHelpButton() {
	  if( isTween == true) return;
      if(GlobalVariable.c_gv.bEff_on)
      {
          AudioController.Play(SoundCommon.ONBUTTONCLICK);
      }
	  if(GlobalVariable.c_gv.isOfflineLogin)
	  {
		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
	  }
	  else if(Application.internetReachability == NetworkReachability.NotReachable)
	  {
		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
	  }
	  else
	  {
		  Dictionary<string,object> metadata = new Dictionary<string, object>();
		  // The user id is added only when bLogin is set; the version, jewel count and current
		  // level are always sent.
		  if(GlobalVariable.c_gv.bLogin)
		  {
			  metadata.Add( "FBUserID" , GlobalVariable.c_gv.myInfo.uid );
		  }
		  metadata.Add( "GameVersion" , 133 );
		  metadata.Add( "Jewel" , GlobalVariable.c_gv.myInfo.jewel );
		  metadata.Add( "CurrentLevel" , GlobalVariable.c_gv.myInfo.game_level );	
		
		  _help.showFAQsWithMeta(metadata);
	  }
  }
  
}
