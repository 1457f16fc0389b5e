/*
 * Drives a slide-in jewel panel that shows the player's jewel balance and opens the jewel shop
 * from other popups. `ShowUI` and `HideUI` tween the Main transform between y=200 and y=0 with
 * HOTween. The shared `isTween` flag blocks any new show, hide or click until the running tween's
 * completion callback, or the `setIsTween` coroutine, clears it. `ClickButton` closes whichever
 * popup is open and queues it, followed by the jewel shop or the no-internet popup, into the popup
 * manager.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Global;
using System.Security.Cryptography;
using System.Text;
using Holoville.HOTween;

public class Jewel_UI : MonoBehaviour {

	public GameObject _NumText;
	public GameObject Switch;
	public GameObject Main;

	/// <summary>
	/// Set true while a tween or the click cooldown is running, and checked first by every entry
	/// point.
	/// </summary>
	private bool isTween;

	public InGameItemPopUp _InGameItemPopUp;
	public WS_MoreLifePopUp _WS_MoreLifePopUp;
	public WS_CoinShopPopUp _WS_CoinShopPopUp;
	public GameEndPopup _GameEndPopup;
	public GameObject saleMarkObj;

    public void ShowUI()
    {
		if(isTween == true){
			return;
		}
        
		// The sale badge mirrors the global sale-event flag each time the panel opens.
		if(GlobalVariable.c_gv.isSaleEvent)
		{
			saleMarkObj.SetActive(true);
		}
		else
		{
			saleMarkObj.SetActive(false);
		}
		
		setJewelUI(GlobalVariable.c_gv.myInfo.jewel);

        isTween = true;

        // The panel starts 200 units up and slides down to y=0, keeping z at -30.4.
        Main.transform.localPosition = new Vector3(0,200,-30.4f);
        Switch.SetActive(true);

		HOTween.To (Main.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0,0,-30.4f))
			.Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}
    public void TweenComp()
    {
		isTween = false;
    }

    public void HideUI()
    {
		if(isTween == true){
			return;
		}
		
		isTween = true;
		// Reverses the show tween: the panel eases back to y=200, and `Switch` is hidden only when
		// the tween completes.
		HOTween.To (Main.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (0,200,-30.4f))
			.Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	public void TweenCompClose()
	{
		isTween = false;
		Switch.SetActive(false);
	}
    public void ClickButton()
    {
        if (isTween == true)
		{
			return;
		}

		// Clicks are ignored while a network request is in progress or while the game is in its
		// play state.
		if(GlobalVariable.c_gv.isNetworking || GameDefine.INGAME_STATE == GameDefine.INGAME_PLAY){
			return;
		}
        
		if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_JEWLESHOP)
		{
		    return;
		}
        
		isTween = true;

        // The click has no tween, so this coroutine releases `isTween` after 1.2 seconds, acting
        // as a cooldown.
        StartCoroutine("setIsTween");

        GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_ingamejewel;
        
		if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEITEM)
		{
			_InGameItemPopUp.CloseButton();

			// The closed popup is added first and the jewel shop second, in that order.
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEITEM);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
		}
		if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_MORELIFE)
        {
            _WS_MoreLifePopUp.Close();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_MORELIFE);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
		}
        if(POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_COINSHOP)
        {
            _WS_CoinShopPopUp.ClosePopUp();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_COINSHOP);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);		
		}
        if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMECONTINUE)
        {
			_GameEndPopup.close_popupContinue();

            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMECONTINUE);

            // Offline logins and an unreachable network queue the no-internet popup in place of
            // the jewel shop.
            if(GlobalVariable.c_gv.isOfflineLogin){
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}else if(Application.internetReachability == NetworkReachability.NotReachable){
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }else{
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			}
		}
	}

    IEnumerator setIsTween()
    { 
		yield return new WaitForSeconds(1.2f);
		isTween = false;
	}
	
	public void setJewelUI(int _num){

		string text =  _num.ToString();
		char[] moveCharArray = text.ToCharArray();
		
		int j = 0;
		System.Text.StringBuilder formatedText = new System.Text.StringBuilder();
		
		// Walks the digits from last to first and inserts a comma before every completed group of
		// three, so 1234567 becomes "1,234,567".
		for(int i = moveCharArray.Length -1 ; i >=0 ; --i){
			
			if(j > 0 && j % 3 == 0){
				formatedText.Insert(0,',');
			}
			
			formatedText.Insert(0, moveCharArray[i]);
			j++;
		}
		
		_NumText.GetComponent<tk2dTextMesh>().text =  formatedText.ToString();
	}
   
}
