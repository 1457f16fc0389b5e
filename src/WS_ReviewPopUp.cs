/*
 * Shows and hides a review request popup with HOTween and routes its two buttons. ShowPopup marks
 * a popup as shown, raises the lobby's blocking overlay, sets POPUP_STATE and slides Main in from
 * y 900 with a short squash and settle during the slide. isTween blocks both opening and closing
 * while a slide runs. Close slides the popup back out, and TweenCompClose resets state, lowering
 * the overlay only when no popup waits in POPUP_MANAGER.
 */
using DorteRia.Data;
using DorteRia.Global;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WS_ReviewPopUp : MonoBehaviour
{
	public GameObject Switch;

	public GameObject Main;

	public WSLobby _WSLobby;

	private bool isTween;

	public GameObject tTitle;

	public GameObject tdes1;

	public GameObject tPass;

	public GameObject tno;

	public GameObject tTitle_kr;

	public GameObject tdes1_kr;

	public GameObject tdes2_kr;

	public GameObject tPass_kr;

	public GameObject tno_kr;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Korean builds show five _kr objects, including a second description with no non-Korean
	/// counterpart; only visibility changes here, no text is set.
	/// </summary>
	private void initText()
	{
		if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tPass.SetActive(false);
			tno.SetActive(false);
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tdes2_kr.SetActive(true);
			tPass_kr.SetActive(true);
			tno_kr.SetActive(true);
		}
		else
		{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tPass.SetActive(true);
			tno.SetActive(true);
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tdes2_kr.SetActive(false);
			tPass_kr.SetActive(false);
			tno_kr.SetActive(false);
		}
	}

	public void ShowPopup()
	{
		// bShowPopup is set before the isTween guard, so it stays true even when a call is ignored
		// mid-tween.
		GlobalVariable.c_gv.bShowPopup = true;
		if (isTween)
		{
			return;
		}
		if (GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		}
		_WSLobby.BlockAlpha.SetActive(true);
		initText();
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_REVIEW;
		isTween = true;
		Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
		Switch.SetActive(true);
		// The two 0.05 s scale tweens start at 0.3 s and 0.4 s, both inside the 0.5 s slide,
		// squashing Main to 1.05 by 0.95 and then back to 1.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc)
			.Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc)
			.Delay(0.4f));
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void Close()
	{
		if (isTween)
		{
			return;
		}
		if (GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		}
		isTween = true;
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	public void TweenCompClose()
	{
		// A queued popup keeps the overlay and bShowPopup up, so the screen stays blocked until
		// the next popup opens.
		if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			_WSLobby.BlockAlpha.SetActive(false);
			GlobalVariable.c_gv.bShowPopup = false;
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	public void clickReview()
	{
		// Close may be ignored mid-tween, but setReviewPoup and opening the store page still run.
		Close();
		c_data.setReviewPoup();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorteria.watersplash");
	}

	public void CloseNo()
	{
		// The queue entry is added right after the close tween starts, so POPUP_MANAGER already
		// holds it when TweenCompClose checks the count.
		Close();
		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_HELPSHIFT);
	}
}
