/*
 * Builds a scrolling list of friend slots for the invite and ask-for popups and sends the chosen
 * friends' ids as app requests. SetFriendsList clears the old list and starts SetFriendList, which
 * fills slots of two friends each from either the invite list or friendsModel, 25 slots per batch.
 * CheckListPoint then watches the scroll position and loads the next batch when the content
 * reaches its end. The header Check object and isCheckAll track whether every friend is selected,
 * and slots report single changes through CheckAll1. SendButton joins the ids into comma lists of
 * up to 50 and passes the first list to the request call that matches the popup type.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DorteRia.Networks;
using DorteRia.Global;

public class WS_FriendScroll : MonoBehaviour
{
	public GameObject Content;
	public tk2dUIScrollableArea Panel_Scroll;
	public tk2dUILayoutContainerSizer Friend_list;	

	public GameObject Prefab_Friend_slot;
	public GameObject MyItem;
	/// <summary>
	/// Slot objects by slot index, sized count/2+1, which covers the (count+1)/2 slots ever
	/// created; entries not yet loaded stay null, so loops over it skip nulls.
	/// </summary>
	private GameObject[] FriendsList;
	/// <summary>
	/// Popup id set by SetFriendsList; it picks the data source (invite list for
	/// POPUP_INVITEFRIEND, friendsModel otherwise) and the request SendButton makes.
	/// </summary>
	private int _type;

	public GameObject Check;

	/// <summary>
	/// Total slot count, (count+1)/2 because each slot shows two friends: 53 friends give 27 slots.
	/// </summary>
	private int maxFriends;
	/// <summary>
	/// Slots created so far, which is also the index where the next batch resumes.
	/// </summary>
	private int ViewFriends;
	/// <summary>
	/// Uids unchecked one at a time, kept by CheckAll1 and emptied on each SetFriendsList.
	/// </summary>
	private List<string> _falseUids;
	public WS_InviteFriendPopUp _WS_InviteFriendPopUp;
	/// <summary>
	/// Blocks repeat sends; set in SendButton and cleared two seconds later by isSend.
	/// </summary>
	private bool isSendButton;

	public bool isCheckAll = true;
	public bool isPartCheck = true;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Resets the selection to all checked, throws away the previous list's slots and restarts
	/// batch loading from slot zero for the given popup type.
	/// </summary>
	public void SetFriendsList(int __type)
	{
		isSendButton = false;
		if(_falseUids == null) _falseUids = new List<string>();
		else _falseUids.Clear();

		isCheckAll = true;
		Check.SetActive(true);

		_type = __type;
		if (_type == POPUP_DEFINE.POPUP_INVITEFRIEND)
		{
			if(FriendsList != null) for(int c=0; c<FriendsList.Length; c++) s_util.destroyGameObject(FriendsList[c]);			
			FriendsList = new GameObject[DorteRia.Networks.c_xml.inviteObj.Count/2 + 1];
		}
		else
		{
			if(FriendsList != null) for(int c=0; c<FriendsList.Length; c++) s_util.destroyGameObject(FriendsList[c]);			
			FriendsList = new GameObject[GlobalVariable.c_gv.friendsModel.Length/2 + 1];
		}

		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and GetChild(i) reaches every child.
		for (int i = 0; i < Content.transform.childCount; i++)
		{
			Destroy(Content.transform.GetChild(i).gameObject);
		}
		// The layout container keeps its own item list, which must be emptied or new slots would
		// be placed after the old entries.
		Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();

		for (int i = 0; i < MyItem.transform.childCount; i++)
		{
			Destroy(MyItem.transform.GetChild(i).gameObject);
		}

		_falseUids.Clear();
		ViewFriends = 0;

		// Stops a loader started by name here before starting over with the new type.
		StopCoroutine("SetFriendList");
		StartCoroutine("SetFriendList");
	}

	/// <summary>
	/// Creates the next batch of slots from ViewFriends on, yielding a frame before and after each
	/// so instantiation is spread over frames; slot i gets friend pair i through SetData. It stops
	/// after every 25th slot overall: with 53 friends the first run makes slots 0 to 24 and the
	/// second makes 25 and 26.
	/// </summary>
	private  IEnumerator  SetFriendList()
	{
		if (_type == POPUP_DEFINE.POPUP_INVITEFRIEND)
		{
			maxFriends = (DorteRia.Networks.c_xml.inviteObj.Count + 1) / 2;			

			int startI = ViewFriends;

			for (int i = startI; i < (DorteRia.Networks.c_xml.inviteObj.Count + 1) / 2; i++)
			{
				yield return null;

				GameObject cloneGo = (GameObject)GameObject.Instantiate(Prefab_Friend_slot);
				tk2dUILayout layOut = cloneGo.GetComponent<tk2dUILayout>();

				Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layOut, tk2dUILayoutItem.FixedSizeLayoutItem(),
				                                                     Panel_Scroll.ContentLayoutContainer.ItemCount);
				// -10.0f + 9f sets each slot's local z to -1 after the layout container has placed
				// it.
				cloneGo.transform.localPosition = new Vector3(cloneGo.transform.localPosition.x, cloneGo.transform.localPosition.y, -10.0f + 9f);
				cloneGo.transform.localScale = new Vector3(1f, 1f, 1f);		

				// Passes the popup type and this scroll to the slot; SetData then fills it with
				// friend pair i.
				cloneGo.GetComponent<WS_InviteFriendSlot>().SetType(_type, this);
				cloneGo.GetComponent<WS_InviteFriendSlot>().SetData(i);
				FriendsList[i] = cloneGo;
				ViewFriends++;
				if (ViewFriends % 25 == 0)
				{
					break;
				}
				yield return null;
			}

			// Hides the loading indicator, _Loading_k when APP_COUNTY equals "Kr" and _Loading
			// otherwise, once the batch is in.
			if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
				Loading.instance._Loading_k.SetActive(false);
			else
				Loading.instance._Loading.SetActive(false);			
			// Ends the old watcher before a fresh one starts, so the new watcher measures lastPos
			// against a content length that includes this batch; once every slot exists no watcher
			// is left running.
			StopCoroutine("CheckListPoint");

			if (ViewFriends < maxFriends)
				yield return StartCoroutine("CheckListPoint");
		}
		else
		{
			// Same batching as the invite branch, reading friendsModel instead.
			maxFriends = (GlobalVariable.c_gv.friendsModel.Length + 1) / 2;
			
			int startI = ViewFriends;
			
			for (int i = startI; i < (GlobalVariable.c_gv.friendsModel.Length + 1) / 2; i++)
			{
				yield return null;
				
				GameObject cloneGo = (GameObject)GameObject.Instantiate(Prefab_Friend_slot);
				tk2dUILayout layOut = cloneGo.GetComponent<tk2dUILayout>();
				
				Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layOut, tk2dUILayoutItem.FixedSizeLayoutItem(),
				                                                     Panel_Scroll.ContentLayoutContainer.ItemCount);
				cloneGo.transform.localPosition = new Vector3(cloneGo.transform.localPosition.x, cloneGo.transform.localPosition.y, -10.0f + 9f);
				cloneGo.transform.localScale = new Vector3(1f, 1f, 1f);
				
				cloneGo.GetComponent<WS_InviteFriendSlot>().SetType(_type, this);
				cloneGo.GetComponent<WS_InviteFriendSlot>().SetData(i);
				FriendsList[i] = cloneGo;
				
				ViewFriends++;
				if (ViewFriends % 25 == 0)
				{
					break;
				}
				yield return null;
			}
			
			if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
				Loading.instance._Loading_k.SetActive(false);
			else
				Loading.instance._Loading.SetActive(false);			
			StopCoroutine("CheckListPoint");
			
			if (ViewFriends < maxFriends)
				yield return StartCoroutine("CheckListPoint");
		}

	}

	/// <summary>
	/// Checks the scroll every 0.1 seconds; lastPos is the content offset at which the bottom is in
	/// view, fixed when the watcher starts. The first time content reaches it, the watcher shows
	/// the loading indicator and starts one more SetFriendList; isLoaded keeps it from starting a
	/// second, and that batch replaces this watcher.
	/// </summary>
	public IEnumerator CheckListPoint()
	{
		float lastPos = Panel_Scroll.ContentLength - Panel_Scroll.VisibleAreaLength;
		
		bool isLoaded = false;
		while (true)
		{
			if (Content.transform.localPosition.y >= lastPos && isLoaded == false)
			{	
				isLoaded = true;
				if (maxFriends > ViewFriends)
				{
					if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
						Loading.instance._Loading_k.SetActive(true);
					else
						Loading.instance._Loading.SetActive(true);
					StartCoroutine(SetFriendList());
				}
			}	
			yield return new WaitForSeconds(0.1f);
			
		}
	}

	/// <summary>
	/// Toggles the header check and pushes the new state into every loaded slot through AllCheck;
	/// slots not yet created are skipped.
	/// </summary>
	public void SelectAllButton()
	{
		Debug.Log("check = " + Check.activeSelf);
		if (Check.activeSelf == true)
		{
			isCheckAll = false;
			Check.SetActive(false);
			
			for (int i =0; i < FriendsList.Length; i++)
			{
				if(FriendsList[i] != null) FriendsList[i]. GetComponent<WS_InviteFriendSlot>().AllCheck(isCheckAll);
			}
		}
		else
		{
			isCheckAll = true;
			Check.SetActive(true);
			
			for (int i =0; i < FriendsList.Length; i++)
			{
				if(FriendsList[i] != null) FriendsList[i].GetComponent<WS_InviteFriendSlot>().AllCheck(isCheckAll);
			}
		}
	}

	/// <summary>
	/// Clears the send lock two seconds after SendButton sets it.
	/// </summary>
	private IEnumerator isSend()
	{
		yield return new WaitForSeconds(2f);
		isSendButton = false;
	}

	/// <summary>
	/// Without a connection it closes the popup and shows the no-internet popup instead; otherwise
	/// a second press within two seconds is ignored.
	/// </summary>
	public void SendButton()
	{
		Debug.Log("isCheckAll : " + isCheckAll);
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			_WS_InviteFriendPopUp.Close();
			POPUP_DEFINE.POPUP_MANAGER.Add (POPUP_DEFINE.POPUP_NOINTERNET);
			
			return;
		}
		
		if (isSendButton) return;
		else
		{
			isSendButton = true;
			StartCoroutine("isSend");
		}
		
		//전체 체크 해제 된 경우
		if (!isCheckAll)
		{
			// Partial selection: only slots already in Content are read, and each adds the uid of
			// every checked half followed by a comma.
			string _SendUids = string.Empty;
			
			for (int i =0; i < Content.transform.childCount; i++)
			{				
				if (Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>().isCheck1 == true)
				{
					_SendUids += Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>()._SendUID1 + ",";
				}
				
				if (Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>().isCheck2 == true)
				{
					_SendUids += Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>()._SendUID2 + ",";
				}
			}
			
			if (_SendUids != string.Empty)
			{							
				// The trailing comma leaves an empty last token, so "a,b," splits into three
				// tokens and the single-batch path below rebuilds "a,b,".
				string[] tokens = _SendUids.Split(','); // split each user id
				
				int times = (tokens.Length - 1) / 50 + 1;   // save how many times the apprequestDialog popup
				// 3 tokens give one batch and 120 give three.
				int left = 0;

				// isRequset records in the global state that the ids span more than one batch.
				if (tokens.Length > 50) // if the userID count  is more then 50, It must be low than 100 ( initialize Front page)
				{
					GlobalVariable.c_gv.isRequset = true;
				}
				else
				{
					GlobalVariable.c_gv.isRequset = false;
					left = tokens.Length; // save left userID count when isRequset is flase
				}
				
				// Every batch is kept in the global requestString, but only requestString[0] is
				// sent below.
				GlobalVariable.c_gv.requestString = null;
				GlobalVariable.c_gv.requestString = new string[times]; // declare array length 
				
				if (GlobalVariable.c_gv.isRequset)
				{
					for (int i = 0; i < times; i++)
					{
						for (int j = 0; j < 50; j++)
						{
							// The last batch stops at the end of tokens; with 120 tokens the third
							// batch takes indices 100 to 119.
							if (50 * i + j >= tokens.Length) break;
							if (j == 0)
							{
								GlobalVariable.c_gv.requestString[i] = tokens[50 * i + j];
							}
							else
							{
								GlobalVariable.c_gv.requestString[i] += "," + tokens[50 * i + j];
							}
						}
					}
				}
				else
				{
					for (int i = 0; i < left; i++)
					{
						if (i == 0)
						{
							GlobalVariable.c_gv.requestString[0] = tokens[i];
						}
						else
						{							
							GlobalVariable.c_gv.requestString[0] += "," + tokens[i];
						}
					}
				}

				// Types other than these four send nothing but still subscribe the close handler.
				if (_type == POPUP_DEFINE.POPUP_ASKFORFLAGS)
				{
					DorteRia.Networks.c_facebook.RequestKeyAppRequest(GlobalVariable.c_gv.requestString[0]);
				}
				
				if (_type == POPUP_DEFINE.POPUP_INVITEFRIEND)
				{
					DorteRia.Networks.c_facebook.InviteFriendsAppRequest(GlobalVariable.c_gv.requestString[0]);
				}
				
				if (_type == POPUP_DEFINE.POPUP_ASKFORLIVES)
				{
					DorteRia.Networks.c_facebook.RequestLifeAppRequest(GlobalVariable.c_gv.requestString[0]);
				}
				
				if (_type == POPUP_DEFINE.POPUP_ASKFORMOVES)
				{
					DorteRia.Networks.c_facebook.RequestMovesAppRequest1(GlobalVariable.c_gv.requestString[0]);
				}

				// closeAskPopup closes the popup when the network layer raises the
				// request-complete event.
				DorteRia.Networks.c_network.onCompleteRequestPopupEvent += closeAskPopup;
			}
		}
		//전체 체크 된 경우
		else
		{
			// All selected: ids come from the full source list rather than the slots, so friends
			// in batches not yet scrolled into view are included, and the player's own uid is left
			// out.
			string _AllUids = string.Empty;
			if (_type == POPUP_DEFINE.POPUP_INVITEFRIEND)
			{
				for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++) // insert value
				{
					if (DorteRia.Networks.c_xml.inviteObj[i]["uid"] != GlobalVariable.c_gv.myInfo.uid)
					{						
							_AllUids +=  DorteRia.Networks.c_xml.inviteObj[i]["uid"]  + ",";
					}
				}
			}
			else
			{
				for (int i = 0; i < GlobalVariable.c_gv.friendsModel.Length; i++) // insert value
				{
					if (GlobalVariable.c_gv.friendsModel[i].uid != GlobalVariable.c_gv.myInfo.uid)
					{
							_AllUids += GlobalVariable.c_gv.friendsModel[i].uid  + ",";
					}
				}
			}
			
			// From here the batching and sending repeat the partial-selection branch.
			string[] tokens = _AllUids.Split(','); // split each user id
			
			int times = (tokens.Length - 1) / 50 + 1;   // save how many times the apprequestDialog popup
			int left = 0;
			
			if (tokens.Length > 50) // if the userID count  is more then 50, It must be low than 100 ( initialize Front page)
			{
				GlobalVariable.c_gv.isRequset = true;
			}
			else
			{
				GlobalVariable.c_gv.isRequset = false;
				left = tokens.Length; // save left userID count when isRequset is flase
			}
			
			GlobalVariable.c_gv.requestString = null;
			GlobalVariable.c_gv.requestString = new string[times]; // declare array length 
			
			if (GlobalVariable.c_gv.isRequset)
			{
				for (int i = 0; i < times; i++)
				{
					for (int j = 0; j < 50; j++)
					{
						if (50 * i + j >= tokens.Length) break;
						if (j == 0)
						{
							GlobalVariable.c_gv.requestString[i] = tokens[50 * i + j];
						}
						else
						{
							GlobalVariable.c_gv.requestString[i] += "," + tokens[50 * i + j];
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < left; i++)
				{
					if (i == 0)
					{
						GlobalVariable.c_gv.requestString[0] = tokens[i];
					}
					else
					{
						GlobalVariable.c_gv.requestString[0] += "," + tokens[i];
					}
				}
			}
			
			if (_type == POPUP_DEFINE.POPUP_ASKFORFLAGS)
			{
				DorteRia.Networks.c_facebook.RequestKeyAppRequest(GlobalVariable.c_gv.requestString[0]);
			}
			
			if (_type == POPUP_DEFINE.POPUP_INVITEFRIEND)
			{
				DorteRia.Networks.c_facebook.InviteFriendsAppRequest(GlobalVariable.c_gv.requestString[0]);
			}

			if (_type == POPUP_DEFINE.POPUP_ASKFORLIVES)
			{
				DorteRia.Networks.c_facebook.RequestLifeAppRequest(GlobalVariable.c_gv.requestString[0]);
			}

			if (_type == POPUP_DEFINE.POPUP_ASKFORMOVES)
			{
				DorteRia.Networks.c_facebook.RequestMovesAppRequest1(GlobalVariable.c_gv.requestString[0]);
			}

			DorteRia.Networks.c_network.onCompleteRequestPopupEvent += closeAskPopup;
		}
	}

	/// <summary>
	/// Unsubscribes itself first, so each subscription closes the popup once.
	/// </summary>
	void closeAskPopup()
	{
		DorteRia.Networks.c_network.onCompleteRequestPopupEvent -= closeAskPopup;
		_WS_InviteFriendPopUp.Close();
	}

	/// <summary>
	/// Flips only the header check and isCheckAll; unlike SelectAllButton it leaves the slots
	/// unchanged.
	/// </summary>
	public void CheckAll()
	{
		Debug.Log("check = " + Check.activeSelf);
		if (Check.activeSelf == true)
		{
			isCheckAll = false;
			Check.SetActive(false);
		}
		else
		{
			isCheckAll = true;
			Check.SetActive(true);
		}
	}

	/// <summary>
	/// Slot callback for one friend's checkbox. Checking removes the uid's first occurrence from
	/// _falseUids; unchecking adds it and clears the header. The header is then recomputed: it
	/// stays on only if every slot in Content has both halves checked, and the loop stops at the
	/// first slot that fails. With no slots the result of the first step stands.
	/// </summary>
	public void CheckAll1(bool _ischeck, string __uid)
	{
		if (_ischeck == true)
		{
			if (_falseUids.IndexOf(__uid) != -1)
			{
				_falseUids.Remove(__uid);
			}
		}
		else
		{	
			_falseUids.Add(__uid);					
			Check.SetActive(false);
			isCheckAll = false;
		}
		
		for (int i = 0; i < Content.transform.childCount; i++)
		{
			if (Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>().isCheck1 == true
			    && Content.transform.GetChild(i).gameObject.GetComponent<WS_InviteFriendSlot>().isCheck2 == true)
			{
				isCheckAll = true;
				Check.SetActive(true);
			}
			else
			{
				Check.SetActive(false);
				isCheckAll = false;
				break;
			}
		}
	}
}
