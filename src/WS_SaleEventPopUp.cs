/*
 * Event sale popup that shows the event title, discount text and a live countdown, and forwards
 * the player to the jewel shop. Opening and closing follow a slide pattern. ShowPopup fills the
 * texts from GlobalVariable and slides Main in from y 900; when the slide completes, TweenComp
 * starts a pulse on the OK button. Close slides the popup out and TweenCompClose clears popup
 * state. Update redraws the countdown every frame from GlobalVariable.c_gv.EventLeftTime.
 */
using DorteRia.Global;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WS_SaleEventPopUp : MonoBehaviour
{
	public GameObject Switch;

	public GameObject Main;

	public WSLobby _WSLobby;

	private bool isTween;

	public GameObject tTitle;

	public GameObject tPercent;

	public GameObject tdes1;

	public GameObject tdes2;

	public GameObject tPass;

	public GameObject tTitle_kr;

	public GameObject tdes1_kr;

	public GameObject tdes2_kr;

	public GameObject tPass_kr;

	public GameObject TimeText;

	public GameObject buttonOkay;

	private void initText()
	{
		// Both texts are copied as they are from event values held in GlobalVariable.c_gv.
		tTitle.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.EventSubject;
		tPercent.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.EventPercent;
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
		_WSLobby.BlockAlpha.SetActive(true);
		initText();
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_SALEEVENT;
		isTween = true;
		Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
		Switch.SetActive(true);
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc)
			.Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc)
			.Delay(0.4f));
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	/// <summary>
	/// The IsTweening check keeps a reopened popup from starting a second pulse on top of the
	/// first, which would scale from an already enlarged base.
	/// </summary>
	public void TweenComp()
	{
		// The OK button pulses by 7% forever: int.MaxValue loops in Yoyo mode.
		if(!HOTween.IsTweening(buttonOkay.transform))
			HOTween.To(buttonOkay.transform, 0.7f, new TweenParms().Prop("localScale", buttonOkay.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		isTween = false;
	}

	public void Close()
	{
		// Ignored while a slide runs; the pulse loop on buttonOkay is not stopped here.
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
		// The countdown only refreshes while time remains; at zero or below, TimeText keeps its
		// last value. The float is truncated, so 59.9 s shows as 00:00:59.
		if (GlobalVariable.c_gv.EventLeftTime > 0f)
		{
			EventTime((int)GlobalVariable.c_gv.EventLeftTime);
		}
	}

	private void EventTime(int restTime)
	{
		// Example: 3725 s gives hours 1, minutes 62 % 60 = 2 and seconds 5, shown as 01:02:05.
		// Hours do not wrap at 24, so 90000 s shows as 25:00:00.
		int hours = restTime / 3600;
		int minutes = restTime / 60 % 60;
		int seconds = restTime % 60;
		string hourText = string.Empty;
		string minuteText = string.Empty;
		string secondText = string.Empty;
		// Values under 10 get a leading zero; larger hour counts keep every digit.
		hourText = ((hours >= 10) ? hours.ToString() : ("0" + hours));
		minuteText = ((minutes >= 10) ? minutes.ToString() : ("0" + minutes));
		secondText = ((seconds >= 10) ? seconds.ToString() : ("0" + seconds));
		TimeText.GetComponent<tk2dTextMesh>().text = hourText + ":" + minuteText + ":" + secondText;
	}

	public void OKButton()
	{
		GlobalVariable.c_gv.isEventPopup = true;
		// The shop is queued before Close, so when the close slide finishes POPUP_MANAGER is not
		// empty and the overlay can stay up for it.
		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
		Close();
	}
}
