/*
 * Shows a fixed candy-collecting notice: ShowPopup drops the panel from y 900 to y 0 with a short
 * squash, and TweenComp then pulses the OK button without end. Close raises the panel again, and
 * TweenCompClose resets the popup state. isTween is set from the start of each move until its
 * callback, and both entry points ignore calls while it is set. Nothing on the panel is filled
 * from data, because initText's branches are empty.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WS_CandyCollectingPopUp : MonoBehaviour {

	public GameObject Switch;
	public GameObject Main;
	public WSLobby _WSLobby;
	
	bool isTween = false;

	public GameObject tTitle;
	public GameObject tdes1;
	public GameObject tdes2;
	public GameObject tPass;
	
	public GameObject tTitle_kr;
	public GameObject tdes1_kr;
	public GameObject tdes2_kr;
	public GameObject tPass_kr;

	public GameObject buttonOkay;



	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Both branches are empty, so calling this has no effect.
    /// </summary>
    void initText()
    {
        if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
        }
        else
        {
        }
    }

	public void ShowPopup()
	{		
		// Set before the guard, so it is true even when the call returns early.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
		
		if(isTween == true)
			return;
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on == true)
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		
		_WSLobby.BlockAlpha.SetActive(true);
		
		initText();
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_CANDYCOLLECTING;
		
		isTween = true;
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		
		Switch.SetActive(true);
		
		// Squash runs from 0.3s to 0.35s and recovery from 0.4s to 0.45s, inside the 0.5s drop.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		
		HOTween.To(Main.transform, 0.5f, new TweenParms()
			.Prop("localPosition", new Vector3(0, 0, -30.4f))
			.Ease(EaseType.EaseOutBack)
			.OnComplete(TweenComp));
    }

    public void TweenComp()
    {
        // Pulse target is 1.07 times the scale read now, for example 1 to 1.07, looping back and
        // forth.
        HOTween.To(buttonOkay.transform, 0.7f, new TweenParms().Prop("localScale", buttonOkay.transform.localScale * 1.07f)
			.Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		isTween = false;
    }

	
	public void Close()
	{
		if(isTween == true)
			return;
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on == true)
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		
		isTween = true;
		HOTween.To (Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f))
			.Ease(EaseType.EaseInBack)
			.OnComplete(TweenCompClose));
	}

    public void TweenCompClose()
    {
		// bShowPopup is cleared only together with the backdrop when POPUP_MANAGER is empty;
		// otherwise it stays true.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			_WSLobby.BlockAlpha.SetActive(false);
			DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
		}

        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;

        Switch.SetActive(false);
    }
}
