/*
 * Animates a starter-pack popup in and out with HOTween and passes its buy button press to the
 * in-app purchase manager. ShowPopup drops Main in from y 900. When that slide finishes, TweenComp
 * starts the button pulse and clears isTween. Close slides Main back up, and TweenCompClose then
 * hides it. isTween stops show and close from starting while a slide is still running.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DorteRia.Define;
using DorteRia.Global;
using DorteRia.Networks;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class WS_StarterPackPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;
    public WSLobby _WSLobby;
    public GameObject buttonBuy;
    private bool isTween;

    //初期化	//
    private void initText()
    {
    }

    //ポップアップをショーする	//
    public void ShowPopup()
    {
        GlobalVariable.c_gv.bShowPopup = true;
        if (this.isTween)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);
        }
        this._WSLobby.BlockAlpha.SetActive(true);
        this.initText();
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_STARTERPACK;
        this.isTween = true;
        this.Main.transform.localPosition = new Vector3(0f, 900f, -30.40f);
        this.Switch.SetActive(true);
        // The squash starts at 0.3 s and the restore at 0.4 s, each lasting 0.05 s, so both land
        // near the end of the 0.5 s slide below.
        HOTween.To(this.Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
        HOTween.To(this.Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
        HOTween.To(this.Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.40f)).Ease(EaseType.EaseOutBack).OnComplete(new TweenDelegate.TweenCallback(this.TweenComp)));
    }

    public void TweenComp()
    {
        // Pulses the buy button endlessly, yoyoing between its current scale and 1.07 times that
        // scale.
        HOTween.To(buttonBuy.transform, 0.7f, new TweenParms().Prop("localScale", buttonBuy.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
        this.isTween = false;
    }

    //ポップアップを閉じる	//
    public void Close()
    {
        if (this.isTween)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on)
        {
            AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
        }
        this.isTween = true;
        HOTween.To(this.Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.40f)).Ease(EaseType.EaseInBack).OnComplete(new TweenDelegate.TweenCallback(this.TweenCompClose)));
    }

    public void TweenCompClose()
    {
        // The overlay and bShowPopup stay on while other popups are still queued in POPUP_MANAGER.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            this._WSLobby.BlockAlpha.SetActive(false);
            GlobalVariable.c_gv.bShowPopup = false;
        }
        POPUP_DEFINE.POPUP_STATE = 0;
        this.isTween = false;
        this.Switch.SetActive(false);
    }

    //BUYボタンを押しました	//
    public void buyStarterPack()
    {
        // Presses are ignored while isNetworking is set.
        if (GlobalVariable.c_gv.isNetworking)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on)
        {
            AudioController.Play(SoundCommon.ONBUTTONCLICK);
        }
        GameObject.Find("UnibillInappManager").GetComponent<UnibillManager>().purchaseItem(4);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
