/*
 * showPopUp looks the item up in c_gv.itemModel, marks the level as in a popup and slides Main in;
 * CloseButton slides it out and TweenCompClose hands control back. isTween shuts out every button
 * while a slide runs. BuyButton either sends the exchange request or queues this popup under the
 * jewel shop.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Data.Model;

/// <summary>
/// Offer to buy an in-game item (BottomUI: dart 5, shovel 6, wild 7, duck hammer 19) with jewels.
/// The EXCHANGE reply (type 41) refills BottomUI and closes this popup; with too few jewels the
/// jewel shop opens and this popup comes back after it.
/// </summary>
public class InGameItemPopUp : MonoBehaviour
{
	public GameObject Switch;
	public GameObject Main;
	public GameObject ItemName;
	public GameObject PriceText;

	public Game _game;
	public Jewel_UI _Jewel_UI;

	public int ItemIndex;

	/// <summary>
	/// Set by showPopUp; BuyButton reads its price, so a purchase needs the popup shown first.
	/// </summary>
	private c_item _item;
	private bool isTween = false;

	public void showPopUp(int itemIndex, bool flag)
	{
		if(isTween) return;

		ItemIndex = itemIndex;
		// The last itemModel entry whose index equals itemIndex is kept.
		for(int i = 0; i < GlobalVariable.c_gv.itemModel.Length; i++)
		{
			if(GlobalVariable.c_gv.itemModel[i].index == itemIndex)
			{
				_item = GlobalVariable.c_gv.itemModel[i];
			}
		}
		ItemName.GetComponent<tk2dTextMesh>().text = _item.item_name;
		PriceText.GetComponent<tk2dTextMesh>().text = _item.price;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEIN);

		GlobalVariable.c_gv.bShowPopup = true;
		GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMEITEM;
		_game.BlackBg.SetActive(true);
		_Jewel_UI.ShowUI();

		isTween = true;
		// Main starts 900 units above its rest place and eases down to zero over half a second.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void CloseButton()
	{
		if(isTween) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

		isTween = true;
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	/// <summary>
	/// Play resumes only when no other popup is queued.
	/// </summary>
	public void TweenCompClose()
	{
		// When BuyButton has queued popups, they are already in POPUP_MANAGER when this runs 0.3
		// seconds later, so the black background and bShowPopup stay set for them.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
			GlobalVariable.c_gv.bShowPopup = false;
			_game.BlackBg.SetActive(false);
		}
		_Jewel_UI.HideUI();

		// Zero lets Game.Update show the next queued popup on a later frame.
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	public void BuyButton()
	{
		if(isTween || GlobalVariable.c_gv.isNetworking) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONBUTTONCLICK);

		// Example: a price of 10 with 7 jewels queues INGAMEITEM then JEWLESHOP; Game.Update takes
		// the last id first, so the jewel shop opens, and once it closes this popup returns for
		// the same ItemIndex.
		if(GlobalVariable.c_gv.myInfo.jewel < int.Parse(_item.price))
		{
			CloseButton();
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEITEM);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_ingameitem;
			return;
		}

		Dictionary<string, string> _postObj = new Dictionary<string, string>();
		_postObj.Add("target_item", "useitem");
		_postObj.Add("target_id", ItemIndex.ToString());
		_postObj.Add("gid", GAME_DEFINE.SELECT_LEVEL.ToString());
		_postObj.Add("device", "android");
		_postObj.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());

		// A logged-in player sends the access token; otherwise the device ids go, plus the guest
		// uid to EXCHANGE when isFBLogin is set, else the request goes to EXCHANGE_NF.
		if(GlobalVariable.c_gv.bLogin)
		{
			_postObj.Add("access_token", c_facebook.s_userAccessToken);
			c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_store_jewel_3, false);
		}
		else
		{
			_postObj.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			_postObj.Add("ccid", GlobalVariable.c_gv.sCid);

			if(GlobalVariable.c_gv.isFBLogin)
			{
				_postObj.Add("uid", GlobalVariable.c_gv.sGuest_uid);
				c_network.setPost(c_url.EXCHANGE, _postObj, c_network.TYPE_store_jewel_3, false);
			}
			else
			{
				c_network.setPost(c_url.EXCHANGE_NF, _postObj, c_network.TYPE_store_jewel_3, false);
			}
		}
	}
}
