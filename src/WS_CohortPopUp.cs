/*
 * Offers a timed jewel bundle. ShowPopup fills percent, jewel counts and dollar price from
 * c_xml.userCohortItemInfo when c_gv.cohortLeftTime is positive, then drops the panel from y 900
 * to y 0. Update redraws the countdown every frame from the same shared timer. buyCohortItem buys
 * the product whose index is 24 plus the bundle's lid. Close raises the panel, TweenCompClose
 * resets the popup globals, and isTween makes show and close ignore calls while a move runs.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;
using DorteRia.Global.GlobalVariable;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WS_CohortPopUp : MonoBehaviour {


    public GameObject Switch;
    public GameObject Main;
    public WSLobby _WSLobby;

    bool isTween = false;

    public GameObject percentText;
    public GameObject exJewelText;
    public GameObject nowJewelText;
    public GameObject leftTimeText;
    public GameObject jewelPriceText;
    
    public GameObject buttonBuy;

    /// <summary>
    /// Filled only by initCohortItem; if that never saw positive time it stays 0, and a purchase
    /// then asks for index 24.
    /// </summary>
    int cohortLid;

	// Use this for initialization
	void Start () 
	{

	}

    void initCohortItem()
    {
        // At zero or less nothing is written, so the texts keep their earlier values.
        if(c_gv.cohortLeftTime > 0)
        {
            percentText.GetComponent<tk2dTextMesh>().text = c_xml.userCohortItemInfo["bonus_percent"] + "%";
            exJewelText.GetComponent<tk2dTextMesh>().text = c_xml.userCohortItemInfo["ori_jewel"];
            nowJewelText.GetComponent<tk2dTextMesh>().text = c_xml.userCohortItemInfo["jewel"];
            jewelPriceText.GetComponent<tk2dTextMesh>().text = "USD " + c_xml.userCohortItemInfo["dollar"];
            // int.Parse throws if "lid" isn't a whole number, ending ShowPopup after the backdrop
            // is already on.
            cohortLid = int.Parse(c_xml.userCohortItemInfo["lid"]);

            // Stored globally as the raw percent string, without the "%" added above.
            c_gv.cohortBonusString = c_xml.userCohortItemInfo["bonus_percent"];
        }
    }
	
    public void ShowPopup()
    {       
        c_gv.bShowPopup = true;

        if(isTween == true)
            return;

        if(c_gv.bEff_on == true)
            AudioController.Play(SoundCommon.ONPOPUPFADEIN);

        _WSLobby.BlockAlpha.SetActive(true);

        initCohortItem();
        
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_COHORT;
                
        isTween = true;
        Main.transform.localPosition = new Vector3(0, 900, -30.4f);
        
        Switch.SetActive(true);
        
        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
        
        HOTween.To(Main.transform, 0.5f, new TweenParms()
            .Prop("localPosition", new Vector3(0, 0, -30.4f))
            .Ease(EaseType.EaseOutBack)
            .OnComplete(TweenComp));
        

    }

    public void TweenComp()
    {
        // The IsTweening check keeps reopening from stacking a second endless pulse, and scaling
        // it further, on the buy button.
        if(!HOTween.IsTweening(buttonBuy.transform))
            HOTween.To(buttonBuy.transform, 0.7f, new TweenParms().Prop("localScale", buttonBuy.transform.localScale * 1.07f)
			.Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		isTween = false;
    }

    public void Close()
    {
		if(isTween == true)
			return;
		
		if(c_gv.bEff_on == true)
			AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
		
		isTween = true;
		HOTween.To (Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f))
			.Ease(EaseType.EaseInBack)
			.OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			_WSLobby.BlockAlpha.SetActive(false);
			c_gv.bShowPopup = false;
		}

        POPUP_DEFINE.POPUP_STATE = 0;

        isTween = false;

        Switch.SetActive(false);
    }


    public void buyCohortItem()
    {
		LobbyTopUI.instance.pressedButton = null;
        // The index is 24 plus lid, so lid 2 buys index 26; the manager is looked up by name on
        // every press.
        GameObject.Find("UnibillInappManager").GetComponent<UnibillManager>().purchaseItem( 24 + cohortLid );
    } 

    /// <summary>
    /// Writes whole seconds as mm:ss. For example, 125 gives min 2 and sec 5, shown as "02:05".
    /// Minutes are not capped, so 6000 shows "100:00".
    /// </summary>
    void PresentTime(int restTime)
    {
        int min = restTime/60;
        int sec = restTime%60;

        string tmin = string.Empty;
        string tsec = string.Empty;

        if(min < 10)
            tmin = "0" + min;
        else
            tmin = "" + min;

        if(sec < 10)
            tsec = "0" + sec;
        else
            tsec = "" + sec;

        leftTimeText.GetComponent<tk2dTextMesh>().text = tmin + ":" + tsec;
    }

    // Update is called once per frame
    void Update()
    {
        // The cast truncates, so 0.5 seconds left shows "00:00". Once the timer reaches 0 the text
        // is no longer refreshed.
        if(c_gv.cohortLeftTime > 0)
        {            
            PresentTime((int)c_gv.cohortLeftTime);
        }
    }
}
