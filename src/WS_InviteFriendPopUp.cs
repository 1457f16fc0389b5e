/*
 * ShowPopup stores the popup id in POPUP_STATE, which keeps the lobby and level queues from
 * opening anything else, fills WS_FriendScroll for that id and slides Main in from 900 units up;
 * Close slides it out and TweenCompClose resets POPUP_STATE to zero. isTween drops calls made
 * while a slide runs.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;

/// <summary>
/// Friend list popup for inviting friends and asking them for keys, lives or moves; the popup id
/// (POPUP_INVITEFRIEND, POPUP_ASKFORFLAGS/LIVES/MOVES) is the list type WS_FriendScroll sends for.
/// </summary>
public class WS_InviteFriendPopUp : MonoBehaviour
{
	public GameObject Switch;
	public GameObject Main;
	public WSLobby _WSLobby;
	public WS_FriendScroll _WS_FriendScroll;

	private bool isTween = false;

	public void ShowPopup(int __type)
	{
		// Set before the isTween check, so it is set even when a running slide turns the call
		// away.
		GlobalVariable.c_gv.bShowPopup = true;
		if(isTween) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEIN);

		if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)
		{
			_WSLobby.BlockAlpha.SetActive(true);
		}

		POPUP_DEFINE.POPUP_STATE = __type;
		isTween = true;
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		_WS_FriendScroll.SetFriendsList(__type);
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void Close()
	{
		if(isTween) return;

		if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

		isTween = true;
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}

	public void TweenCompClose()
	{
		// The lobby blocker and bShowPopup stay while other ids are queued, since the next popup
		// opens over them.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			if(GlobalVariable.c_gv.iGameState == GAME_STATE.START)
			{
				_WSLobby.BlockAlpha.SetActive(false);
			}
			GlobalVariable.c_gv.bShowPopup = false;
		}

		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}
}
