/*
 * Drives one row of the message list held by WS_MessageScroll. A Set* method first sets the row up
 * for one message kind (lives, flags, coins or moves, either sent or requested). It records that
 * kind in messageType, stores the comma-separated sender uids in a matching field, shows the right
 * icon with a looping pulse tween, and writes a count line in the language picked by
 * GlobalVariable.c_gv.APP_COUNTY. Each setup also asks WS_BufferManager for the first sender's
 * picture, which arrives in SetImg. sendMessage then dispatches on messageType to c_facebook or
 * c_network. Some kinds remove the row at once through destroySlot1, while the others wait for
 * c_network.onCompleteMessageEvent to call destroySlot.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia;
using DorteRia.Networks;
using DorteRia.Global;
using DorteRia.Define;

// 메세지 아이템 Source
public class WS_MessageSlot : MonoBehaviour {
	/// <summary>
	/// RecieveText shows tk2dTextMesh text for every country code except "Kr". RecieveText_kr shows
	/// EasyFontTextMesh text and is used only for "Kr". Each setup method activates exactly one of
	/// the two.
	/// </summary>
	public GameObject RecieveText;
	public GameObject RecieveText_kr;
	
	/// <summary>
	/// User_frame is the placeholder frame. SetImg shows it when no picture arrives and hides it
	/// once a sprite is built from the downloaded texture.
	/// </summary>
	public GameObject User_frame;
	public GameObject HeartType;
	public GameObject CoinType;
	public GameObject FlagType;
	public GameObject MoveType;
	public GameObject SendType;
	public GameObject RequestType;
	public GameObject SendType_coin;
	public GameObject RequestType_coin;
	public GameObject SendType_move;
	public GameObject RequestType_move;
	public GameObject SendType_flag;
	public GameObject RequestType_flag;
	
	/// <summary>
	/// Holds one of "all", "normal", "response", "request", "key_request", "coin",
	/// "booster_request" or "booster_respond", depending on which setup method ran last.
	/// sendMessage branches on this value, and removeXMLData matches it against each record's
	/// "type".
	/// </summary>
	private string messageType;
	/// <summary>
	/// Each senduid_* field keeps the uid string passed to the setup method of its kind, and
	/// sendMessage forwards it unchanged.
	/// </summary>
	private string senduid_normal;
	private string senduid_reponse;
	private string senduid_request;
	private string senduid_key_request;
	private string senduid_coin;
	private string senduid_booster_request;
	private string senduid_booster_respond;
	private string recvuid;
	/// <summary>
	/// Set only by SetReciveLifeMessage and SetReciponseLifeMessage. sendMessage calls AddHeart
	/// this many times for those two kinds.
	/// </summary>
	private int responseCount;
	private WS_MessageScroll _WS_MessageScroll;
	/// <summary>
	/// Becomes true after the first sendMessage that subscribes destroySlot. This keeps repeated
	/// taps from adding the same handler to onCompleteMessageEvent more than once.
	/// </summary>
	private bool isCLik = false;
	

	void Start () { 
		
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Sets the row up as the "send lives to friends" prompt. It has no uid list and no count, and
	/// it loads no picture, so User_frame keeps its scene state.
	/// </summary>
	public void SetTiem_SendThemSomeExtraLife(WS_MessageScroll __WS_MessageScroll) {
		_WS_MessageScroll = __WS_MessageScroll;
		messageType = "all";

		HeartType.SetActive(true);		
		// Scales the icon to 1.07 times its size and back over 0.7 s. With Yoyo and int.MaxValue
		// loops it keeps pulsing for as long as the row exists.
		HOTween.To(HeartType.transform, 0.7f, new TweenParms().Prop("localScale", HeartType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		SendType.SetActive(true);
		RequestType.SetActive(false);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(false);
		
		
		// Country code "Kr" uses the Korean text object. Any code not listed below, including an
		// unknown one, falls to the English text.
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = "친구들에게 추가 \n라이프를 보내보세요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Envoyez des vies à vos amis.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Stuur vrienden extra levens.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Hilf deinen Freunden!";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Invia vite extra gli amici.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Send vennene dine ekstra liv.";
			} else {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Send your friends extra lives.";
			}
		}
	}
	
	/// <summary>
	/// Sets the row up for lives received from Count friends. The uids are kept for the reply
	/// request that sendMessage sends, and responseCount is kept so that many hearts are added.
	/// </summary>
	public void SetReciveLifeMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "normal";
		// Split on a string with no comma returns a one-element array, so _UidArr[0] exists for
		// any non-null input. For example, "a,b,c" gives a first element of "a".
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(true);		
		HOTween.To(HeartType.transform, 0.7f, new TweenParms().Prop("localScale", HeartType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		SendType.SetActive(false);
		RequestType.SetActive(true);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(false);
		
		
		// These values are read later by the "normal" branch of sendMessage, so the setup method
		// must run before the row is tapped.
		senduid_normal = __uids;
		responseCount = Count;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n라이프를 보냈어요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Vies envoyées par "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				// For "Du", "Nr" and the default language, Count > 1 picks the plural wording. So
				// Count 1, and also 0, get the singular form.
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden hebben levens gestuurd.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend hebben levens gestuurd.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde haben dir Leben geschickt.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici ti hanno inviato delle vite.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner sendte deg liv.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn sendte deg liv.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have sent a life";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have sent a life";
			}
	
		}
		
		// Only the first sender's picture is fetched. The result arrives asynchronously in SetImg.
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	// sent response life
	public void SetReciponseLifeMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Same display as SetReciveLifeMessage, but it shows the send button. Its sendMessage
		// branch only adds responseCount hearts and makes no request.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "response";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(true);		
		HOTween.To(HeartType.transform, 0.7f, new TweenParms().Prop("localScale", HeartType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		SendType.SetActive(true);
		RequestType.SetActive(false);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(false);
		
		senduid_reponse = __uids;
		responseCount = Count;	
		
	
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n라이프를 보냈어요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Vies envoyées par "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden hebben levens gestuurd.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend hebben levens gestuurd.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde haben dir Leben geschickt.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici ti hanno inviato delle vite.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner sendte deg liv.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn sendte deg liv.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have sent a life";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have sent a life";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	//send request life
	public void SetRequestMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Sets the row up for friends asking for lives. In sendMessage the stored uids go to
		// c_facebook.SendLifeAppRequest1, and the row waits for the network completion event.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "request";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(true);		
		HOTween.To(HeartType.transform, 0.7f, new TweenParms().Prop("localScale", HeartType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		SendType.SetActive(false);
		RequestType.SetActive(true);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(false);
		
		senduid_request = __uids;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n라이프를 요청해요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Vies demandées par "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden vragen om levens.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend vragen om levens.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde brauchen neue Leben.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici richiedono delle vite.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner ber om liv.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn ber om liv.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have requested a life";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have requested a life";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	// Send Key Request 
	public void SetRequestKeyMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Flag variant. Only the flag send/request pair is toggled here. The heart, coin and move
		// send/request objects keep whatever state the prefab or an earlier setup left them in.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "key_request";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(false);
		CoinType.SetActive(false);
		FlagType.SetActive(true);
		HOTween.To(FlagType.transform, 0.7f, new TweenParms().Prop("localScale", FlagType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		MoveType.SetActive(false);
		SendType_flag.SetActive(false);
		RequestType_flag.SetActive(true);
		
		senduid_key_request = __uids;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n깃발을 요청해요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = " Fanions demandés par "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count > 1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden vragen om vlaggen.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend vragen om vlaggen.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde brauchen Flaggen.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici richiedono bandiere.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner ber om flagg.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn ber om flagg.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have requested a flag";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have requested a flag";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	//coin
	public void SetRecieveCoinMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Coin variant. sendMessage posts these uids to c_url.ACCEPT_GIFT through c_network rather
		// than through c_facebook.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "coin";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(false);
		CoinType.SetActive(true);
		HOTween.To(CoinType.transform, 0.7f, new TweenParms().Prop("localScale", CoinType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		// The coin row shows the send-style button and hides the request-style one.
		SendType_coin.SetActive(true);
		RequestType_coin.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(false);

		senduid_coin = __uids;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n코인을 보냈어요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Pièces envoyées par"+Count+" ami. Les accepter";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden hebben munten gestuurd.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend hebben munten gestuurd.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde haben dirMünzen geschickt";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici ti hanno inviato monete";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner sendte deg mynter.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn sendte deg mynter.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have sent coins";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have sent coins";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	
	//request move
	public void SetRequest3MoveMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Sets the row up for friends asking for extra moves. The stored uids go to
		// c_facebook.SendMovesAppRequest.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "booster_request";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(false);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(true);
		HOTween.To(MoveType.transform, 0.7f, new TweenParms().Prop("localScale", MoveType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		// Only the move button pair is toggled in this method.
		SendType_move.SetActive(false);
		RequestType_move.SetActive(true);
			 
		senduid_booster_request = __uids;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n보너스 무브를 요청해요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Déplacements demandés par ami "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden vragen om bonusmoves.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+"vriend vragen om bonusmoves.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde brauchen mehr Züge.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici richiedono mosse extra.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner ber om bonustrekk.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn ber om bonustrekk.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have requested +3 moves";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have requested +3 moves";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	//recive move
	public void SetReceive3MoveMessage(string __uids, int Count, WS_MessageScroll __WS_MessageScroll) {
		// Sets the row up for moves received. The stored uids go to
		// c_facebook.RequestMovesAppRequest.
		_WS_MessageScroll = __WS_MessageScroll;
		messageType	= "booster_respond";
		string[] _UidArr = __uids.Split(',');

		HeartType.SetActive(false);
		CoinType.SetActive(false);
		FlagType.SetActive(false);
		MoveType.SetActive(true);
		HOTween.To(MoveType.transform, 0.7f, new TweenParms().Prop("localScale", MoveType.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
		
		SendType_move.SetActive(true);
		RequestType_move.SetActive(false);
		
		senduid_booster_respond = __uids;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr") {
			RecieveText.SetActive(false);			
			RecieveText_kr.SetActive(true);
			RecieveText_kr.GetComponent<EasyFontTextMesh>().Text = Count + "명의 친구들이 \n보너스 무브를 보냈어요.";
			
		} else {
			RecieveText.SetActive(true);
			RecieveText_kr.SetActive(false);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Fr") {
				RecieveText.GetComponent<tk2dTextMesh>().text = "Déplacements envoyés par "+Count+" ami.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Du") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vrienden hebben bonus moves gestuurd.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" vriend hebben bonus moves gestuurd.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Ge") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" Freunde haben dir Züge geschickt.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "It") {
				RecieveText.GetComponent<tk2dTextMesh>().text = Count+" amici ti hanno inviato mosse extra.";
			} else if(GlobalVariable.c_gv.APP_COUNTY == "Nr") {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venner sendte deg bonustrekk.";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" venn sendte deg bonustrekk.";
			} else {
				if(Count>1)
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friends have sent +3 moves";
				else
					RecieveText.GetComponent<tk2dTextMesh>().text = Count+" friend have sent +3 moves";
			}
	
		}
		
		WS_BufferManager.instance.GetImage(_UidArr[0],SetImg);
	}
	
	/// <summary>
	/// Callback for WS_BufferManager.GetImage. A null texture shows User_frame instead of a
	/// picture.
	/// </summary>
	private void SetImg(Texture2D img2D) {
		if(img2D != null){
			
			// If the game state has changed from WS_BufferManager's tmpTarget by the time the
			// download finishes, the texture is dropped without building a sprite or touching
			// User_frame.
			if(GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
			{
				return;
			}
			
			img2D.anisoLevel = 0;
			img2D.wrapMode = TextureWrapMode.Clamp;
			
			// The sprite is built from the whole texture with its anchor at the centre. A 100x100
			// texture, for example, gives a rect of (0,0,100,100) and an anchor of (50,50).
			tk2dSpriteCollectionSize coll = tk2dSpriteCollectionSize.ForTk2dCamera();         
			Rect regTex = new Rect (0, 0, img2D.width,img2D.height);			
			Vector2 size = new Vector2 (regTex.width / 2, regTex.height/ 2);
			GameObject newSprite = tk2dSprite.CreateFromTexture(img2D, coll, regTex, size);
			// Both the generated sprite collection and the sprite are parented to this row.
			// Destroying the row in TweenComp therefore removes them as well.
			newSprite.GetComponent<tk2dSprite>().Collection.transform.parent = this.gameObject.transform;
			newSprite.transform.parent = this.gameObject.transform;
			newSprite.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
			// Fixed local offset for the picture within the row, drawn on the "Picture" layer.
			newSprite.transform.localPosition = new Vector3(-210.6331f,101.8892f,-0.1000008f);
			newSprite.layer = LayerMask.NameToLayer("Picture");
			User_frame.SetActive(false);
		}
		else
		{
			User_frame.SetActive(true);
		}
	}
	
	/// <summary>
	/// Runs the row's action once a setup method has chosen messageType. With no network it returns
	/// before anything changes, so no hearts are added and no request is sent.
	/// </summary>
	public void sendMessage() {
        // 인터넷 접속이 끊기면, 진입 못하게
		if (global::UnityEngine.Application.internetReachability == global::UnityEngine.NetworkReachability.NotReachable ) {
			return;
		}			
		// The "normal" and "response" kinds finish locally. They add the hearts, then remove the
		// row immediately through destroySlot1, without subscribing to the network completion
		// event.
		if(messageType == "normal") {
			// 리턴을받지않는 품목이기때문에 카운트만 추가해주고 슬롯삭제후 새로고침
			for(int i=0;i<responseCount;i++) {
				_WS_MessageScroll._WSLobby._HeartManager.AddHeart();
			}
			
			// Only "normal" also sends a reply request with the stored uids before the row is
			// removed.
			c_facebook.SendLifeAppRequest_normal(senduid_normal);
			destroySlot1();
			return;
			
		} 
		else if(messageType == "response") {
			// 리턴을받지않는 품목이기때문에 카운트만 추가해주고 슬롯삭제후 새로고침
			for(int i=0;i<responseCount;i++) {
				_WS_MessageScroll._WSLobby._HeartManager.AddHeart();
			}
			destroySlot1();
			return;
			
		}else if(messageType == "request") {
			// This kind, and the ones below, only start a request here. The row is removed later,
			// when c_network raises onCompleteMessageEvent and destroySlot runs.
			c_facebook.SendLifeAppRequest1(senduid_request);
			
		}else if(messageType == "key_request") {
			c_facebook.SendKeyAppRequest(senduid_key_request);
			
		}else if(messageType == "coin") {			
			// Form fields for the gift-accept post: the user's access token, the fixed kind "coin"
			// and the comma-separated sender uids.
			System.Collections.Generic.Dictionary<string, string> __query = new System.Collections.Generic.Dictionary<string, string>();
			__query.Add("access_token", c_facebook.s_userAccessToken);
			__query.Add("message_type", "coin");
			__query.Add("uids", senduid_coin);
			
			c_network.setPost(c_url.ACCEPT_GIFT, __query, c_network.TYPE_read_message, false);
			
		}else if(messageType == "booster_request") {
			c_facebook.SendMovesAppRequest(senduid_booster_request);
			
		}else if(messageType == "booster_respond") {
			c_facebook.RequestMovesAppRequest(senduid_booster_respond);
			
		}else if(messageType == "all") {		
			// 아직 한번도 보내지 않았을 경우, 보낼 사람을 하나의 문자열로 모음
			string list = string.Empty;
			// Joins the uid of every entry in c_xml.inviteObj into one comma-separated string,
			// with no leading comma. Three entries a, b, c give "a,b,c".
			for(int i=0;i<c_xml.inviteObj.Count;i++) {
				if(i == 0) {
					list += c_xml.inviteObj[i]["uid"];
				} else {
					list += "," + c_xml.inviteObj[i]["uid"];
				}
			}
			string[] arr = list.Split(',');
			
			// 리퀘스트 대상이 50명이 넘으면 에러 난다. ( 50보다 크면 에러 )
			int ReqCount = (arr.Length-1) / 50 + 1;			// 한번에 처리해야하는 Request 수
			// ArrIndex is only used on the path with 50 uids or fewer. There it becomes the number
			// of uids to copy.
			int ArrIndex = 0;			// Uid를 가지고 있는 Arr의 Index
			
			// 50명이 넘지 않을 때 array를 초기화
			if(arr.Length > 50) {
				// Over 50 uids, the list is split into groups of 50. The ceiling division above
				// gives the group count: 120 uids give (119)/50+1 = 3 groups of 50, 50 and 20.
				// Exactly 50 gives 49/50+1 = 1 group and takes the else path.
				GlobalVariable.c_gv.isRequset = true;
			} else {
				
				GlobalVariable.c_gv.isRequset = false;
				ArrIndex = arr.Length;		

			}
			
			GlobalVariable.c_gv.requestString = null;
			// requestString is replaced by a fresh array with one slot per group, so strings from
			// an earlier send are not kept.
			GlobalVariable.c_gv.requestString = new string[ReqCount];
			// Uid만 가지는 var 초기화
			if(GlobalVariable.c_gv.isRequset) {		// 50명이 이상인 경우			
				for(int i=0;i<ReqCount;i++) {
					for(int j=0;j<50;j++) {		
						
						// Group i covers arr indexes 50*i to 50*i+49. With 120 uids, the last
						// group stops at index 119 when this check breaks out.
						if((50*i)+j >= arr.Length)
							break;
						
						if(j==0) {
							GlobalVariable.c_gv.requestString[i] = arr[(50*i)+j];
						} else {
							GlobalVariable.c_gv.requestString[i] += "," + arr[(50*i)+j];
						}
					}
				}				
			} else {	 					// 50명이 이하인 경우
				// With 50 or fewer uids, they are rejoined into a single string in
				// requestString[0].
				for(int i=0;i<ArrIndex;i++) {					
					if(i==0) {
						GlobalVariable.c_gv.requestString[0] = arr[i];
					} else {
						GlobalVariable.c_gv.requestString[0] += "," + arr[i];
					}
				}
			}
			
			// Only the first group is sent from here. Any further groups stay in
			// GlobalVariable.c_gv.requestString with isRequset set to true.
			c_facebook.SendLifeAppRequest(GlobalVariable.c_gv.requestString[0]);
		}
		
		if(messageType == "all") {
			// Tells the owning scroll that the send-to-all action has run.
			_WS_MessageScroll.isAllSend = true;
		}
		
		// Subscribes destroySlot at most once per row, whatever kind or however many taps. The
		// "normal" and "response" kinds returned earlier and never reach this point.
		if(!isCLik ) {
			isCLik = true;
			c_network.onCompleteMessageEvent += destroySlot;
		}
	}
	
	/// <summary>
	/// Runs when the slide-out tween finishes or is paused. It asks the scroll to rebuild its list,
	/// then destroys this row.
	/// </summary>
	private void TweenComp() {
		_WS_MessageScroll.RefreshMessage();
		s_util.destroyGameObject(this.gameObject);
	}
	
	/// <summary>
	/// Removes every record in c_xml.MCObj whose "type" equals this row's messageType, not just
	/// one. It decrements iNumOfMail once per removed record.
	/// </summary>
	private void removeXMLData() {
		for(int i=0;i<c_xml.MCObj.Count;i++){
			if(c_xml.MCObj[i]["type"].Equals(messageType)) {
				c_xml.MCObj.RemoveAt(i);
				GlobalVariable.c_gv.iNumOfMail--;
				// Stepping i back after RemoveAt re-checks the element that shifted into the same
				// index. With types [coin, coin, normal] and kind "coin", both coin records are
				// removed.
				i--;
			}
		}
	}
	
	//mail slotdestory
	private void destroySlot() {
		
		// The "all" row has no records of its own in MCObj, so nothing is removed for it.
		if(messageType != "all") {
			removeXMLData();
		}
		
		// Once no records remain, the lobby's new-message icon is hidden and the mail count is
		// forced to 0.
		if(c_xml.MCObj.Count<=0) {
			_WS_MessageScroll._WSLobby._LobbyTopUI._newIconMessage.SetActive(false);
			GlobalVariable.c_gv.iNumOfMail = 0;
		}
		
		// The data cleanup above still runs even when this row's object is already gone, but the
		// tween and unsubscribe do not.
		if(gameObject == null)
			return;
		
		// Unsubscribes before the tween so that a later completion event does not try to animate
		// this row again.
		c_network.onCompleteMessageEvent -= destroySlot;
		
		// Slides the row to x = -900 over 0.5 s, keeping its y and z. TweenComp runs on completion
		// or pause, so the row is destroyed in either case.
		HOTween.To(this.gameObject.transform, 0.5f,
		           new TweenParms()
		           .Prop("localPosition", new Vector3(-900,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z))
		           .Ease(EaseType.EaseOutBack)
		           .OnComplete(TweenComp)
		           .OnPause(TweenComp)
		           );
		
	}
	
	//mail slotdestory
	private void destroySlot1() {
		
		// Same cleanup and slide-out as destroySlot, but with no event to unsubscribe. Only
		// sendMessage's "normal" and "response" branches call it, and they never subscribed.
		if(messageType != "all") {
			removeXMLData();
		}
		
		if(c_xml.MCObj.Count<=0) {
			_WS_MessageScroll._WSLobby._LobbyTopUI._newIconMessage.SetActive(false);
			GlobalVariable.c_gv.iNumOfMail = 0;
		}
		
		if(gameObject == null)
			return;
		
		// TweenComp does the list refresh and the destroy once this 0.5 s slide to x = -900 ends
		// or is paused.
		HOTween.To(this.gameObject.transform, 0.5f,
		           new TweenParms()
		           .Prop("localPosition", new Vector3(-900,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z))
		           .Ease(EaseType.EaseOutBack)
		           .OnComplete(TweenComp)
		           .OnPause(TweenComp)
		           );
		
	}
		
	
}
