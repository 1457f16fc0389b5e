/*
 * Builds the message-center list: it clears the scroll content and then adds one slot for each
 * kind of pending message, followed by a slot for sending extra lives. Each kind is found by
 * scanning the shared message list c_xml.MCObj for entries of one "type" that the local user did
 * not send. Every sender uid is then joined into one comma-separated string and passed, with the
 * count, to the slot's WS_MessageSlot. SetFriendsList rebuilds the list through a coroutine.
 * RefreshMessage rebuilds it straight away, closes the popup when one slot is left, and adds the
 * send slot only while isAllSend is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Networks;

public class WS_MessageScroll : MonoBehaviour {

    public GameObject Content;
    public tk2dUIScrollableArea Panel_Scroll;
    public tk2dUILayoutContainerSizer Friend_list;
    public GameObject Prefab_Friend_slot;
    public GameObject MyItem;
    public WS_MessageCenterPopUp _WS_MessageCenterPopUp;
	public WSLobby _WSLobby;
    /// <summary>
    /// Set to false at the start of every coroutine rebuild. RefreshMessage reads it to decide
    /// whether the send slot is added again.
    /// </summary>
    public bool isAllSend;

    public WS_MessageScroll() {
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    
	/// <summary>
	/// Stops any rebuild still in progress before starting a new one, so two runs cannot each add a
	/// set of slots to the same content.
	/// </summary>
	public void SetFriendsList()
	{
		StopCoroutine( "SetFriendList" );
		StartCoroutine( "SetFriendList" );
	}
	
	/// <summary>
	/// Slots are created in this order: normal, request, response, key request, coin, booster
	/// request, booster respond, and finally the send slot.
	/// </summary>
	IEnumerator SetFriendList()
	{
		isAllSend = false;

		// Destroy only takes effect at the end of the frame, so childCount stays the same during
		// this loop and every child is visited.
		for( int i = 0 ; i < Content.transform.childCount ; i++ )
			Destroy(Content.transform.GetChild(i).gameObject);

		Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();
		
		for( int i = 0 ; i < MyItem.transform.childCount ; i++ )
			Destroy(MyItem.transform.GetChild(i).gameObject);
		
		// Waiting one frame lets the destroyed slots leave the hierarchy before new ones are
		// parented, so Content holds only the new slots afterward.
		yield return null;
		
		SetNormalLifeMessage();
        SetRequestLifeMessage();
        SetRecvLifeMessage();
        SetRequestKeyMessage();
        SetRecieveCoinMessage();
		SetRequest3MoveMessage();
		SetReceive3MoveMessage();
		
		// The send slot is always added by the coroutine rebuild, even when no message slot was
		// created.
		SetNormalSendMessage();
	}
	
	/// <summary>
	/// Unlike the message slots, this one takes no uids or count. It hands only this scroll to the
	/// slot, which can call back into it.
	/// </summary>
	void SetNormalSendMessage()
	{
		GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
		Slot.transform.parent = Content.transform;
		Slot.transform.localPosition = new Vector3(0,0,0);
		tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
		Panel_Scroll.ContentLayoutContainer.AddLayout( LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem() );
		
		// x and y are read again after AddLayout, so whatever placement the layout gave the slot
		// is kept. Only z is moved to -1 and the scale is reset to 1.
		Slot.transform.localPosition = new Vector3( Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
		Slot.transform.localScale = new Vector3( 1, 1, 1);
		Slot.GetComponent<WS_MessageSlot>().SetTiem_SendThemSomeExtraLife(this);
	}

    /// <summary>
    /// The seven message builders differ only in the type string they match and the WS_MessageSlot
    /// method they call. A new message kind would copy one of them and add a call in both
    /// SetFriendList and RefreshMessage.
    /// </summary>
    void SetRequestLifeMessage()
    {
        int count = 0;
        string uids = string.Empty;

        for (int i = 0; i < c_xml.MCObj.Count; ++i)
        {
            // Entries sent by the local user are skipped. Duplicate senders are not merged, so a
            // uid that appears twice is listed twice and counted twice.
            if (c_xml.MCObj[i]["type"] == "request" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid)
            {
                uids += c_xml.MCObj[i]["senduid"] + ",";
                ++count;
            }
        }
        if (count > 0)
        {
            // This removes the trailing comma. For example, senders "7" and "9" build "7,9," with
            // count 2, which trims to "7,9". It runs only when count is above zero, so the string
            // holds at least one comma to remove.
            uids = uids.Substring(0, uids.Length - 1);

            GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
            Slot.transform.parent = Content.transform;
            Slot.transform.localPosition = new Vector3(0, 0, 0);
            tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
            Panel_Scroll.ContentLayoutContainer.AddLayout(LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem());

            Slot.transform.localPosition = new Vector3(Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
            Slot.transform.localScale = new Vector3(1, 1, 1);
            // No slot is created when count is 0, so a message kind with no entries takes no room
            // in the list.
            Slot.GetComponent<WS_MessageSlot>().SetRequestMessage(uids, count, this);
        }
    }

    void SetRecvLifeMessage()
    {
        int count = 0;
        string uids = string.Empty;

        for (int i = 0; i < c_xml.MCObj.Count; ++i)
        {
            if (c_xml.MCObj[i]["type"] == "response" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid)
            {
                uids += c_xml.MCObj[i]["senduid"] + ",";
                ++count;
            }
        }
        if (count > 0)
        {
            uids = uids.Substring(0, uids.Length - 1);

            GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
            Slot.transform.parent = Content.transform;
            Slot.transform.localPosition = new Vector3(0, 0, 0);
            tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
            Panel_Scroll.ContentLayoutContainer.AddLayout(LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem());

            Slot.transform.localPosition = new Vector3(Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
            Slot.transform.localScale = new Vector3(1, 1, 1);
            Slot.GetComponent<WS_MessageSlot>().SetReciponseLifeMessage(uids, count, this);
        }
    }

    void SetNormalLifeMessage()
    {
        int count = 0;
        string uids = string.Empty;

        for (int i = 0; i < c_xml.MCObj.Count; ++i)
        {
            if (c_xml.MCObj[i]["type"] == "normal" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid)
            {
                uids += c_xml.MCObj[i]["senduid"] + ",";
                ++count;
            }
        }
        if (count > 0)
        {
            uids = uids.Substring(0, uids.Length - 1);

            GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
            Slot.transform.parent = Content.transform;
            Slot.transform.localPosition = new Vector3(0, 0, 0);
            tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
            Panel_Scroll.ContentLayoutContainer.AddLayout(LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem());

            Slot.transform.localPosition = new Vector3(Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
            Slot.transform.localScale = new Vector3(1, 1, 1);
            Slot.GetComponent<WS_MessageSlot>().SetReciveLifeMessage(uids, count, this);
        }
    }

    void SetRequestKeyMessage()
    {
        int count = 0;
        string uids = string.Empty;

        for (int i = 0; i < c_xml.MCObj.Count; ++i)
        {
            if (c_xml.MCObj[i]["type"] == "key_request" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid)
            {
                uids += c_xml.MCObj[i]["senduid"] + ",";
                ++count;
            }
        }
        if (count > 0)
        {
            uids = uids.Substring(0, uids.Length - 1);

            GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
            Slot.transform.parent = Content.transform;
            Slot.transform.localPosition = new Vector3(0, 0, 0);
            tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
            Panel_Scroll.ContentLayoutContainer.AddLayout(LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem());

            Slot.transform.localPosition = new Vector3(Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
            Slot.transform.localScale = new Vector3(1, 1, 1);
            Slot.GetComponent<WS_MessageSlot>().SetRequestKeyMessage(uids, count, this);
        }
    }

    void SetRecieveCoinMessage()
    {
        int count = 0;
        string uids = string.Empty;

        for (int i = 0; i < c_xml.MCObj.Count; ++i)
        {
            if (c_xml.MCObj[i]["type"] == "coin" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid)
            {
                uids += c_xml.MCObj[i]["senduid"] + ",";
                ++count;
            }
        }
        if (count > 0)
        {
            uids = uids.Substring(0, uids.Length - 1);

            GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
            Slot.transform.parent = Content.transform;
            Slot.transform.localPosition = new Vector3(0, 0, 0);
            tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
            Panel_Scroll.ContentLayoutContainer.AddLayout(LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem());

            Slot.transform.localPosition = new Vector3(Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
            Slot.transform.localScale = new Vector3(1, 1, 1);
            Slot.GetComponent<WS_MessageSlot>().SetRecieveCoinMessage(uids, count, this);
        }
    }
	

	void SetRequest3MoveMessage()
	{
		int count = 0;
		string uids = string.Empty;
		
		for( int i = 0 ; i < c_xml.MCObj.Count ; ++i)
		{
			if( c_xml.MCObj[i]["type"] == "booster_request" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid )
			{
				uids += c_xml.MCObj[i]["senduid"]+",";
				++count;
			}
		}
		if( count > 0 )
		{
			uids = uids.Substring(0, uids.Length-1);
			
			GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
			Slot.transform.parent = Content.transform;
			Slot.transform.localPosition = new Vector3(0,0,0);
			tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
			Panel_Scroll.ContentLayoutContainer.AddLayout( LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem() );
			
			Slot.transform.localPosition = new Vector3( Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
			Slot.transform.localScale = new Vector3( 1, 1, 1);
			Slot.GetComponent<WS_MessageSlot>().SetRequest3MoveMessage(uids, count, this);
		}
	}
	
	void SetReceive3MoveMessage()
	{
		int count = 0;
		string uids = string.Empty;
		
		for( int i = 0 ; i < c_xml.MCObj.Count ; ++i)
		{
			// The type matched here is "booster_respond", not "booster_response".
			if( c_xml.MCObj[i]["type"] == "booster_respond" && c_xml.MCObj[i]["senduid"] != GlobalVariable.c_gv.myInfo.uid )
			{
				uids += c_xml.MCObj[i]["senduid"]+",";
				++count;
			}
		}
		if( count > 0 )
		{
			uids = uids.Substring(0, uids.Length-1);
			
			GameObject Slot = (GameObject)Instantiate(Prefab_Friend_slot);
			Slot.transform.parent = Content.transform;
			Slot.transform.localPosition = new Vector3(0,0,0);
			tk2dUILayout LIST_CELL = Slot.GetComponent<tk2dUILayout>();
			Panel_Scroll.ContentLayoutContainer.AddLayout( LIST_CELL, tk2dUILayoutItem.FixedSizeLayoutItem() );
			
			Slot.transform.localPosition = new Vector3( Slot.transform.localPosition.x, Slot.transform.localPosition.y, -1);
			Slot.transform.localScale = new Vector3( 1, 1, 1);
			Slot.GetComponent<WS_MessageSlot>().SetReceive3MoveMessage(uids, count, this);
		}
	}

	/// <summary>
	/// Clears only Content and its layout items. MyItem's children and isAllSend are left as they
	/// are.
	/// </summary>
	public void ClearAllList()
	{
		for( int i = 0 ; i < Content.transform.childCount ; i++ )
			Destroy(Content.transform.GetChild(i).gameObject);
        Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();
		
	}
	
	public void RefreshMessage()
	{
		// When only one slot remains, the popup is closed and nothing is rebuilt.
		if( Content.transform.childCount == 1 )
		{
			_WS_MessageCenterPopUp.ClosePopUp();
            return;
		}
		
		// There is no frame wait in this path, so the old children are still attached while the
		// new slots are parented. They are removed at the end of the frame.
		for( int i = 0 ; i < Content.transform.childCount ; i++ )
			Destroy(Content.transform.GetChild(i).gameObject);
        Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();

		for( int i = 0 ; i < MyItem.transform.childCount ; i++ )
			Destroy(MyItem.transform.GetChild(i).gameObject);

		SetNormalLifeMessage();
		SetRequestLifeMessage();
		SetRecvLifeMessage();
		SetRequestKeyMessage();
		SetRecieveCoinMessage();
		SetRequest3MoveMessage();
		SetReceive3MoveMessage();

        // The send slot is added again only while isAllSend is false.
        if (!isAllSend) {
            SetNormalSendMessage();
        }
    }
}
