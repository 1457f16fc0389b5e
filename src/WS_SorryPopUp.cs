/*
 * Apology popup that shows a description and a reward amount from the first row of
 * c_xml.SorryInfoObj and claims the reward over the network. Opening and closing use a slide
 * pattern, with isTween guarding both directions. OKButton posts the claim request and subscribes
 * compleReward to c_network.onCompleteSorryReward. That handler unsubscribes itself and slides the
 * popup out, ending in TweenCompClose.
 */
using DorteRia.Define;
using DorteRia.Global;
using DorteRia.Networks;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WS_SorryPopUp : MonoBehaviour
{
	public GameObject Switch;

	public GameObject Main;

	public WSLobby _WSLobby;

	private bool isTween;

	public GameObject tTitle;

	public GameObject tdes1;

	public GameObject tNum;

	public GameObject buttonRefresh;

	private void initText()
	{
		// Only row 0 of SorryInfoObj is read, so the table must hold at least one row.
		tdes1.GetComponent<tk2dTextMesh>().text = c_xml.SorryInfoObj[0]["sorry_description"];
		tNum.GetComponent<tk2dTextMesh>().text = c_xml.SorryInfoObj[0]["sorry_reward"];
	}

	private void Start()
	{
	}

	private void Update()
	{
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
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_SORRY;
		isTween = true;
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
		// Each completed open starts an endless 0.7 s yoyo that scales buttonRefresh to 107% of
		// whatever scale it has at that moment.
		HOTween.To(buttonRefresh.transform, 0.7f, new TweenParms().Prop("localScale", buttonRefresh.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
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
		if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			_WSLobby.BlockAlpha.SetActive(false);
			GlobalVariable.c_gv.bShowPopup = false;
		}
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}

	public void OKButton()
	{
		// No request is sent while a slide is running.
		if (isTween)
		{
			return;
		}
		// The request body holds the Facebook access token from c_facebook, a fixed device value
		// and a userversion of 133 as text.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("access_token", c_facebook.s_userAccessToken);
		parameters.Add("device", "android");
		int userVersion = 133;
		parameters.Add("userversion", userVersion.ToString());
		c_network.setPost(c_url.SORRY_REWARD, parameters, c_network.TYPE_event_pm_open, false);
		// Subscribed after setPost returns; the popup then stays open until the network layer
		// raises onCompleteSorryReward.
		c_network.onCompleteSorryReward += compleReward;
	}

	private void compleReward()
	{
		// Unsubscribing first means each subscription handles only one completion.
		c_network.onCompleteSorryReward -= compleReward;
		// Same guard and slide-out as Close, ending in TweenCompClose.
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
}
