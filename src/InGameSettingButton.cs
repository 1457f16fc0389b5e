/*
 * In-game button handlers that do not act directly. Instead they write requests into GameDefine
 * static fields for other code to read, covering item selection, continue-popup choices and
 * closing the item panel.
 */
using UnityEngine;

public class InGameSettingButton : MonoBehaviour{
	GameManager _gameManager;

	public InGameSettingButton(GameManager __gameManager){
		_gameManager = __gameManager;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Click_Setting() {
		goResult(0);
	}

	public void click_Quit() {

	}

	public void click_Sound() {
	}

	public void click_BGM() {
	}

	void goResult(int type)
	{

	}

	/// <summary>
	/// Each item button selects its item only when touch is enabled, no item is already selected
	/// (INGAME_ITEM_USE is 0) and the game is in the play state. Otherwise the tap is ignored, so
	/// one selection cannot overwrite another.
	/// </summary>
	public void ItemButtonDart(){
		if (GameDefine.isTouch == false) {
			return;
		}
		if (GameDefine.INGAME_ITEM_USE != 0) {
			return;
		}
		if (GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) {
			return;
		}
		GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_DART;
		GameDefine.INGAME_ITEM_FLAG = true;
	}

	public void ItemButtonSap(){
		if (GameDefine.isTouch == false) {
			return;
		}
		if (GameDefine.INGAME_ITEM_USE != 0) {
			return;
		}
		if (GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) {
			return;
		}
		GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_SAP;
		GameDefine.INGAME_ITEM_FLAG = true;
	}	

	public void ItemButtonWild(){
		if (GameDefine.isTouch == false) {
			return;
		}
		if (GameDefine.INGAME_ITEM_USE != 0) {
			return;
		}
		if (GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) {
			return;
		}
		GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_WILD;
		GameDefine.INGAME_ITEM_FLAG = true;
	}	

	public void ItemButtonDuckHammer(){
		if (GameDefine.isTouch == false) {
			return;
		}
		if (GameDefine.INGAME_ITEM_USE != 0) {
			return;
		}
		if (GameDefine.INGAME_STATE != GameDefine.INGAME_PLAY) {
			return;
		}
		GameDefine.INGAME_ITEM_USE = GameDefine.INGAME_ITEM_DUCKHAMMER;
		GameDefine.INGAME_ITEM_FLAG = true;
	}	

	public void testFailedGame(){
	}

	/// <summary>
	/// Both continue-popup buttons write the same POPUP_INGAME_BUTTON field, so the last one
	/// pressed is the value left for the reader.
	/// </summary>
	public void CloseContinuePopUp(){
		GameDefine.POPUP_INGAME_BUTTON = GameDefine.POPUP_CONTINUE_CLOSE;
	}

	public void Buy5MovesButton(){
		GameDefine.POPUP_INGAME_BUTTON = GameDefine.POPUP_CONTINUE_BUY_MOVE;
	}

	public void CloseInGameItem(){
		GameDefine.INGAME_ITEM_CLOSE_FLAG = true;
	}
}
