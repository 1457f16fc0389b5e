// The console player, doing the Unity engine's part: the scenes the game's build would hold, each
// object with the game's components on it, named as the code finds them ("A/B" = B child of A).
// Fields left empty are filled by the engine: with an object of the scene that carries the field's
// component, else with a blank placeholder.
using System.Collections.Generic;
using System.Reflection;
using DorteRia.Networks;
using UnityEngine;

public static class SceneSetup
{
	public const string FirstScene = "Start";

	public static void Register()
	{
		// In every scene each popup's window (its "Switch") is hidden until the popup opens it.
		Engine.SceneLoaded += name =>
		{
			foreach (GameObject root in Engine.RootObjects())
			{
				foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
				{
					FieldInfo window = script.GetType().GetField("Switch");
					if (window != null && window.FieldType == typeof(GameObject))
					{
						((GameObject)window.GetValue(script)).SetActive(false);
					}
				}
			}
		};

		Engine.RegisterScene(FirstScene,
			new SceneObject("DontDestroy", typeof(c_dontdestroy)),
			new SceneObject("DontDestroy/Network", typeof(c_network), typeof(c_chk_net)),
			new SceneObject("DontDestroy/Loading", typeof(Loading)),
			new SceneObject("DontDestroy/SceneManager", typeof(c_scenemanager)),
			new SceneObject("DontDestroy/AssetBundleManager", typeof(AssetBundleManager)),
			new SceneObject("DontDestroy/CohortManager", typeof(CohortManager)),
			new SceneObject("DontDestroy/LocalPushManager", typeof(LocalPushManager)),
			new SceneObject("DontDestroy/DorteRiaAndroidManager", typeof(DorteRiaAndroidManager)),
			new SceneObject("DontDestroy/BufferManager", typeof(WS_BufferManager)),
			new SceneObject("DontDestroy/CM_main", typeof(CM_main)),
			// Found by name from the lobby and the game; one persistent instance, since each
			// UnibillManager.Start subscribes to the biller's static events.
			new SceneObject("DontDestroy/UnibillInappManager", typeof(UnibillManager)));

		// c_network shows ConnetLostPopup by name in every scene.
		Engine.RegisterScene("MainScene",
			new SceneObject("Title", typeof(MainTitle)),
			new SceneObject("ConnetLostPopup", typeof(ConnetLostPopup)),
			new SceneObject("UpdatePopup", typeof(UpdatePopup)),
			new SceneObject("GameOutPopUp", typeof(WS_GameOutPopUp)));

		Engine.RegisterScene("WorldMap_Optimizing",
			new SceneObject("WSLobby", typeof(WSLobby)),
			new SceneObject("LobbyUI", typeof(LobbyTopUI)),
			new SceneObject("BGScroll", typeof(WS_BackGroundScroll)),
			new SceneObject("StarGauge", typeof(WS_UIStarGauge)),
			new SceneObject("HeartManager", typeof(HeartManager)),
			new SceneObject("SyncManager", typeof(c_synchronize)),
			new SceneObject("LobbyTutorial", typeof(WS_LobbyTutorialManager)),
			new SceneObject("DailySpinButton", typeof(WS_DailySpinButton)),
			new SceneObject("LoginBottom", typeof(WS_LoginBottom)),
			new SceneObject("MyPhoto", typeof(WS_MyPhoto)),
			new SceneObject("ConnetLostPopup", typeof(ConnetLostPopup)),
			new SceneObject("GameStartPopup", typeof(WS_GameStartPopUp)),
			new SceneObject("GameStartPopup/RankingFriend", typeof(WS_RankingFriend)),
			new SceneObject("UnlockNextPopUp", typeof(WS_UnlockPopUp)),
			// Found by name to hold the friends' photos inside their popups.
			new SceneObject("UnlockNextPopUp/Popup_Unlock"),
			new SceneObject("OpenNewStageUnlock", typeof(WS_OpenNewStageUnlock)),
			new SceneObject("OpenNewStageUnlock/Popup_StageUnlock"),
			new SceneObject("NewStageUnlock", typeof(WS_NewStageUnlock)),
			new SceneObject("BadgeBookPopUp", typeof(WS_BadgeBookPopUp)),
			new SceneObject("BadgeBookPopUp/BadgeScroll", typeof(WS_BadgeScroll)),
			new SceneObject("MessageCenterPopUp", typeof(WS_MessageCenterPopUp)),
			new SceneObject("MessageCenterPopUp/MessageScroll", typeof(WS_MessageScroll)),
			new SceneObject("InviteFriendPopUp", typeof(WS_InviteFriendPopUp)),
			new SceneObject("InviteFriendPopUp/FriendScroll", typeof(WS_FriendScroll)),
			new SceneObject("JewelShopPopUp", typeof(WS_JewelShopPopUp)),
			new SceneObject("CoinShopPopUp", typeof(WS_CoinShopPopUp)),
			new SceneObject("HeartShopPopUp", typeof(WS_HeartShopPopUp)),
			new SceneObject("MoreLifePopUp", typeof(WS_MoreLifePopUp)),
			new SceneObject("DailySpinPopUp", typeof(WS_DailySpinPopUp)),
			new SceneObject("OptionPopUp", typeof(WS_OptionPopUp)),
			new SceneObject("HelpShiftPopUp", typeof(WS_HelpShifhtPopUp)),
			new SceneObject("BoostItemUnlockPopUp", typeof(WS_BoostItemUnlockPopUp)),
			new SceneObject("CandyCollectingPopUp", typeof(WS_CandyCollectingPopUp)),
			new SceneObject("CohortPopUp", typeof(WS_CohortPopUp)),
			new SceneObject("StarterPackPopUp", typeof(WS_StarterPackPopUp)),
			new SceneObject("SaleEventPopUp", typeof(WS_SaleEventPopUp)),
			new SceneObject("ReviewPopUp", typeof(WS_ReviewPopUp)),
			new SceneObject("SorryPopUp", typeof(WS_SorryPopUp)),
			new SceneObject("StageContinuePopUp", typeof(WS_StageContinuePopUp)),
			new SceneObject("NoInternetPopUp", typeof(WS_NoInternetPopUp)),
			new SceneObject("XmotionPopUp", typeof(WS_XmotionPopUp)));

		// In the lobby's lists the scroll area's content object is the one the list script fills
		// and empties (its Content); in the map, the one that holds the stage sections.
		Engine.SceneLoaded += name =>
		{
			if (name == "WorldMap_Optimizing")
			{
				WS_BackGroundScroll map = Object.FindObjectOfType<WS_BackGroundScroll>();
				map.Panel_Scroll.contentContainer = map.Content;
				WS_MessageScroll messages = Object.FindObjectOfType<WS_MessageScroll>();
				messages.Panel_Scroll.contentContainer = messages.Content;
				WS_FriendScroll friends = Object.FindObjectOfType<WS_FriendScroll>();
				friends.Panel_Scroll.contentContainer = friends.Content;
				WS_BadgeScroll badges = Object.FindObjectOfType<WS_BadgeScroll>();
				badges.Panel_Scroll.contentContainer = badges.Content;
				// The badge book's slots, one a stage, sit in its list in the scene.
				for (int stage = 1; stage <= GAME_DEFINE.MaxStage; stage++)
				{
					GameObject slot = (GameObject)Object.Instantiate(Resources.Load("BadgeSlot"));
					slot.name = "Badge" + stage;
					slot.transform.parent = badges.Content.transform;
				}
				WS_RankingFriend ranking = Object.FindObjectOfType<WS_RankingFriend>();
				ranking.Panel_Scroll.contentContainer = ranking.Content;
				// The level popup's tutorial overlays are hidden until the popup shows one that is due.
				WS_GameStartPopUp levelPopup = Object.FindObjectOfType<WS_GameStartPopUp>();
				levelPopup.StartTuto.SetActive(false);
				levelPopup.Level5Tuto.SetActive(false);
				levelPopup.Level8Tuto.SetActive(false);
				levelPopup.Level13Tuto.SetActive(false);
			}
		};

		Engine.RegisterPrefab("BadgeSlot", new SceneObject("BadgeSlot", typeof(WS_BadgeSlot), typeof(tk2dUILayout)),
			new SceneObject("BadgeSlot/Bt_Share", typeof(tk2dSprite)));

		// The lobby map's stage sections, spawned by name from the "StagePool" (WS_BackGroundScroll):
		// Stage_1 holds levels 1-10, each later stage 15; stages past 57 reuse Stage_(stage % 55).
		for (int stage = 1; stage <= 57; stage++)
		{
			string name = "Stage_" + stage;
			string balls = name + "/Stage" + stage.ToString("D2") + "_Levelball/LevelBall";
			int first = stage == 1 ? 1 : 10 + 15 * (stage - 2) + 1;
			List<SceneObject> objects = new List<SceneObject>();
			objects.Add(new SceneObject(name, typeof(WS_StageManager)));
			for (int level = first; level < first + (stage == 1 ? 10 : 15); level++)
			{
				objects.Add(new SceneObject(balls + level, typeof(WS_LevelBall_X)));
			}
			Engine.RegisterPrefab(name, objects.ToArray());
		}

		// The utilities GameManager holds in its fields sit on its own object.
		Engine.RegisterScene("GamePlay",
			new SceneObject("MainGame", typeof(Game)),
			new SceneObject("GameManager", typeof(GameManager), typeof(BlockDropManager), typeof(NewBlockDropManager),
				typeof(AfterDropList), typeof(BlockUtil), typeof(MagicblockUtil), typeof(TileUtil), typeof(ObstacleUtil),
				typeof(BringdownAbleZone), typeof(EffectManager), typeof(FinaleUtil), typeof(PreMatching),
				typeof(ShuffleAndHintUtil)),
			new SceneObject("GameTutorial", typeof(GameTutorialManage)),
			new SceneObject("SyncManager", typeof(c_synchronize)),
			new SceneObject("UI_Bottom", typeof(BottomUI)),
			new SceneObject("InGameSettingButton", typeof(InGameSettingButton)),
			new SceneObject("ConnetLostPopup", typeof(ConnetLostPopup)),
			new SceneObject("StartPopup", typeof(GameStartPopup)),
			new SceneObject("PopUp_End", typeof(GameEndPopup)),
			new SceneObject("ItemPopUp", typeof(InGameItemPopUp)),
			new SceneObject("JEWEL_UI", typeof(Jewel_UI)),
			new SceneObject("Coin_UI", typeof(Coin_UI)),
			new SceneObject("GameQuitPopup", typeof(GameQuitPopup)),
			new SceneObject("LevelInfoPopup", typeof(InGameLevelInfoPopup)),
			new SceneObject("LevelInfoPopup/RankingFriend", typeof(WS_RankingFriend)),
			new SceneObject("CandyRewardPopUp", typeof(CandyRewardPopUp)),
			new SceneObject("CandyTutorialPopUp", typeof(CandyTutorialPopUp)),
			new SceneObject("CohortPopUp", typeof(CohortPopUp)),
			new SceneObject("NoInternetPopup", typeof(NoInternetPopup)),
			new SceneObject("JewelShopPopUp", typeof(WS_JewelShopPopUp)),
			new SceneObject("CoinShopPopUp", typeof(WS_CoinShopPopUp)),
			new SceneObject("MoreLifePopUp", typeof(WS_MoreLifePopUp)),
			new SceneObject("InviteFriendPopUp", typeof(WS_InviteFriendPopUp)),
			new SceneObject("InviteFriendPopUp/FriendScroll", typeof(WS_FriendScroll)),
			new SceneObject("Moves_Num", typeof(tk2dTextMesh)),
			new SceneObject("Jewel_Num_text2", typeof(tk2dTextMesh)),
			new SceneObject("Gauge_Boss", typeof(UnityEngine.UI.Image)),
			new SceneObject("Boss_Number", typeof(tk2dTextMesh)),
			new SceneObject("Num_Score_s", typeof(tk2dTextMesh)),
			new SceneObject("Num_Bringdown", typeof(tk2dTextMesh)),
			new SceneObject("Num_Splash", typeof(tk2dTextMesh)),
			new SceneObject("Object1_Block", typeof(tk2dSprite)),
			new SceneObject("Object2_Block", typeof(tk2dSprite)),
			new SceneObject("Object3_Block", typeof(tk2dSprite)),
			new SceneObject("Object4_Block", typeof(tk2dSprite)),
			new SceneObject("Object1_Block1", typeof(tk2dSprite)),
			new SceneObject("Object1_Block2", typeof(tk2dSprite)),
			new SceneObject("Object1_Block3", typeof(tk2dSprite)),
			new SceneObject("Object1_Block4", typeof(tk2dSprite)),
			new SceneObject("Object1_Block_Num", typeof(tk2dTextMesh)),
			new SceneObject("Object2_Block_Num", typeof(tk2dTextMesh)),
			new SceneObject("Object3_Block_Num", typeof(tk2dTextMesh)),
			new SceneObject("Object4_Block_Num", typeof(tk2dTextMesh)));
		// The end popup's continue window is hidden in the scene until a level is lost
		// (GameEndPopup.showFailedPopUp opens it only while it is hidden).
		Engine.SceneLoaded += name =>
		{
			if (name == "GamePlay")
			{
				GameObject.Find("PopUp_End").GetComponent<GameEndPopup>().Switch_Continue.SetActive(false);
			}
		};
	}
}
