/*
 * Slides a coin counter panel in from above and back out, and shows the player's coin total with
 * thousands separators. isTween blocks ShowUI and HideUI while a tween runs, and their completion
 * callbacks clear it. ClickButton hides the panel and opens the coin shop. Before the shop, it
 * queues the popup that is currently shown.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using Holoville.HOTween;


public class Coin_UI : MonoBehaviour {

  public GameObject                _NumText;
  public GameObject                Switch;
  public GameObject                Main;
  private bool                     isTween;

  public InGameLevelInfoPopup _InGameLevelInfoPopup;
  
  // Use this for initialization
  void Start () {
	
  }
	
  // Update is called once per frame
  void Update () {
	
  }
  
  /// <summary>
  /// The text is refreshed before the panel moves. The panel snaps to y 200 and eases down to y 0
  /// over 0.5 s with EaseOutBack.
  /// </summary>
  public void ShowUI(){
	  if(isTween == true) return;
	  SetCoinText((int)DorteRia.Global.GlobalVariable.c_gv.myInfo.coin);
	  isTween = true;
	  
	  Main.transform.localPosition = new Vector3(0, 200, -30.4f);
	  Switch.SetActive(true);
	  
      HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
      
  }
  
  public void TweenComp(){
  	isTween = false;
  }
  
  /// <summary>
  /// Slides back to y 200 in 0.3 s; Switch stays active until TweenCompClose runs.
  /// </summary>
  public void HideUI(){
	  if(isTween == true) return;
	  isTween = true;
      HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 200, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
  }
  
  public void TweenCompClose(){
  	isTween = false;
  	Switch.SetActive(false);
  }

  
  public void ClickButton(){
    
    // Does nothing when the coin shop is already the current popup.
    if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_COINSHOP){ return; }
    HideUI();
    // setIsTween clears isTween again 1.2 s later.
    isTween = true;
    StartCoroutine("setIsTween");
    if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEITEM)
    {
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEITEM);
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
    }
    
    // From level info, the shop needs a connection. When offline, the no-internet popup is queued
    // in place of the shop, after level info has been re-queued.
    if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
    {
      _InGameLevelInfoPopup.closePopup();
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
      
      if(DorteRia.Global.GlobalVariable.c_gv.isOfflineLogin)
    {
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
      return;
    }
        
    if(Application.internetReachability == NetworkReachability.NotReachable)
    {
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
      return;
    }
    
      POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
    }
    
  }
  
  IEnumerator setIsTween(){
    yield return new WaitForSeconds(1.2f);
    isTween = false;

  }
  
  /// <summary>
  /// Walks the digits from right to left and inserts a comma before each completed group of three.
  /// For example, 1234567 becomes "1,234,567" and 999 stays "999".
  /// </summary>
  public void SetCoinText(int _num)
  {
      string _stringNum = _num.ToString();
      char[] _charSplit = _stringNum.ToCharArray();
      int index = 0;
      StringBuilder _strF = new StringBuilder();
      for(int i = _charSplit.Length - 1; i >= 0; i--)
      {
          if(index > 0 && (index % 3) == 0)
          {
              _strF.Insert(0, ',');
          }
          
          _strF.Insert(0, _charSplit[i]);
          index++;
      }
      
      _NumText.GetComponent<tk2dTextMesh>().text = _strF.ToString();
  }
}
