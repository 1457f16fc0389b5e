/*
 * A row in the invite or friend-picking list shows two entries side by side, each with a check
 * toggle. SetType must run before SetData or the toggles, since they use the stored type and
 * scroll. SetData reads names and uids from the invite list or from friendsModel, depending on the
 * type. It cuts names to 8 characters and uses the EasyFont text objects when the country is "Kr".
 * Each toggle reports its new state and uid to the scroll, while AllCheck sets both halves without
 * reporting.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;

public class WS_InviteFriendSlot : MonoBehaviour {
	public GameObject _name;
	public GameObject _name_kr;
	public GameObject _checkImg;

	public GameObject _name1;
	public GameObject _name1_kr;
	public GameObject _checkImg2;

	/// <summary>
	/// Start sets both to true, but SetData then sets them from the scroll's isCheckAll.
	/// </summary>
	public bool isCheck1 = true;
	public bool isCheck2 = true;
	
	/// <summary>
	/// _SendUID2 stays empty when the row has no second entry.
	/// </summary>
	public string _SendUID1 = string.Empty;
	public string _SendUID2 = string.Empty;
	
	private int _type;
	
	private WS_FriendScroll _WS_FriendScroll;

	// Use this for initialization
	void Start () {
		isCheck1 = true;
		isCheck2 = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The new state and this half's uid go to the scroll's CheckAll1; CheckButton2 does the same,
	/// even when its uid is empty.
	/// </summary>
	public void CheckButton1(){
		if(isCheck1){
			isCheck1 = false;
			_checkImg.SetActive(false);
		}
		else{
			isCheck1 = true;
			_checkImg.SetActive(true);
		}
		
		_WS_FriendScroll.CheckAll1(isCheck1, _SendUID1);
	}

	public void CheckButton2(){
		if(isCheck2){
			isCheck2 = false;
			_checkImg2.SetActive(false);
		}
		else{
			isCheck2 = true;
			_checkImg2.SetActive(true);
		}
		
		_WS_FriendScroll.CheckAll1(isCheck2, _SendUID2);
	}
	
	/// <summary>
	/// Any type other than POPUP_INVITEFRIEND makes SetData read from friendsModel.
	/// </summary>
	public void SetType(int __type, WS_FriendScroll __WS_FriendScroll){
		_type = __type;
		_WS_FriendScroll = __WS_FriendScroll;
	}
	
	/// <summary>
	/// Each row holds entries idx*2 and idx*2+1, so row 3 shows entries 6 and 7; with an odd count
	/// the last row's second half is left empty.
	/// </summary>
	public void SetData(int idx)
	{		
		if(_type == POPUP_DEFINE.POPUP_INVITEFRIEND){
			string NAME_ = c_xml.inviteObj[(idx*2)]["first_name"];
			// Guards the second index; with 5 entries, row 2 has 5 < 5 false, so its second name
			// and uid are empty.
			bool hasPair = (idx*2)+1 < c_xml.inviteObj.Count;
			string NAME1_ = hasPair ? c_xml.inviteObj[(idx*2)+1]["first_name"] : string.Empty;
			
			if (NAME_.Length > 8) NAME_ = NAME_.Substring(0, 8);
			if (NAME1_.Length > 8) NAME1_ = NAME1_.Substring(0, 8);
					
			// Only one text set is shown at a time: EasyFont objects for "Kr", tk2d text meshes
			// otherwise.
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr"){
				_name.SetActive(false);
				_name1.SetActive(false);
				_name_kr.SetActive(true);
				_name1_kr.SetActive(true);
				
				_name_kr.GetComponent<EasyFontTextMesh>().Text = NAME_;
				_name1_kr.GetComponent<EasyFontTextMesh>().Text = NAME1_;
			}else{
				_name.SetActive(true);
				_name1.SetActive(true);
				_name_kr.SetActive(false);
				_name1_kr.SetActive(false);
			
				_name.GetComponent<tk2dTextMesh>().text = NAME_;
				_name1.GetComponent<tk2dTextMesh>().text = NAME1_;
			}
			
			_SendUID1 = c_xml.inviteObj[(idx*2)]["uid"];
			_SendUID2 = hasPair ? c_xml.inviteObj[(idx*2)+1]["uid"] : string.Empty;
		}
		else
		{
			string NAME_ = GlobalVariable.c_gv.friendsModel[(idx*2)].fb_name;
			bool hasPair = (idx*2)+1 < GlobalVariable.c_gv.friendsModel.Length;
			string NAME1_ = hasPair ? GlobalVariable.c_gv.friendsModel[(idx*2)+1].fb_name : string.Empty;
			
			if (NAME_.Length > 8) NAME_ = NAME_.Substring(0, 8);
			if (NAME1_.Length > 8) NAME1_ = NAME1_.Substring(0, 8);
			
			if(GlobalVariable.c_gv.APP_COUNTY == "Kr"){
				_name.SetActive(false);
				_name1.SetActive(false);
				_name_kr.SetActive(true);
				_name1_kr.SetActive(true);
				
				_name_kr.GetComponent<EasyFontTextMesh>().Text = NAME_;
				_name1_kr.GetComponent<EasyFontTextMesh>().Text = NAME1_;
			}else{
				_name.SetActive(true);
				_name1.SetActive(true);
				_name_kr.SetActive(false);
				_name1_kr.SetActive(false);
			
				_name.GetComponent<tk2dTextMesh>().text = NAME_;
				_name1.GetComponent<tk2dTextMesh>().text = NAME1_;
			}
			
			_SendUID1 = GlobalVariable.c_gv.friendsModel[(idx*2)].uid;
			_SendUID2 = hasPair ? GlobalVariable.c_gv.friendsModel[(idx*2)+1].uid : string.Empty;
		}
		
		
		// Both checks follow the scroll's global flag, not any earlier toggle made on this row.
		if(_WS_FriendScroll.isCheckAll){
			isCheck1 = true;
			_checkImg.SetActive(true);
			
			isCheck2 = true;
			_checkImg2.SetActive(true);
		}
		else{
			isCheck1 = false;
			_checkImg.SetActive(false);
			
			isCheck2 = false;
			_checkImg2.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike the toggle buttons, this does not call back into the scroll.
	/// </summary>
	public void AllCheck(bool __ischeck){
		isCheck1 = __ischeck;
		_checkImg.SetActive(__ischeck);
		
		isCheck2 = __ischeck;
		_checkImg2.SetActive(__ischeck);
	}
	
	
	private void CheckallCheck(){
		
	}
}
