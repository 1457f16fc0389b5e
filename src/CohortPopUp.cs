/*
 * Shows and hides a purchase pop-up for a time-limited jewel offer, sliding the Main panel in and
 * out with HOTween. ShowPopup fills the offer labels from a server-provided dictionary, sets the
 * global pop-up flags and starts the slide-in, whose completion (TweenComp) starts a pulsing buy
 * button. Close slides the panel back, and TweenCompClose then clears the flags and hides Switch.
 * The shared isTween flag makes a second show or close return early while a slide is running. Each
 * frame, Update writes the remaining offer time as mm:ss.
 */
using UnityEngine;
using Holoville.HOTween;

public class CohortPopUp : MonoBehaviour {
	
	//Contents Info
	public GameObject	Switch;
	public GameObject	Main;
	public Game			_game;
	bool				isTween = false;
	
	//UI INFO
	public Jewel_UI		_Jewel_UI;
	public GameObject	percentText;
	public GameObject	exJewelText;
	public GameObject	nowJewelText;
	public GameObject	leftTimeText;
	public GameObject	jewelPriceText;
	public GameObject	buttonBuy;
	
	//Purchase Item Info
	int cohortLid;
	
	/// <summary>
	/// Labels are filled only while cohortLeftTime is above zero; otherwise they and cohortLid keep
	/// their previous values. int.Parse throws if the "lid" entry is not an integer.
	/// </summary>
	void initCohortItem(){
		if(DorteRia.Global.GlobalVariable.c_gv.cohortLeftTime>0){
			percentText.GetComponent<tk2dTextMesh>().text	 = DorteRia.Networks.c_xml.userCohortItemInfo["bonus_percent"]+"%";
			exJewelText.GetComponent<tk2dTextMesh>().text	 = DorteRia.Networks.c_xml.userCohortItemInfo["ori_jewel"];
			nowJewelText.GetComponent<tk2dTextMesh>().text	 = DorteRia.Networks.c_xml.userCohortItemInfo["jewel"];
			jewelPriceText.GetComponent<tk2dTextMesh>().text = "USD "+DorteRia.Networks.c_xml.userCohortItemInfo["dollar"];
			cohortLid = int.Parse(DorteRia.Networks.c_xml.userCohortItemInfo["lid"]);
		}
	}
	
	public void ShowPopup()
	{
		// bShowPopup is set before the isTween check, so it becomes true even when this call
		// returns early.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
		
		if(isTween){ return;}
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on){ 
			AudioController.Play(SoundCommon.ONPOPUPFADEIN);
		}
		
		_Jewel_UI.ShowUI();
		_game.BlackBg.SetActive(true);
		
		initCohortItem();
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_COHORT;
		
		isTween = true;
		
		Main.transform.localPosition = new Vector3(0f,900f,-30.4f);
		Switch.SetActive(true);
		
		// The two delayed scale tweens squash Main to 1.05 x 0.95 for 0.05 s and then restore it
		// while the 0.5 s slide from y 900 to 0 runs; only the slide's completion calls TweenComp
		// and releases isTween.
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f,0.95f,1.0f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
		HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0,0,-30.4f))
		           .Ease(EaseType.EaseOutBack)
		           .OnComplete(TweenComp));
		
	}
	
	
    public void TweenComp()
    {
		//	buttonBuy
		if(!HOTween.IsTweening(buttonBuy.transform))
			HOTween.To(buttonBuy.transform, 0.7f, new TweenParms().Prop("localScale", buttonBuy.transform.localScale*1.07f)
		                              .Ease(EaseType.EaseInBack).Loops(int.MaxValue,LoopType.Yoyo));
        
        isTween = false;
    }
	
	public void Close()
	{
		if(isTween){ return;}
		
		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on){ 
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		}
		isTween = true;
		
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.4f)).
			Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
	}
	
    public void TweenCompClose()
	{
		_game.BlackBg.SetActive(false);
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
		POPUP_DEFINE.POPUP_STATE = 0;
        isTween=false;
		
		Switch.SetActive(false);
		
	}
	
	public void buyCohortItem(){
		// cohortLid is whatever initCohortItem last parsed, or 0 if it never parsed one.
		GameObject.Find("UnibillInappManager").GetComponent<UnibillManager>().purchaseItem(24+cohortLid);
	}
	
	void Start(){
	}
	
	/// <summary>
	/// For example, 125 seconds gives 2 and 5, shown as "02:05"; minutes are not capped, so 6000
	/// seconds shows "100:00".
	/// </summary>
	void PresentTime(int restTime)
	{
		int lMinute = restTime/60;
		int lSecond = restTime%60;
		
		string lStrMinute = string.Empty;
		string lStrSecond = string.Empty;
		
		if( lMinute<10 ) lStrMinute = "0"+lMinute.ToString();
		else lStrMinute = lMinute.ToString();
		
		if( lSecond<10 ) lStrSecond = "0"+lSecond.ToString();
		else lStrSecond = lSecond.ToString();
		
		leftTimeText.GetComponent<tk2dTextMesh>().text = lStrMinute + ":" + lStrSecond;
	}
	
	// Update is called once per frame
	void Update () {
		// The cast truncates the float time; at zero or below the label stops updating and keeps
		// its last text.
		if(DorteRia.Global.GlobalVariable.c_gv.cohortLeftTime>0){
			PresentTime((int)DorteRia.Global.GlobalVariable.c_gv.cohortLeftTime);
		}
	}
}
