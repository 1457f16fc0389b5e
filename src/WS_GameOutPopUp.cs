/*
 * A quit-game confirmation popup. ShowPopup sets the global popup flags, fills the localized
 * texts, shows the dark backdrop and slides Main down from above with a brief squash. Its
 * completion callback, TweenComp, starts a looping pulse on the cancel button. Close slides Main
 * back up, and TweenCompClose clears the flags and hides everything. isTween makes ShowPopup and
 * Close ignore calls while either slide runs.
 */
using UnityEngine;
using Holoville.HOTween;

public class WS_GameOutPopUp : MonoBehaviour
{
	public GameObject Switch;
	public GameObject Main;
	public GameObject BlackBg;
	/// <summary>
	/// Set when an open or close slide starts and cleared in its completion callback.
	/// </summary>
	private bool isTween;
	public GameObject tTitle;
	public GameObject tdes1;
	public GameObject tcancel;
	public GameObject tquit;

	public GameObject tTitle_kr;
	public GameObject tdes1_kr;
	public GameObject tcancel_kr;
	public GameObject tquit_kr;
	public GameObject buttonCancel;
   
	void initText()
	{
		// Korean builds show the EasyFontTextMesh objects and hide the tk2dTextMesh ones, and
		// other builds do the reverse. Both read the same text entries 279, 280, 32 and 33.
		if ( DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr" )
		{
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tcancel.SetActive(false);
			tquit.SetActive(false);
			
			
			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tcancel_kr.SetActive(true);
			tquit_kr.SetActive(true);
			
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text	= s_XMLData.gameTextObj[279]["text"] ;
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text	= s_XMLData.gameTextObj[280]["text"] ;
			tcancel_kr.GetComponent<EasyFontTextMesh>().Text	= s_XMLData.gameTextObj[32]["text"] ;
			tquit_kr.GetComponent<EasyFontTextMesh>().Text	=	s_XMLData.gameTextObj[33]["text"] ;
		}
		else
		{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tcancel.SetActive(true);
			tquit.SetActive(true);
			
			
			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tcancel_kr.SetActive(false);
			tquit_kr.SetActive(false);
			
			tTitle.GetComponent<tk2dTextMesh>().text	= s_XMLData.gameTextObj[279]["text"] ;
			tdes1.GetComponent<tk2dTextMesh>().text	= s_XMLData.gameTextObj[280]["text"] ;
			tcancel.GetComponent<tk2dTextMesh>().text	= s_XMLData.gameTextObj[32]["text"] ;
			tquit.GetComponent<tk2dTextMesh>().text	=	s_XMLData.gameTextObj[33]["text"] ;
		}
	}
	
    public void ShowPopup()
    {
		// This flag is set before the isTween check, so a call ignored mid-tween still marks a
		// popup as shown.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup	=	true;
		if(isTween)return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)AudioController.Play( SoundCommon.ONPOPUPFADEIN );	
		initText();
		BlackBg.SetActive(true);	
		POPUP_DEFINE.POPUP_STATE	=	POPUP_DEFINE.POPUP_GAMEOUT;
		isTween	=	true;
		
		// Main starts 900 units above its resting place and keeps z at -30.4, so the slide enters
		// from off-screen.
		Main.transform.localPosition	=	new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		
		// The squash at 0.3 s and the restore at 0.4 s both fall inside the 0.5 s slide.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f,0.95f, 1)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1,1,1)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To(Main.transform,0.5f,new TweenParms().Prop("localPosition", new Vector3(0,0,-30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
    }
	public void TweenComp()
	{
		///////////// Cancel Button 을 보아라 보아라 보아라보아라
		if(!HOTween.IsTweening(buttonCancel.transform))
			HOTween.To(buttonCancel.transform,0.7f,new TweenParms().Prop("localScale", buttonCancel.transform.localScale*1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		isTween	=	false;
	}
	public void Close()
	{
		if(isTween)return;
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on)AudioController.Play( SoundCommon.ONPOPUPFADEOUT );	

		isTween	=	true;
		HOTween.To(Main.transform,0.3f,new TweenParms().Prop("localPosition", new Vector3(0,900,-30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}
    public void TweenCompClose()
    {
		BlackBg.SetActive(false);
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup	=	false; 
		POPUP_DEFINE.POPUP_STATE	=	0;
		isTween	=	false;
		Switch.SetActive(false);
    }
    public void OutButton()
    {
		Application.Quit();
    }
}
