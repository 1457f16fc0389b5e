/*
 * Runs a daily prize-wheel popup in the lobby. ShowPopup slides the panel in and offers the free
 * button when myInfo.dailyspin is 1, or the paid button otherwise; Close slides the panel out. A
 * button tap posts a DAILY_SPIN request of type 0 or 1 and waits on c_network.onCompleteDailySpin.
 * The reply handler spins BackPan ten turns, a second tween brakes it onto the angle set by
 * Daily_Spin_TargetID, and a last step shows the localized prize and starts stopCo, which plays
 * the effects and brings the paid button back. While the wheel turns, garak wobbles through
 * MoveGarak and MoveGarak2, which call each other until isStopGarak is set; the flags isTween,
 * isSpingo, isFreeSpin and isNoFreeSpin keep each stage from being entered again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The serialized references below are used without null checks on the paths that reach them, so
/// each must be assigned in the inspector.
/// </summary>
public class WS_DailySpinPopUp : MonoBehaviour
{
	/// <summary>
	/// Main is the panel that slides between y=900, off screen, and y=0. Switch is activated when
	/// it opens and deactivated only after the close tween ends.
	/// </summary>
	public GameObject Main;
	public GameObject Switch;
 	/// <summary>
 	/// _WSLobby supplies the BlockAlpha overlay shown behind the popup and the _HeartManager that
 	/// receives heart rewards.
 	/// </summary>
 	public WSLobby _WSLobby;

	public GameObject freeSpin;
	public GameObject noFreeSpin;
	/// <summary>
	/// BackPan is the wheel; both spin sequences tween its z euler angle, and its final angle is
	/// derived from Daily_Spin_TargetID.
	/// </summary>
	public GameObject BackPan;
	/// <summary>
	/// garak is wobbled between 0 and 15 degrees on z while the wheel turns, and garakEffect is
	/// shown for the same span.
	/// </summary>
	public GameObject garak;
	public GameObject garakEffect;

	/// <summary>
	/// True while the open or close slide runs. ShowPopup and Close return early on it, and
	/// TweenComp or TweenCompClose clears it.
	/// </summary>
	bool isTween;

	/// <summary>
	/// isFreeSpin and isNoFreeSpin are set when a request is posted, so repeat taps send nothing
	/// more. ShowPopup clears the flag of the button it shows, and stopCo clears isNoFreeSpin.
	/// </summary>
	bool isFreeSpin;
	bool isNoFreeSpin;
	bool isFreeSpinStop;
	/// <summary>
	/// When isNoFreeSpinStop is true, the next NoFreeSpinButton tap only clears it and does nothing
	/// else.
	/// </summary>
	bool isNoFreeSpinStop;

	/// <summary>
	/// ResultItem is shown when the wheel stops. result1 to result8 are toggled so that only the
	/// one numbered like Daily_Spin_TargetID is active.
	/// </summary>
	public GameObject ResultItem;
	public GameObject result1;
	public GameObject result2;
	public GameObject result3;
	public GameObject result4;
	public GameObject result5;
	public GameObject result6;
	public GameObject result7;
	public GameObject result8;
	public GameObject NameItem;
	public GameObject NameItem_kr;

	/// <summary>
	/// The five effect parts are switched off when a result appears and then revealed one by one by
	/// stopCo.
	/// </summary>
	public GameObject effPart1;
	public GameObject effPart2;
	public GameObject effPart3;
	public GameObject effPart4;
	public GameObject effPart5;

	/// <summary>
	/// One of the two is active at a time, the _kr one when APP_COUNTY is "Kr". It shows game text
	/// entry 104 while the free button is offered and entry 105 otherwise.
	/// </summary>
	public GameObject descText;
	public GameObject descText_kr;

	/// <summary>
	/// Button labels and sprite, set per APP_COUNTY by initText; the _kr labels replace them for
	/// "Kr".
	/// </summary>
	public GameObject tfree;
	public GameObject tSpin;
	public tk2dSprite tspinImg;
	public GameObject tSpin1;

	public GameObject tfree_kr;
	public GameObject tSpin_kr;
	public GameObject tSpin1_kr;

	/// <summary>
	/// isStopGarak ends the wobble loop, since MoveGarak and MoveGarak2 check it before each leg.
	/// isSpingo is true from a spin's server reply until the free wheel stops, or on the paid path
	/// until stopCo ends, and it blocks Close.
	/// </summary>
	bool isStopGarak=false;
	bool isSpingo=false;

	/// <summary>
	/// Two image objects toggled by initText; only one of them is active at a time.
	/// </summary>
	public GameObject _dailyImg;
	public GameObject _dailyImg_kr;

	/// <summary>
	/// Picks the button label set for APP_COUNTY. For "Kr" it only swaps which objects are active.
	/// Otherwise it activates the default labels and, per country code, sets the tspinImg sprite
	/// and the label text and scale. A code not listed falls back to "spintext_E" and FREE/SPIN and
	/// leaves the scale as it is. It runs on every ShowPopup, so the labels are rewritten each time
	/// the popup opens.
	/// </summary>
	void initText()
	{
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			_dailyImg.SetActive(false);
			_dailyImg_kr.SetActive(true);

			tfree.SetActive(false);
			tSpin.SetActive(false);
			tSpin1.SetActive(false);

			tfree_kr.SetActive(true);
			tSpin_kr.SetActive(true);
			tSpin1_kr.SetActive(true);
		}
		else
		{
			_dailyImg.SetActive(true);
			_dailyImg_kr.SetActive(false);

			tfree.SetActive(true);
			tSpin.SetActive(true);
			tSpin1.SetActive(true);

			tfree_kr.SetActive(false);
			tSpin_kr.SetActive(false);
			tSpin1_kr.SetActive(false);

			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				tspinImg.SetSprite("spintext_F");
				
				// Each label is reached through GetComponent on every call, so each of these
				// objects needs a tk2dTextMesh or the line throws.
				tfree.GetComponent<tk2dTextMesh>().text = "LANCER";
				tfree.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f,0.7f,0.7f);
				tSpin.GetComponent<tk2dTextMesh>().text = "GRATUIT";
				tSpin.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f,0.7f,0.7f);
				tSpin1.GetComponent<tk2dTextMesh>().text = "GRATUIT";
				tSpin1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f,0.7f,0.7f);
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				tspinImg.SetSprite("spintext_N");
				
				tfree.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tfree.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin.GetComponent<tk2dTextMesh>().text = "SPIN";
				tSpin.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin1.GetComponent<tk2dTextMesh>().text = "SPIN";
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				tspinImg.SetSprite("spintext_G");
				
				tfree.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tfree.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f,0.7f,0.7f);
				tSpin.GetComponent<tk2dTextMesh>().text = "GLÜCKSDREH";
				tSpin.GetComponent<tk2dTextMesh>().scale = new Vector3(0.5f,0.5f,0.5f);
				tSpin1.GetComponent<tk2dTextMesh>().text = "GLÜCKSDREH";
				tSpin1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.5f,0.5f,0.5f);
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				tspinImg.SetSprite("spintext_I");
				
				tfree.GetComponent<tk2dTextMesh>().text = "GIRO";
				tfree.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tSpin.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin1.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tSpin1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Nr")
			{
				tspinImg.SetSprite("spintext_NW");
				
				tfree.GetComponent<tk2dTextMesh>().text = "RUNDE";
				tfree.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tSpin.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
				tSpin1.GetComponent<tk2dTextMesh>().text = "GRATIS";
				tSpin1.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f,0.9f,0.9f);
			}
			else
			{
				tspinImg.SetSprite("spintext_E");
			
				tfree.GetComponent<tk2dTextMesh>().text = "FREE";
				tSpin.GetComponent<tk2dTextMesh>().text = "SPIN";
				tSpin1.GetComponent<tk2dTextMesh>().text = "SPIN";
			}
		}

	}
	/// <summary>
	/// Sets the button and description for the current daily spin state and hides what is left of
	/// an earlier spin. Then, unless a slide is already running, it starts the open animation.
	/// Content is refreshed even when isTween stops the slide, so a call during the animation still
	/// updates the button and text.
	/// </summary>
	public void ShowPopup()
	{
		// With dailyspin 1 the free button is offered; any other value offers the paid button.
		// Both reply handlers set dailyspin to 0 locally.
		if(DorteRia.Global.GlobalVariable.c_gv.myInfo.dailyspin == 1)
		{
			freeSpin.SetActive(true);
			// The yoyo loop with int.MaxValue loops pulses the button between its scale and 1.07
			// times that scale until another tween or deactivation stops it. A pulse still running
			// from an earlier opening is kept.
			if(!HOTween.IsTweening(freeSpin.transform))
				HOTween.To(freeSpin.transform, 0.7f, 
			           new TweenParms().Prop("localScale", freeSpin.transform.localScale*1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
			noFreeSpin.SetActive(false);
			// Clearing isFreeSpin lets freeSpinButton send a request again during this opening.
			isFreeSpin = false;

			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
				descText.SetActive(false);
				descText_kr.SetActive(true);
				
				descText_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[104]["text"];
			}
			else
			{
				descText.SetActive(true);
				descText_kr.SetActive(false);
				
				descText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[104]["text"];
			}
		}
		else
		{
			freeSpin.SetActive(false);
			noFreeSpin.SetActive(true);
			if(!HOTween.IsTweening(noFreeSpin.transform))
				HOTween.To(noFreeSpin.transform, 0.7f, 
			           new TweenParms().Prop("localScale", noFreeSpin.transform.localScale*1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
			isNoFreeSpin = false;

			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
			{
				descText.SetActive(false);
				descText_kr.SetActive(true);
				
				descText_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[105]["text"];
			}
			else
			{
				descText.SetActive(true);
				descText_kr.SetActive(false);

				descText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[105]["text"];
			}
		}

		// Hides the wobble effect and the previous prize, so a reopened popup starts from the
		// wheel alone.
		garakEffect.SetActive(false);
		ResultItem.SetActive(false);

		initText();


		// bShowPopup is set before the isTween check, so it is true even when the call only
		// refreshed content.
		DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;

		// A second call during a slide must not restart the tweens or set POPUP_STATE again.
		if(isTween) return;

		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEIN);

		// BlockAlpha stays on until TweenCompClose finds POPUP_MANAGER empty.
		_WSLobby.BlockAlpha.SetActive(true);
		
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_DAILYSPIN;
		isTween = true;

		// Main is placed above the screen first, so the drop always starts from y=900; z stays at
		// -30.4 in every position this class sets.
		Main.transform.localPosition = new Vector3(0, 900, -30.4f);
		Switch.SetActive(true);
		// Squash and restore: at 0.3 s the panel scales to 1.05 by 0.95 over 0.05 s, and at 0.4 s
		// it scales back to 1 over 0.05 s. Both happen inside the 0.5 s drop below, so the squash
		// lands near its end.
		HOTween.To(Main.transform, 0.05f, 
		           new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
		HOTween.To(Main.transform, 0.05f, 
		           new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInCirc).Delay(0.4f));

		// Only this position tween reports completion. isTween is therefore cleared at 0.5 s,
		// after both scale tweens have ended at 0.35 s and 0.45 s. EaseOutBack overshoots y=0
		// slightly before it settles.
		HOTween.To(Main.transform, 0.5f, 
		           new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack)
		           .OnComplete(TweenComp));
	}

	/// <summary>
	/// Completion callback of the open slide; clearing isTween lets Close act.
	/// </summary>
	public void TweenComp()
	{
		isTween = false;
	}

	/// <summary>
	/// Refused while a slide runs or while isSpingo marks a spin in progress, so the popup cannot
	/// leave during a spin. Slides Main up to y=900 over 0.3 s; the rest of the teardown waits for
	/// TweenCompClose.
	/// </summary>
	public void Close()
	{
		if(isTween || isSpingo) return;

		if(DorteRia.Global.GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

		isTween = true;
		
		HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack)
		           .OnComplete(TweenCompClose));
	}

	/// <summary>
	/// Runs when the close slide ends. If POPUP_MANAGER still holds entries, as after
	/// NoFreeSpinButton queues the jewel shop, the overlay and bShowPopup stay on for the next
	/// popup; otherwise both are cleared. POPUP_STATE, isTween and Switch are reset in either case.
	/// </summary>
	public void TweenCompClose()
	{
		if(POPUP_DEFINE.POPUP_MANAGER.Count == 0)
		{
			DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;

			_WSLobby.BlockAlpha.SetActive(false);
		}
		
		POPUP_DEFINE.POPUP_STATE = 0;
		isTween = false;

		Switch.SetActive(false);
	}

	/// <summary>
	/// Sends one free spin request of type 0 with the device, PRESENT_VERSION and the c_facebook
	/// access token. isFreeSpin stays true after the post, so further taps are ignored until
	/// ShowPopup clears it.
	/// </summary>
	public void freeSpinButton()
	{
		if(!isFreeSpin)
		{
			isFreeSpin = true;

			Dictionary<string,string> param = new Dictionary<string,string>();
			param.Add("type",0.ToString());
			param.Add("device","android");
			param.Add("userversion",GlobalVariable.c_gv.PRESENT_VERSION.ToString());
			param.Add("access_token",DorteRia.Networks.c_facebook.s_userAccessToken);

			DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.DAILY_SPIN, param, DorteRia.Networks.c_network.TYPE_item_info, false);
			// completeSpin is added to onCompleteDailySpin after the post and removes itself when
			// it runs, so it handles one reply. Without that removal, the reply to a later paid
			// spin would also run the free sequence.
			DorteRia.Networks.c_network.onCompleteDailySpin += completeSpin;
		}
	}

	/// <summary>
	/// Handles the reply to a free spin. It marks the spin as running, consumes dailyspin locally,
	/// hides the loading indicators and the free button, and starts the garak wobble. It then turns
	/// BackPan at constant speed for 2 s before completeSpin1 aims the stop.
	/// </summary>
	void completeSpin()
	{
		isSpingo = true;
		DorteRia.Networks.c_network.onCompleteDailySpin -= completeSpin;
		// With dailyspin at 0, the next ShowPopup offers the paid button.
		DorteRia.Global.GlobalVariable.c_gv.myInfo.dailyspin = 0;

		Loading.instance.setObjet(false);
		Loading.instance.setObjet_K(false);


		freeSpin.SetActive(false);
		MoveGarak();
		garakEffect.SetActive(true);
		isStopGarak = false;

		// Daily_Spin_Target_Name and Daily_Spin_TargetID are read from GlobalVariable here and in
		// the later steps, so they must already hold this spin's result when the reply handler
		// runs.
		DorteRia.Networks.c_facebook.OpenGraphForDailyBonus(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name);
		AudioController.Play(SoundCommon.DAILY_PRESENT);
		// The third Prop argument true makes the HOTween value relative, so -3600 adds ten full
		// turns to whatever angle the wheel has.
		HOTween.To(BackPan.transform, 2f, 
		           new TweenParms().Prop("eulerAngles", new Vector3(0,0,-3600), true).Ease(EaseType.Linear)
		           .OnComplete(completeSpin1));
	}

	/// <summary>
	/// Aims the stop. Each TargetID has an offset, 22.5 plus a multiple of 45, and the relative
	/// turn -2880 - (z - offset) leaves the wheel at the offset mod 360 after eight more turns,
	/// whatever angle the first spin ended on. For ID "3" with z = 30: tmp = 30 - 157.5 = -127.5,
	/// so the turn is -2752.5 and the wheel ends at -2722.5, which is 157.5 - 8 × 360. An ID
	/// outside "1" to "8" keeps tmp at 0, so the wheel turns 2880 degrees and stops where it was.
	/// </summary>
	void completeSpin1()
	{
		float tmp =0;
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "1")
		{
			tmp = BackPan.transform.localEulerAngles.z - 22.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "2")
		{
			tmp = BackPan.transform.localEulerAngles.z - 67.5f;
			// Target "2" grants hearts here, at the start of the braking tween, through two
			// AddHeart_1 calls; the paid path calls AddHeart_3 once instead.
			_WSLobby._HeartManager.AddHeart_1();
			_WSLobby._HeartManager.AddHeart_1();
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "3")
		{
			tmp = BackPan.transform.localEulerAngles.z - 157.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "4")
		{
			tmp = BackPan.transform.localEulerAngles.z - 202.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "5")
		{
			tmp = BackPan.transform.localEulerAngles.z - 112.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "6")
		{
			tmp = BackPan.transform.localEulerAngles.z - 247.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "7")
		{
			tmp = BackPan.transform.localEulerAngles.z - 292.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "8")
		{
			tmp = BackPan.transform.localEulerAngles.z - 337.5f;
		}

		// EaseOutCirc over 1 s slows the wheel into the aimed angle; completeSpin2 follows.
		HOTween.To(BackPan.transform, 1f, 
		           new TweenParms().Prop("eulerAngles", new Vector3(0,0,-2880-tmp), true).Ease(EaseType.EaseOutCirc)
		           .OnComplete(completeSpin2));
	}

	/// <summary>
	/// Ends the free spin. It stops the wobble, clears isSpingo so Close works again, and switches
	/// the description to entry 105 because the free spin is used. It then shows the prize name and
	/// the matching result object and starts stopCo for the effects.
	/// </summary>
	void completeSpin2()
	{
		// The wobble loop reads this flag at its next leg, zeros garak's rotation and hides
		// garakEffect.
		isStopGarak = true;
		isSpingo = false;
		HOTween.To(garak.transform, 0.2f, 
		           new TweenParms().Prop("eulerAngles", new Vector3(0,0,0), true).Ease(EaseType.EaseOutBack)
		           );

		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			descText.SetActive(false);
			descText_kr.SetActive(true);
			
			descText_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[105]["text"];
		}
		else
		{
			descText.SetActive(true);
			descText_kr.SetActive(false);
			
			descText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[105]["text"];
		}

		ResultItem.SetActive(true);
		// Prize names are translated only for the nine listed English names; a name that isn't
		// listed leaves the label's earlier text. "1 Day Unlimited Lives" is shown as it is
		// outside "Kr".
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			NameItem.SetActive(false);
			NameItem_kr.SetActive(true);

			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "2000 코인";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "3000 코인";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "2 라이프";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "3 라이프";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 다트";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 장난감 삽";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 컬러 풍선";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 오리 망치";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1일 무제한 라이프";
			}
		}
		else
		{
			NameItem.SetActive(true);
			NameItem_kr.SetActive(false);

			// Codes other than "Fr", "Du", "Ge" and "It", "Nr" among them, get
			// Daily_Spin_Target_Name as stored.
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Pièces";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Pièces";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Vies";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Vies";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Fléchette";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pelle";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Ballon chromatique";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Marteau canard";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Munten";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Munten";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Levens";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Levens";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Dartpijltje";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Speelgoedschep";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Kleurballon";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Eendenhamer";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Münzen";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Münzen";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Leben";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Leben";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pfeil";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Schaufel";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Farbbombe";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Entenhammer";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Monete";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Monete";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Vite";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Vite";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Freccetta";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pala giocattolo";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Palloncino cangiante";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Martello papera";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else
			{
				NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
			}
		}

		// The chained ifs activate exactly one of result1 to result8 when TargetID is "1" to "8";
		// any other ID leaves them as they were.
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "1")
		{
			result1.SetActive(true);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "2")
		{
			result1.SetActive(false);
			result2.SetActive(true);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "3")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(true);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "4")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(true);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "5")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(true);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "6")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(true);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "7")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(true);
			result8.SetActive(false);

			// TargetID "7" also calls setUnlimitHrart on the lobby's heart manager. This happens
			// when the result is shown, not during the braking tween as with the heart grant for
			// "2".
			_WSLobby._HeartManager.setUnlimitHrart();
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "8")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(true);
		}

		// All five effect parts are switched off before stopCo turns them on in turn, so a repeat
		// spin replays the reveal from the start.
		effPart1.SetActive(false);
		effPart2.SetActive(false);
		effPart3.SetActive(false);
		effPart4.SetActive(false);
		effPart5.SetActive(false);
		// Starting the coroutine by name ties it to the string "stopCo", which must match the
		// method name.
		StartCoroutine("stopCo");
	}

	/// <summary>
	/// Sends a paid spin request of type 1 unless one is pending. With fewer than 2 jewels it
	/// instead queues the daily spin popup and then the jewel shop in POPUP_MANAGER, points
	/// Jewel_path at the daily spin path and closes this popup. The queue is then not empty, which
	/// keeps the overlay on in TweenCompClose. The jewel check comes before the isNoFreeSpin guard,
	/// so it runs on every tap.
	/// </summary>
	public void NoFreeSpinButton()
	{
		if(isNoFreeSpinStop)
		{
			isNoFreeSpinStop = false;
			return;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.myInfo.jewel < 2)
		{
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_DAILYSPIN);
			POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
			DorteRia.Global.GlobalVariable.c_gv.Jewel_path = DorteRia.Global.GlobalVariable.c_gv.Jewel_path_dailyspin;

			Close();
			return;
		}
		if(isNoFreeSpin) return;
		isNoFreeSpin = true;
		Dictionary<string,string> param = new Dictionary<string,string>();
		param.Add("type",1.ToString());
		param.Add("device","android");
		param.Add("userversion",GlobalVariable.c_gv.PRESENT_VERSION.ToString());
		param.Add("access_token",DorteRia.Networks.c_facebook.s_userAccessToken);
		
		DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.DAILY_SPIN, param, DorteRia.Networks.c_network.TYPE_item_info, false);
		// As with the free button, the handler unsubscribes itself on its first call.
		DorteRia.Networks.c_network.onCompleteDailySpin += completeNoSpin;
	}

	/// <summary>
	/// Reply handler for the paid spin. It does the same setup as completeSpin but hides the paid
	/// button, and it chains to completeNoSpin1. isSpingo stays true until stopCo ends, because
	/// completeNoSpin2 does not clear it.
	/// </summary>
	void completeNoSpin()
	{
		Loading.instance.setObjet(false);
		Loading.instance.setObjet_K(false);

		DorteRia.Networks.c_network.onCompleteDailySpin -= completeNoSpin;
		DorteRia.Global.GlobalVariable.c_gv.myInfo.dailyspin = 0;
		isSpingo = true;

		MoveGarak();
		garakEffect.SetActive(true);
		isStopGarak = false;

		noFreeSpin.SetActive(false);
		
		DorteRia.Networks.c_facebook.OpenGraphForDailyBonus(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name);
		AudioController.Play(SoundCommon.DAILY_PRESENT);
		
		HOTween.To(BackPan.transform, 2f, 
		           new TweenParms().Prop("eulerAngles", new Vector3(0,0,-3600), true).Ease(EaseType.Linear)
		           .OnComplete(completeNoSpin1));

	}

	/// <summary>
	/// Uses the same aim arithmetic as completeSpin1, but reads world eulerAngles and brakes over
	/// 1.8 s. For ID "1" with z = 200: tmp = 177.5, so the turn is -3057.5 and the wheel ends at
	/// -2857.5, which is 22.5 - 8 × 360.
	/// </summary>
	void completeNoSpin1()
	{

		float tmp = 0;
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "1")
		{
			tmp = BackPan.transform.eulerAngles.z - 22.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "2")
		{
			tmp = BackPan.transform.eulerAngles.z - 67.5f;
			// On the paid path, target "2" grants hearts with one AddHeart_3 call.
			_WSLobby._HeartManager.AddHeart_3();
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "3")
		{
			tmp = BackPan.transform.eulerAngles.z - 157.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "4")
		{
			tmp = BackPan.transform.eulerAngles.z - 202.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "5")
		{
			tmp = BackPan.transform.eulerAngles.z - 112.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "6")
		{
			tmp = BackPan.transform.eulerAngles.z - 247.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "7")
		{
			tmp = BackPan.transform.eulerAngles.z - 292.5f;
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "8")
		{
			tmp = BackPan.transform.eulerAngles.z - 337.5f;
		}
		
		HOTween.To(BackPan.transform, 1.8f, 
		           new TweenParms().Prop("eulerAngles", new Vector3(0,0,-2880-tmp), true).Ease(EaseType.EaseOutCirc)
		           .OnComplete(completeNoSpin2));
	}

	/// <summary>
	/// Shows the paid spin's prize as completeSpin2 does, but leaves descText unchanged and
	/// isSpingo set; stopCo clears isSpingo after the effects. isStopGarak is set after the labels
	/// and ends the wobble at its next leg.
	/// </summary>
	void completeNoSpin2()
	{
		ResultItem.SetActive(true);
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			NameItem.SetActive(false);
			NameItem_kr.SetActive(true);
			
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "2000 코인";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "3000 코인";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "2 라이프";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "3 라이프";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 다트";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 장난감 삽";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 컬러 풍선";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1 오리 망치";
			}
			if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
			{
				NameItem_kr.GetComponent<EasyFontTextMesh>().Text = "1일 무제한 라이프";
			}
		}
		else
		{
			NameItem.SetActive(true);
			NameItem_kr.SetActive(false);
			
			
			if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Pièces";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Pièces";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Vies";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Vies";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Fléchette";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pelle";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Ballon chromatique";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Marteau canard";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Du")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Munten";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Munten";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Levens";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Levens";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Dartpijltje";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Speelgoedschep";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Kleurballon";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Eendenhamer";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Ge")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Münzen";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Münzen";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Leben";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Leben";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pfeil";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Schaufel";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Farbbombe";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Entenhammer";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "It")
			{
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2000 Monete";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3000 Coins")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3000 Monete";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "2 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "2 Vite";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "3 Life")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "3 Vite";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Dart")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Freccetta";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Toy Shovel")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Pala giocattolo";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Color Ballon")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Palloncino cangiante";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Duck Hammer")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = "1 Martello papera";
				}
				if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name == "1 Day Unlimited Lives")
				{
					NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
				}
			}
			else
			{
				NameItem.GetComponent<tk2dTextMesh>().text = DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_Target_Name;
			}
		}

		isStopGarak= true;
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "1")
		{
			result1.SetActive(true);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "2")
		{
			result1.SetActive(false);
			result2.SetActive(true);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "3")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(true);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "4")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(true);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "5")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(true);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "6")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(true);
			result7.SetActive(false);
			result8.SetActive(false);
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "7")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(true);
			result8.SetActive(false);

			_WSLobby._HeartManager.setUnlimitHrart();
		}
		if(DorteRia.Global.GlobalVariable.c_gv.Daily_Spin_TargetID == "8")
		{
			result1.SetActive(false);
			result2.SetActive(false);
			result3.SetActive(false);
			result4.SetActive(false);
			result5.SetActive(false);
			result6.SetActive(false);
			result7.SetActive(false);
			result8.SetActive(true);
		}

		effPart1.SetActive(false);
		effPart2.SetActive(false);
		effPart3.SetActive(false);
		effPart4.SetActive(false);
		effPart5.SetActive(false);
		StartCoroutine("stopCo");
	}

	/// <summary>
	/// Reveals effPart1 to effPart5 at 0, 0.1, 0.3, 0.6 and 1.0 s after the start. After another
	/// 3.3 s, 4.3 s in all, it resets the spin flags, hides the prize, zeros garak and offers the
	/// paid button again. On the paid path, Close stays blocked until then, because isSpingo is
	/// cleared here.
	/// </summary>
	IEnumerator stopCo()
	{
		effPart1.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		effPart2.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		effPart3.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		effPart4.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		effPart5.SetActive(true);
		yield return new WaitForSeconds(3.3f);
		// isStopGarak goes back to false, so the next MoveGarak call starts a new wobble loop
		// instead of returning at once.
		isSpingo = false;
		isStopGarak = false;
		isNoFreeSpin = false;
		// The free spin was used, so only the paid button is offered again. Its pulse starts again
		// unless it still runs.
		noFreeSpin.SetActive(true);

		if(!HOTween.IsTweening(noFreeSpin.transform))
			HOTween.To(noFreeSpin.transform, 0.7f, 
		           new TweenParms().Prop("localScale", noFreeSpin.transform.localScale*1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		ResultItem.SetActive(false);
		garak.transform.eulerAngles = Vector3.zero;
	}

	/// <summary>
	/// First leg of the wobble: tilts garak to z = 15 over 0.1 s. MoveGarak2 then brings it back to
	/// 0 over 0.05 s and calls MoveGarak again, a 0.15 s cycle. Each leg checks isStopGarak first;
	/// on a stop it zeros the rotation, hides garakEffect and schedules no further tween, which
	/// ends the chain.
	/// </summary>
	void MoveGarak()
	{
		if(isStopGarak)
		{
			garak.transform.eulerAngles = Vector3.zero;
			garakEffect.SetActive(false);
			return;
		}
		HOTween.To(garak.transform, 0.1f, 
		           new TweenParms().Ease(EaseType.EaseOutCirc).Prop("eulerAngles",new Vector3(0,0,15))
		           .OnComplete(MoveGarak2));
	}
	
	/// <summary>
	/// Return leg of the wobble, with the same stop check as MoveGarak.
	/// </summary>
	void MoveGarak2()
	{
		if(isStopGarak)
		{
			garak.transform.eulerAngles = Vector3.zero;
			garakEffect.SetActive(false);
			return;
		}
		HOTween.To(garak.transform, 0.05f, 
		           new TweenParms().Ease(EaseType.EaseOutCirc).Prop("eulerAngles",new Vector3(0,0,0))
		           .OnComplete(MoveGarak));
	}
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start ()
	{

	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{

	}
}
