using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;

/// <summary>
/// Jewel shop, in the lobby and in the level: the first six packs of c_xml.JewelInfoObj, bought
/// through UnibillManager. A bought pack is credited by the BUY_JEWEL reply (c_network), which
/// closes this popup; a failed purchase leaves it open.
/// </summary>
public class WS_JewelShopPopUp : MonoBehaviour
{
	public GameObject Switch;
	public GameObject Main;
	public GameObject SaleMark;
	public WSLobby _WSLobby;
	public Jewel_UI _Jewel_UI;

	public GameObject Pack1Text;
	public GameObject Pack2Text;
	public GameObject Pack3Text;
	public GameObject Pack4Text;
	public GameObject Pack5Text;
	public GameObject Pack6Text;

	private bool isTween = false;

	/// <summary>
	/// Each pack shows its jewels and price. Sale prices are marked when the shop comes from the
	/// sale event popup (isEventPopup) or a sale runs.
	/// </summary>
	public void ShowPopUp()
	{
		GlobalVariable.c_gv.bShowPopup = true;
		if(isTween) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEIN);

		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)
		{
			_WSLobby.BlockAlpha.SetActive(true);
		}
		else
		{
			_Jewel_UI.ShowUI();
		}

		GameObject[] packs = { Pack1Text, Pack2Text, Pack3Text, Pack4Text, Pack5Text, Pack6Text };
		for(int i = 0; i < packs.Length; i++)
		{
			packs[i].GetComponent<tk2dTextMesh>().text = c_xml.JewelInfoObj[i]["jewel"] + " Jewels  USD " + c_xml.JewelInfoObj[i]["dollar"];
		}
		SaleMark.SetActive(GlobalVariable.c_gv.isEventPopup || GlobalVariable.c_gv.isSaleEvent);

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_JEWLESHOP;
		isTween = true;
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void ClosePopUp()
	{
		if(isTween) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

		isTween = true;
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	/// <summary>
	/// The blocker stays while another popup is queued (the one that sent the player here).
	/// </summary>
	public void TweenCompClose()
	{
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)
			{
				_WSLobby.BlockAlpha.SetActive(false);
			}
			GlobalVariable.c_gv.bShowPopup = false;
		}
		if(GlobalVariable.c_gv.iGameState != GAME_STATE.START)
		{
			_Jewel_UI.HideUI();
		}

		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	public void ShopButton1()
	{
		buyJewel(0);
	}

	public void ShopButton2()
	{
		buyJewel(1);
	}

	public void ShopButton3()
	{
		buyJewel(2);
	}

	public void ShopButton4()
	{
		buyJewel(3);
	}

	public void ShopButton5()
	{
		buyJewel(4);
	}

	public void ShopButton6()
	{
		buyJewel(5);
	}

	/// <summary>
	/// Unibill's item list holds the packs by lid in order, with the starter pack at index 4
	/// (WS_StarterPackPopUp) between lid 4 and lid 5.
	/// </summary>
	private void buyJewel(int __pack)
	{
		if(GlobalVariable.c_gv.isNetworking) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONBUTTONCLICK);

		int lid = int.Parse(c_xml.JewelInfoObj[__pack]["lid"]);
		GameObject.Find("UnibillInappManager").GetComponent<UnibillManager>().purchaseItem(lid < 5 ? lid - 1 : lid);
	}
}
