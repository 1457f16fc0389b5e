/*
 * Slides a badge-book panel sideways between a closed and an open position, and each ClickBadge
 * call reverses the last one. isOpen picks the direction, and isTween drops clicks until the
 * current slide ends. Opening sets the global popup flag, popup state and backdrop at once, while
 * closing clears the popup state at once and leaves the flag and backdrop to TweenComp1. Start
 * fills only the title matching APP_COUNTY.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WS_BadgeBookPopUp : MonoBehaviour
{

    public GameObject Main;

    /// <summary>
    /// True from the start of a slide until its OnComplete callback runs, so a second click can't
    /// start a competing tween.
    /// </summary>
    bool isTween = false;

    public WSLobby _WSLobby;

    /// <summary>
    /// Flips when a slide starts, not when it ends.
    /// </summary>
    bool isOpen = false;
    public GameObject virtualClick;

    public GameObject tTitle;
    public GameObject tTitle_kr;

    // Use this for initialization
    void Start ()
    {
        if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);

            tTitle_kr.SetActive(true);
            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[106]["text"];
        }
        else
        {
            tTitle.SetActive(true);
            tTitle_kr.SetActive(false);

            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[106]["text"];
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ClickBadge()
    {
        if(isTween == true)
            return;

        if(DorteRia.Global.GlobalVariable.c_gv.bEff_on == true)
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);

        if(isOpen == false)
        {
            DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;

            // 뒷배경을 깔아준다.
            WSLobby.instance.BlockAlpha.SetActive(true);

            POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_BADGEBOOK;
            isTween = true;
            // Snapping first also restores z to -30.4, because TweenComp1 leaves the closed panel
            // at z -0.1.
            Main.transform.localPosition = new Vector3(-335, -660, -30.4f);

            HOTween.To(Main.transform, 0.5f, new TweenParms()
                .Prop("localPosition", new Vector3(-770, -660, -30.4f))
                .Ease(EaseType.EaseOutExpo)
                .OnComplete(TweenComp));

            isOpen = true;
        }
        else
        {
            // Unlike opening, this side only resets POPUP_STATE now; bShowPopup and the backdrop
            // stay on until TweenComp1.
            POPUP_DEFINE.POPUP_STATE = 0;

            isTween = true;
            Main.transform.localPosition = new Vector3(-770, -660, -30.4f);

            // No ease is set here, unlike the opening slide.
            HOTween.To(Main.transform, 0.5f, new TweenParms()
                .Prop("localPosition", new Vector3(-335, -660, -30.4f))
                .OnComplete(TweenComp1));

            isOpen = false;

        }
    }

    public void TweenComp()
    {
        isTween = false;

        // virtualClick is on only while the panel rests open; TweenComp1 turns it off.
        virtualClick.SetActive(true);
    }

    public void TweenComp1()
    {
        isTween = false;

        DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;

        // 뒷배경을 끄준다.
        WSLobby.instance.BlockAlpha.SetActive(false);

        virtualClick.SetActive(false);

        Main.transform.localPosition = new Vector3(-335, -660, -0.1f);
    }


}
