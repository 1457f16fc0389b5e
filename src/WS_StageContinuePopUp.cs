/*
 * Stage continue popup that shows a title and a description taken from s_XMLData.gameTextObj
 * entries 281 and 282. ShowPopup fills the texts, raises the lobby overlay, sets POPUP_STATE and
 * slides Main in from y 900. TweenComp then starts a looping pulse on the OK button and releases
 * isTween. Close slides the popup out, and TweenCompClose resets popup state.
 */
using DorteRia.Global;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WS_StageContinuePopUp : MonoBehaviour
{
	public GameObject Switch;

	public GameObject Main;

	public WSLobby _WSLobby;

	private bool isTween;

	public GameObject tTitle;

	public GameObject tdes1;

	public GameObject tTitle_kr;

	public GameObject tdes1_kr;

	public GameObject buttonOkay;

	private void initText()
	{
		// Korean builds write the texts through EasyFontTextMesh on the _kr objects, others
		// through tk2dTextMesh; the hidden set keeps whatever text it had.
		if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[281]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[282]["text"];
		}
		else
		{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[281]["text"];
			tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[282]["text"];
		}
	}

	public void ShowPopup()
	{
		GlobalVariable.c_gv.bShowPopup = true;
		if (isTween)
		{
			return;
		}
		if (GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		}
		initText();
		_WSLobby.BlockAlpha.SetActive(true);
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_STAGECONTINUE;
		isTween = true;
		// Main starts at y 900, above its resting y of 0; z stays at -30.4 through both slides.
		Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
		Switch.SetActive(true);
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc)
			.Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc)
			.Delay(0.4f));
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp()
	{
		// The check stops a reopened popup from stacking a second endless pulse on buttonOkay,
		// which would scale from the already enlarged size.
		if (!HOTween.IsTweening(buttonOkay.transform))
			HOTween.To(buttonOkay.transform, 0.7f, new TweenParms().Prop("localScale", buttonOkay.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		isTween = false;
	}

	public void Close()
	{
		if (!isTween)
		{
			if (GlobalVariable.c_gv.bEff_on)
			{
				AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
			}
			isTween = true;
			HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
		}
	}

	public void TweenCompClose()
	{
		// The overlay and bShowPopup stay up while any popup is queued; POPUP_STATE is reset
		// either way.
		if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			_WSLobby.BlockAlpha.SetActive(false);
			GlobalVariable.c_gv.bShowPopup = false;
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
