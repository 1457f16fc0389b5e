/*
 * Shows one badge slot per stage in a scroll list that reuses the fixed set of child slots under
 * Content. Once the game info data exists, SetFriendList registers each child with the layout
 * container and numbers them from stage 1. OnScroll then moves the top slot to the bottom, or the
 * bottom slot to the top, whenever the content has scrolled one spacing past the last recycle,
 * renumbering it so the few children cover all MaxStage stages.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Global;
using DorteRia.Networks;
using System.Collections.Generic;

public class WS_BadgeScroll : MonoBehaviour {
	
	public GameObject Content;
	public tk2dUIScrollableArea Panel_Scroll;
	public tk2dUILayoutContainerSizer Friend_list;
	public GameObject Prefab_Friend_slot;
	public GameObject MyItem;
	public WS_BadgeBookPopUp _WS_BadgeBookPopUp;

	/// <summary>
	/// Stage shown by the first child; the children show stages currentIndex to
	/// currentIndex+childCount-1.
	/// </summary>
	int currentIndex = 1;
	/// <summary>
	/// Content Y already consumed by recycling; it grows or shrinks by one spacing per recycled
	/// slot.
	/// </summary>
	float scrollAdjust = 0;
	
	IEnumerator Start()
	{
		yield return new WaitUntil(()=>(c_xml.gameInfoObj != null));
		
		SetFriendsList();
		
	}
	
	// Update is called once per frame
	void Update()
	{
	}	
	
	public void SetFriendsList()
	{
		// Stopping first keeps two rebuilds from running at the same time.
		StopCoroutine("SetFriendList");
		StartCoroutine("SetFriendList");
	}
	
	IEnumerator SetFriendList()
	{
		Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();
		
		// Waits one frame after clearing the layout before re-adding the children.
		yield return null;
		for (int i = 0; i < Content.transform.childCount; ++i)
		{
			Transform tempBadge = Content.transform.GetChild(i);
				
			tempBadge.transform.localPosition = new Vector3(0,0,-1);
			tk2dUILayout layOut = tempBadge.GetComponent<tk2dUILayout>();
    		Panel_Scroll.ContentLayoutContainer.AddLayout(layOut, tk2dUILayoutItem.FixedSizeLayoutItem());   
			
			
			tempBadge.GetComponent<WS_BadgeSlot>().setStage(i+1);
			tempBadge.transform.localScale = Vector3.one;
			
		}
		
		
		Panel_Scroll.ContentLayoutContainer.Refresh();
		
		// Every size check below sets the same 10260 except the 0.5625 screen scale, which is
		// checked last and ends with 10150.
		Panel_Scroll.ContentLength = 10260;
		
		if(DorteRia.Global.Define.c_define.DEFAULT_SCALE == DorteRia.Global.Define.c_define.SCREEN_SCALE)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		
		if(DorteRia.Global.Define.c_define.SCREEN_WIDTH == 480.0f && DorteRia.Global.Define.c_define.SCREEN_HEIGHT == 800.0f)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		
		if(DorteRia.Global.Define.c_define.SCREEN_WIDTH == 600.0f && DorteRia.Global.Define.c_define.SCREEN_HEIGHT == 1024.0f)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		if(DorteRia.Global.Define.c_define.SCREEN_WIDTH == 800.0f && DorteRia.Global.Define.c_define.SCREEN_HEIGHT == 1280.0f)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		if(Screen.width == 1600 && Screen.height == 2560 || Screen.width == 2560 && Screen.height == 1600)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		if(Screen.width == 1200 && Screen.height == 1920 || Screen.width == 1920 && Screen.height == 1200)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		if(DorteRia.Global.Define.c_define.SCREEN_WIDTH == 1536.0f && DorteRia.Global.Define.c_define.SCREEN_HEIGHT == 2048.0f)
		{
			Panel_Scroll.ContentLength = 10260;
		}
		if(DorteRia.Global.Define.c_define.SCREEN_SCALE == 0.5625)
		{
			Panel_Scroll.ContentLength = 10150;
		}
	}
	
	public void OnScroll()
	{
		
 		// Forward recycle: with 5 children and currentIndex 1, once Y passes scrollAdjust plus one
 		// spacing, the first child moves 5*(spacing+1) down, becomes last and shows stage 6; it
 		// stops once MaxStage has been assigned.
 		if (Content.transform.localPosition.y - scrollAdjust > Content.GetComponent<tk2dUILayoutContainerSizer>().spacing
			&& currentIndex + Content.transform.childCount <= GAME_DEFINE.MaxStage)
        {
			scrollAdjust += Content.GetComponent<tk2dUILayoutContainerSizer>().spacing;
			
			Transform childItem = Content.transform.GetChild(0);
			float originY = childItem.localPosition.y;
			childItem.localPosition = new Vector3(childItem.localPosition.x, 
				originY - (Content.GetComponent<tk2dUILayoutContainerSizer>().spacing+1) * Content.transform.childCount,-1);
			
			childItem.SetAsLastSibling();
			
			childItem.GetComponent<WS_BadgeSlot>().setStage(currentIndex + Content.transform.childCount);
			currentIndex++;
        }
		else if (Content.transform.localPosition.y - scrollAdjust < 0 && currentIndex > 1)
        {
            // Backward recycle: the last child moves back above the first and shows the new
            // currentIndex; it stops at stage 1.
            scrollAdjust -= Content.GetComponent<tk2dUILayoutContainerSizer>().spacing;
			currentIndex--;
		
			
			Transform childItem = Content.transform.GetChild(Content.transform.childCount-1);
			float originY = childItem.localPosition.y;
			childItem.localPosition = new Vector3(childItem.localPosition.x, 
				originY + (Content.GetComponent<tk2dUILayoutContainerSizer>().spacing+1) * Content.transform.childCount,-1);
			
			childItem.SetAsFirstSibling();
			childItem.GetComponent<WS_BadgeSlot>().setStage(currentIndex);
        }
		
	}		
	
}
