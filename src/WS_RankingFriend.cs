/*
 * Builds the per-stage friend ranking list inside a tk2d scroll area and handles its login button.
 * SetFriendsList restarts the SetFriendList coroutine. That coroutine clears the old slots, then
 * appends the player's own entry, the other entries in c_xml.rankInfoObj for the stage, and four
 * placeholder slots whose scores are derived from the stage's first star threshold. Start shows
 * either the Korean or the tk2d text objects according to APP_COUNTY. ClickFacebookLogin either
 * starts a Facebook login or, when offline, closes the current popup and queues a return popup
 * ahead of a no-internet popup in POPUP_DEFINE.POPUP_MANAGER.
 */
using DorteRia;
using DorteRia.Data;
using DorteRia.Global;
using DorteRia.Networks;
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WS_RankingFriend : MonoBehaviour
{
	public GameObject Content;

	public tk2dUIScrollableArea Panel_Scroll;

	public GameObject btn_scroll;

	public tk2dUILayoutContainerSizer Friend_list;

	public GameObject Prefab_Friend_slot;

	public GameObject RightMask;

	public GameObject LeftMask;

	public GameObject Slot_friend_dummy01;

	public GameObject mObj;

	public int viewType;

	public GameObject MyItem;

	private GameObject cpyMyItem;

	public GameObject tTopScore;

	public GameObject tConnect;

	public GameObject tTopScore_kr;

	public GameObject tConnect_kr;

	/// <summary>
	/// Starts true; ScrollOpenClose is the only shown code that changes it, and only to false.
	/// </summary>
	private bool isOpen = true;

	/// <summary>
	/// Handle of the running list rebuild, kept so SetFriendsList can stop it before starting
	/// another; otherwise two rebuilds could interleave and append slots from both.
	/// </summary>
	private Coroutine friendListRoutine;

	private void Start()
	{
		// Korean builds show the EasyFontTextMesh objects and hide the tk2dTextMesh ones; both
		// variants get gameTextObj entry 15, while tConnect and tConnect_kr are only toggled and
		// never given text here.
		if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			tTopScore.SetActive(false);
			tConnect.SetActive(false);
			tTopScore_kr.SetActive(true);
			tConnect_kr.SetActive(true);
			tTopScore_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[15]["text"];
		}
		else
		{
			tTopScore.SetActive(true);
			tConnect.SetActive(true);
			tTopScore_kr.SetActive(false);
			tConnect_kr.SetActive(false);
			tTopScore.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[15]["text"];
			// French gets the top-score label scaled to 0.7 on all axes; other non-Korean codes
			// keep the prefab scale.
			if (GlobalVariable.c_gv.APP_COUNTY == "Fr")
			{
				tTopScore.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
	}

	public void ClickFacebookLogin()
	{
		// Offline login and missing network lead to the same handling: close the open popup, then
		// queue a return popup followed by the no-internet popup, so the latter comes second in
		// POPUP_MANAGER. Game state START is checked before POPUP_STATE, and if no case matches
		// nothing happens.
		if (GlobalVariable.c_gv.isOfflineLogin)
		{
			if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
			{
				// From the game start popup the queued return target is the level info popup, not
				// the start popup itself.
				GameObject.Find("GameStartPopup").GetComponent<WS_GameStartPopUp>().CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEQUIT)
			{
				GameObject.Find("GameQuitPopup").GetComponent<GameQuitPopup>().CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEQUIT);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
			{
				GameObject.Find("LevelInfoPopup").GetComponent<InGameLevelInfoPopup>().closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL)
			{
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMEFAIL);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMESUCCESS)
			{
				// The success state closes PopUp_End through the same CloseFailedPopup call as the
				// fail state.
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (GlobalVariable.c_gv.iGameState == GAME_STATE.START)
			{
				GameObject.Find("GameStartPopup").GetComponent<WS_GameStartPopUp>().CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEQUIT)
			{
				Debug.Log("quit!!!");
				GameObject.Find("GameQuitPopup").GetComponent<GameQuitPopup>().CloseButton();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_INGAMEQUIT);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
			{
				GameObject.Find("LevelInfoPopup").GetComponent<InGameLevelInfoPopup>().closePopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_LEVELINFO);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMEFAIL)
			{
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMEFAIL);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
			else if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_GAMESUCCESS)
			{
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().CloseFailedPopup();
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_GAMESUCCESS);
				POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
			}
		}
		else if (c_facebook.isInit)
		{
			c_facebook.loginToFacebook();
		}
	}

	/// <summary>
	/// _stageNum is 1-based; SetFriendList indexes the stage tables with _stageNum - 1.
	/// </summary>
	public void SetFriendsList(int _stageNum)
	{
		if (friendListRoutine != null)
		{
			StopCoroutine(friendListRoutine);
		}
		friendListRoutine = StartCoroutine(SetFriendList(_stageNum));
	}

	/// <summary>
	/// Only switches isOpen from true to false; repeated calls have no further effect.
	/// </summary>
	public void ScrollOpenClose()
	{
		if (isOpen)
		{
			isOpen = false;
		}
	}

	public IEnumerator SetFriendList(int _stageNum)
	{
		// Short delay before any work; since SetFriendsList stops the previous run, a call
		// superseded within 0.1 s never touches the list.
		yield return new WaitForSeconds(0.1f);
		int j = 0;
		// Object.Destroy is deferred to the end of the frame, so childCount stays fixed and
		// indexing by j visits every child.
		while (j < Content.transform.childCount)
		{
			UnityEngine.Object.Destroy(Content.transform.GetChild(j).gameObject);
			j++;
		}
		// The layout container keeps its own item list, which would still reference the destroyed
		// slots unless cleared.
		Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();
		int k = 0;
		while (k < MyItem.transform.childCount)
		{
			UnityEngine.Object.Destroy(MyItem.transform.GetChild(k).gameObject);
			k++;
		}
		// Baseline for the placeholder scores: the first star threshold of the stage, read from
		// the 0-based stage table.
		int star1Point = int.Parse(c_xml.gameInfoObj[_stageNum - 1]["star_point_1"]);
		int lastPoint = 0;
		// lastPoint is the best_score of the last entry in the stage's ranking list, or 0 when the
		// list is empty.
		if (c_xml.rankInfoObj[_stageNum - 1].Count > 0)
		{
			lastPoint = int.Parse(c_xml.rankInfoObj[_stageNum - 1][c_xml.rankInfoObj[_stageNum - 1].Count - 1]["best_score"]);
		}
		int[] dummysScores = null;
		// Placeholder scores, highest first. Stage 1 always uses 500 four times. Otherwise, with
		// star1Point 1000: lastPoint 0 or 2000 (gap 1000 > 400) gives 1300, 1200, 1100, 1000;
		// lastPoint 1300 (gap 300) gives 1000 four times. A lastPoint below star1Point also counts
		// as a gap of at most 400.
		if (_stageNum == 1)
		{
			dummysScores = new int[4] { 500, 500, 500, 500 };
		}
		else if (lastPoint == 0)
		{
			dummysScores = new int[4]
			{
				star1Point + 300,
				star1Point + 200,
				star1Point + 100,
				star1Point
			};
		}
		else if (lastPoint - star1Point <= 400)
		{
			dummysScores = new int[4] { star1Point, star1Point, star1Point, star1Point };
		}
		else
		{
			dummysScores = new int[4]
			{
				star1Point + 300,
				star1Point + 200,
				star1Point + 100,
				star1Point
			};
		}
		// First pass appends the player's own entry, matched by uid, so it heads the list; the
		// yield before each slot spreads instantiation over frames. The rank passed to SetData is
		// the entry's list position plus one, not its slot position.
		for (int l = 0; l < c_xml.rankInfoObj[_stageNum - 1].Count; l++)
		{
			if (c_xml.rankInfoObj[_stageNum - 1][l]["uid"] == GlobalVariable.c_gv.myInfo.uid)
			{
				yield return null;
				GameObject cloneGo = UnityEngine.Object.Instantiate(Prefab_Friend_slot);
				tk2dUILayout layOut = cloneGo.GetComponent<tk2dUILayout>();
				// Inserting at ItemCount appends the slot at the end of the scroll content.
				Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layOut, tk2dUILayoutItem.FixedSizeLayoutItem(), Panel_Scroll.ContentLayoutContainer.ItemCount);
				// After being placed in the layout, each slot is set to z = -1 and unit scale.
				cloneGo.transform.localPosition = new Vector3(cloneGo.transform.localPosition.x, cloneGo.transform.localPosition.y, -1f);
				cloneGo.transform.localScale = new Vector3(1f, 1f, 1f);
				cloneGo.GetComponent<WS_Friend_slot>().SetData(_stageNum, l + 1, 0, 0);
			}
		}
		// Second pass appends every other entry in list order; if the player's entry was third in
		// the list, the slots show list ranks 3, 1, 2, 4 and so on.
		for (int i = 0; i < c_xml.rankInfoObj[_stageNum - 1].Count; i++)
		{
			if (c_xml.rankInfoObj[_stageNum - 1][i]["uid"] != GlobalVariable.c_gv.myInfo.uid)
			{
				yield return null;
				GameObject cloneGo2 = UnityEngine.Object.Instantiate(Prefab_Friend_slot);
				tk2dUILayout layOut2 = cloneGo2.GetComponent<tk2dUILayout>();
				Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layOut2, tk2dUILayoutItem.FixedSizeLayoutItem(), Panel_Scroll.ContentLayoutContainer.ItemCount);
				cloneGo2.transform.localPosition = new Vector3(cloneGo2.transform.localPosition.x, cloneGo2.transform.localPosition.y, -1f);
				cloneGo2.transform.localScale = new Vector3(1f, 1f, 1f);
				cloneGo2.GetComponent<WS_Friend_slot>().SetData(_stageNum, i + 1, 0, 0);
			}
		}
		// Four placeholder slots follow the real entries without yielding, so they appear in one
		// frame. With 3 real entries, i runs from 3 to 6: ranks 4 to 7, placeholder indices 1 to
		// 4, and scores dummysScores[0] to [3].
		for (int i = c_xml.rankInfoObj[_stageNum - 1].Count; i < c_xml.rankInfoObj[_stageNum - 1].Count + 4; i++)
		{
			GameObject cloneGo3 = UnityEngine.Object.Instantiate(Prefab_Friend_slot);
			tk2dUILayout layOut3 = cloneGo3.GetComponent<tk2dUILayout>();
			Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layOut3, tk2dUILayoutItem.FixedSizeLayoutItem(), Panel_Scroll.ContentLayoutContainer.ItemCount);
			cloneGo3.transform.localPosition = new Vector3(cloneGo3.transform.localPosition.x, cloneGo3.transform.localPosition.y, -1f);
			cloneGo3.transform.localScale = new Vector3(1f, 1f, 1f);
			// Real entries pass 0 and 0 as the last two arguments; placeholders pass their 1-based
			// index and derived score.
			cloneGo3.GetComponent<WS_Friend_slot>().SetData(_stageNum, i + 1, i - c_xml.rankInfoObj[_stageNum - 1].Count + 1, dummysScores[i - c_xml.rankInfoObj[_stageNum - 1].Count]);
		}
	}
}
