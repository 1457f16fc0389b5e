/*
 * Shows and hides the no-internet popup by sliding its Main panel in and out with HOTween, sharing
 * the black background and popup flags with other popups. isTween makes ShowPopup and Close return
 * early while a slide runs, and the completion callbacks clear it.
 */
using UnityEngine;
using Holoville.HOTween;

using DorteRia.Global;
public class NoInternetPopup : MonoBehaviour {
	public GameObject Switch;
	public GameObject Main;
	
	public Game _game;

	private bool isTween = false;
	public GameObject tTitle;
	public GameObject tdes1;
	public GameObject tOk;
	public GameObject tTitle_kr;
	public GameObject tdes1_kr;
	public GameObject tOk_kr;
	public GameObject buttonRefresh;

	void initText()
	{
		// Only the exact value "Kr" selects the EasyFontTextMesh objects. Any other value uses the
		// tk2dTextMesh ones, and both branches read the same two text entries.
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tTitle.SetActive(false);
			tdes1.SetActive(false);
			tOk.SetActive(false);

			tTitle_kr.SetActive(true);
			tdes1_kr.SetActive(true);
			tOk_kr.SetActive(true);
			tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[206]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[292]["text"];
		}
		else
		{
			tTitle.SetActive(true);
			tdes1.SetActive(true);
			tOk.SetActive(true);

			tTitle_kr.SetActive(false);
			tdes1_kr.SetActive(false);
			tOk_kr.SetActive(false);
			tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[206]["text"];
			tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[292]["text"];
		}
	}	
		
	public void ShowPopup()
	{	
		// Set before the isTween check, so the flag is raised even when a running slide makes the
		// call return early.
		GlobalVariable.c_gv.bShowPopup = true;

		if(isTween)
		{
			return;
		}		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		}

		_game.BlackBg.SetActive(true);

		initText();
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_NOINTERNET;		

		isTween = true;
		// The panel starts 900 units up and slides to 0 over 0.5 s. Meanwhile the two short scale
		// tweens squash it to 1.05 by 0.95 at 0.3 s and restore it at 0.4 s.
		Main.transform.localPosition = new Vector3(0,900, -30.4f);
		Switch.SetActive(true);
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1)).Ease(EaseType.EaseOutCirc).Delay(0.3f)) ;			
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1)).Ease(EaseType.EaseInCirc).Delay(0.4f)) ;
		HOTween.To (Main.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, -30.4f)).Ease (EaseType.EaseOutBack).OnComplete (TweenComp));
	}	

	/// <summary>
	/// The refresh pulse loops yoyo almost endlessly; a reopen keeps the pulse that still runs
	/// rather than stacking another 1.07x loop on top.
	/// </summary>
	public void TweenComp()
	{
		if(!HOTween.IsTweening(buttonRefresh.transform))
			HOTween.To (buttonRefresh.transform, 0.7f, new TweenParms ().Prop ("localScale", buttonRefresh.transform.localScale*1.07f).Ease (EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		isTween = false;		
	}	
						
	public void Close()
	{		
		if(isTween)
		{
			return;
		}
		
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		}

		isTween = true;
		HOTween.To (Main.transform, 0.3f, new TweenParms ().Prop("localPosition", new Vector3 (0, 900, -30.4f)).Ease (EaseType.EaseInBack).OnComplete (TweenCompClose));
	}

	public void TweenCompClose()
	{
		// The black background and bShowPopup stay on while POPUP_MANAGER still holds entries, so
		// closing this popup does not uncover the others.
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{		
			_game.BlackBg.SetActive(false);
			GlobalVariable.c_gv.bShowPopup = false;
		}
		
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;
		Switch.SetActive(false);
	}
}
