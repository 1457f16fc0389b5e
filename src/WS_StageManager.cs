/*
 * Drives one stage's lobby panel. Start reads the stage number from this object's tag. It then
 * sets the before or after background, the flag animations, three key-sender photo slots, the
 * level-ball numbers and the dark overlays from the player's level, the unlocked level zone and
 * the server lists held in c_xml. Slots naming a real uid ask WS_BufferManager for a texture, and
 * the SetImg callbacks turn it into a tk2d sprite over the matching placeholder. FlagButton
 * answers a flag tap with a popup or an unlock request. The remaining public methods let other
 * code redraw the panel after that data changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_StageManager : MonoBehaviour 
{
    public GameObject BeforBackImg; // 전 배경
    public GameObject AfterBackImg; // 후 배경
    public GameObject DefaultFlagAni;   // 기본 깃발
    public GameObject AfterFlagAni;     // 클리어 후 펄럭이는 깃발
    
    /// <summary>
    /// Slots pair by index. userPhoto N is the placeholder a fetched sprite is placed over, hidden
    /// once that sprite exists. defaultPhoto N is shown for stages above 2 until the slot is
    /// resolved.
    /// </summary>
    public GameObject userPhoto1, userPhoto2, userPhoto3;               // 사용자 사진
    public GameObject defaultPhoto1, defaultPhoto2, defaultPhoto3;      // 기본 사진

    public GameObject _blackBg;
    public GameObject _blackBgNow;

    /// <summary>
    /// Parsed from the tag in Start; the SetImg callbacks, FlagButton, ChangeBackGroundImage and
    /// ChangeImage all read it, so Start must have run before any of them.
    /// </summary>
    private int stageNum;

    private WS_LevelBall_X[] levelBalls;

    /// <summary>
    /// Static, so shared by every stage panel; while it is true, Start still numbers the level
    /// balls but does not start their Refresh coroutines.
    /// </summary>
    public static bool isMoving = false;

    public void Start()
    {
        // In any other game state the panel keeps its scene setup: no tag parsing, no data reads
        // and no background sprites.
        if (DorteRia.Global.GlobalVariable.c_gv.iGameState != DorteRia.Global.GAME_STATE.START)
            return;

        int startLevel = 0;

        // Takes the two characters starting at index 6 of the tag and parses them; a tag shorter
        // than eight characters, or one whose two characters are not a number, throws here.
        stageNum = int.Parse(this.gameObject.tag.Substring(6, 2));  // gameObject 자체의 tag 가 stage + {num} 형태이다.

        // First level of the stage is 10 for stage 1, otherwise 10 plus 15 for each stage past the
        // first, so stage 3 gives 10 + 15 * 2 = 40.
        if(stageNum == 1)
        {
            startLevel = 10;
        }
        else
        {
            startLevel = 10 + 15 * (stageNum - 1);
        }
            
        // This choice is only a default: the stage-above-2 branch below switches back to the
        // before background when the stage's box is not opened.
        if (DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level >= startLevel)
        {
            BeforBackImg.SetActive(false);
            AfterBackImg.SetActive(true);
        }
        else
        {
            BeforBackImg.SetActive(true);
            AfterBackImg.SetActive(false);
        }


        // Stages 1 and 2 skip photos, flags and level balls. From here every list is indexed by
        // stageNum - 1, so stage 3 reads entry 2 of tBoxInfoObj and keySenderInfoObj.
        if (stageNum > 2)
        {
            userPhoto1.SetActive(false);
            userPhoto2.SetActive(false);
            userPhoto3.SetActive(false);
            defaultPhoto1.SetActive(true);
            defaultPhoto2.SetActive(true);
            defaultPhoto3.SetActive(true);

            // The opened value is compared as the string "false"; a box that is not opened forces
            // the before background and hides the waving flag, whatever the level check above
            // chose.
            if (DorteRia.Networks.c_xml.tBoxInfoObj[stageNum - 1]["opened"] == "false")
            {
                AfterFlagAni.SetActive(false);
                BeforBackImg.SetActive(true);
                AfterBackImg.SetActive(false);

                if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count == 0)
                {
                    userPhoto1.SetActive(false);
                    userPhoto2.SetActive(false);
                    userPhoto3.SetActive(false);
                }
                else
                {
                    // Senders claim slots in order: index 0, 1 and 2 map to slots 1, 2 and 3, and
                    // senders past the third match no slot. Uids "-1" and "-2" keep the
                    // placeholder with no download. Any other uid starts a fetch whose callback
                    // fills the slot later.
                    for (int i = 0; i < DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count; i++)
                    {
                        if (i == 0)
                        {
                            userPhoto1.SetActive(true);
                            defaultPhoto1.SetActive(false);
                        }
                        else if (i == 1)
                        {
                            userPhoto2.SetActive(true);
                            defaultPhoto2.SetActive(false);
                        }
                        else if (i == 2)
                        {
                            userPhoto3.SetActive(true);
                            defaultPhoto3.SetActive(false);
                        }

                        if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-1"    // register無
                            || DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-2")   // rank out
                        { }
                        else
                        {
                        if (i == 0)
                        {
                            Debug.Log("WS_BufferManager using");
                            WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg1);
                        }
                        else if (i == 1)
                        {
                            WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg2);
                        }
                        else if (i == 2)
                        {
                            WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg3);
                        }
                        }
                    }
                }
            }
            else
            {
                // For an opened box, slots are redrawn only with at least three senders or with
                // none; with one or two senders the default photos set above stay shown.
                DefaultFlagAni.SetActive(false);

                if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count >= 3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Same uid rule as the unopened case, but only the first three senders are
                        // read, and a real uid hides the default photo before its texture arrives.
                        if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-1"    // register無
                            || DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-2")   // rank out
                        {
                            if (i == 0)
                            {
                                defaultPhoto1.SetActive(false);
                                userPhoto1.SetActive(true);
                            }
                            if (i == 1)
                            {
                                defaultPhoto2.SetActive(false);
                                userPhoto2.SetActive(true);
                            }
                            if (i == 2)
                            {
                                defaultPhoto3.SetActive(false);
                                userPhoto3.SetActive(true);
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                defaultPhoto1.SetActive(false);
                                WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg1);
                            }
                            if (i == 1)
                            {
                                defaultPhoto2.SetActive(false);
                                WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg2);
                            }
                            if (i == 2)
                            {
                                defaultPhoto3.SetActive(false);
                                WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg3);
                            }
                        }
                    }
                }

                // With no senders on an opened box, all three slots show the placeholder instead
                // of the default photo.
                if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count == 0)
                {
                    defaultPhoto1.SetActive(false);
                    userPhoto1.SetActive(true);
                    defaultPhoto2.SetActive(false);
                    userPhoto2.SetActive(true);
                    defaultPhoto3.SetActive(false);
                    userPhoto3.SetActive(true);
                }
            }

            // GetComponentsInChildren returns balls in hierarchy order, so their child order
            // decides which level number each gets.
            levelBalls = gameObject.transform.GetComponentsInChildren<WS_LevelBall_X>();

            for (int i = 0; i < levelBalls.Length; i++)
            {
                if (stageNum == 1)
                {
                    levelBalls[i].levelNum = i + 1;
                }
                else
                {
                    // Stage 3 numbering: ball 0 gets 10 + 15 * 1 + 0 + 1 = 26 and ball 14 gets 40.
                    levelBalls[i].levelNum = ((10 + 15 * (stageNum - 2)) + i + 1);
                }
                
                if (isMoving == false)
                    StartCoroutine(levelBalls[i].Refresh());
            }
        }

        // Overlays follow levelZone. Stages up to levelZone show none, the stage with stageNum - 1
        // == levelZone shows both, and later stages show only _blackBg. With levelZone 3, stage 4
        // gets both and stage 5 only _blackBg.
        if (stageNum > 1)
        {
            if (stageNum <= DorteRia.Global.GlobalVariable.c_gv.levelZone)
            {
                _blackBg.SetActive(false);
                _blackBgNow.SetActive(false);
            }
            else if (stageNum - 1 == DorteRia.Global.GlobalVariable.c_gv.levelZone)
            {
                _blackBg.SetActive(true);
                _blackBgNow.SetActive(true);
            }
            else if (stageNum - 1 > DorteRia.Global.GlobalVariable.c_gv.levelZone)
            {
                _blackBg.SetActive(true);
                _blackBgNow.SetActive(false);
            }
            else if (stageNum == GAME_DEFINE.MaxStage && 
                DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level > GAME_DEFINE.MaxLevel)
            {
                _blackBg.SetActive(false);
                _blackBgNow.SetActive(false);

                BeforBackImg.SetActive(false);
                AfterBackImg.SetActive(true);

                if (stageNum > 2)
                {
                    AfterFlagAni.SetActive(true);
                    DefaultFlagAni.SetActive(false);
                }

                if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count < 3)
                {
                    BeforBackImg.SetActive(true);
                    AfterBackImg.SetActive(false);

                    AfterFlagAni.SetActive(false);
                    DefaultFlagAni.SetActive(true);
                }
            }
        }

        // Inactive panels keep their scene sprites here; setBgForAsset sets sprites without
        // checking the panel's own active state.
        if (this.gameObject.activeSelf) {
            int _stage = stageNum;

            // Numbers above 55 wrap by remainder, so stage 57 loads "lobby_2" for the before
            // background and "lobby_2_1" for the after background from the "lobbybg_img" bundle.
            if (_stage > 55) {
                _stage = _stage % 55;
            }
            BeforBackImg.GetComponent<SpriteRenderer>().sprite = AssetBundleManager.instance.GetAssetImage("lobbybg_img", "lobby_" + _stage.ToString());
            AfterBackImg.GetComponent<SpriteRenderer>().sprite = AssetBundleManager.instance.GetAssetImage("lobbybg_img", "lobby_" + _stage.ToString() + "_1");
        }
    }

    /// <summary>
    /// Loads background sprites for any given stage number, not necessarily stageNum, and only into
    /// whichever background object is active at call time. Numbers above 55 have 55 subtracted, so
    /// 57 again gives "lobby_2".
    /// </summary>
    public void setBgForAsset(int __stage) {        
        int _stage = __stage;

        if (_stage > 55) {
            _stage = _stage-55;
        }

        Debug.Log("11test1");
        if (BeforBackImg.activeSelf == true) {
            BeforBackImg.GetComponent<SpriteRenderer>().sprite = AssetBundleManager.instance.GetAssetImage("lobbybg_img", "lobby_" + _stage.ToString());
        }
        if (AfterBackImg.activeSelf == true) {            
            AfterBackImg.GetComponent<SpriteRenderer>().sprite = AssetBundleManager.instance.GetAssetImage("lobbybg_img", "lobby_" + _stage.ToString() + "_1");
        }
        Debug.Log("11test2");
    }

    /// <summary>
    /// WS_BufferManager callback for slot 1. A null texture shows the placeholder. If the game
    /// state no longer equals the buffer manager's tmpTarget when the texture arrives, the texture
    /// is dropped and the slot is left as is. Otherwise it becomes a tk2d sprite anchored at its
    /// centre, so a 100x100 image gets anchor (50, 50).
    /// </summary>
    private void SetImg1(Texture2D img2D)
    {
        if (img2D != null)
        {
            if (DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
                return;

            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;

            tk2dSpriteCollectionSize colSize = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0, 0, img2D.width, img2D.height);
            Vector2 anchor = new Vector2(rect.width * 0.5f, rect.height * 0.5f);

            GameObject instance;
            instance = tk2dSprite.CreateFromTexture(img2D, colSize, rect, anchor);
            // The collection built for this texture goes under this panel, while the sprite goes
            // under the object named "Unlock_NextStage_" plus stageNum. GameObject.Find returns
            // null when no active object has that name, and the .transform access then throws.
            instance.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
            instance.transform.parent = GameObject.Find("Unlock_NextStage_" + stageNum).transform;
            instance.transform.localScale = new Vector3(0.61f, 0.61f, 0.61f);
            // Position is copied in world space, so the sprite sits exactly on userPhoto1 whatever
            // the new parent's transform is. The placeholder is then hidden.
            instance.transform.position = userPhoto1.transform.position;

            instance.layer = LayerMask.NameToLayer("Picture");
            userPhoto1.SetActive(false);
        }
        else
        {
            userPhoto1.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as SetImg1 for slot 2, placed over userPhoto2.
    /// </summary>
    private void SetImg2(Texture2D img2D)
    {
        if (img2D != null)
        {
            if (DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
                return;

            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;

            tk2dSpriteCollectionSize colSize = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0, 0, img2D.width, img2D.height);
            Vector2 anchor = new Vector2(rect.width * 0.5f, rect.height * 0.5f);

            GameObject instance;
            instance = tk2dSprite.CreateFromTexture(img2D, colSize, rect, anchor);
            instance.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
            instance.transform.parent = GameObject.Find("Unlock_NextStage_" + stageNum).transform;
            instance.transform.localScale = new Vector3(0.61f, 0.61f, 0.61f);
            instance.transform.position = userPhoto2.transform.position;

            instance.layer = LayerMask.NameToLayer("Picture");
            userPhoto2.SetActive(false);
        }
        else
        {
            userPhoto2.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as SetImg1 for slot 3, placed over userPhoto3.
    /// </summary>
    private void SetImg3(Texture2D img2D)
    {
        if (img2D != null)
        {
            if (DorteRia.Global.GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
                return;

            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;

            tk2dSpriteCollectionSize colSize = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0, 0, img2D.width, img2D.height);
            Vector2 anchor = new Vector2(rect.width / 2f, rect.height / 2f);

            GameObject instance;
            instance = tk2dSprite.CreateFromTexture(img2D, colSize, rect, anchor);
            instance.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
            instance.transform.parent = GameObject.Find("Unlock_NextStage_" + stageNum).transform;
            instance.transform.localScale = new Vector3(0.61f, 0.61f, 0.61f);
            instance.transform.position = userPhoto3.transform.position;

            instance.layer = LayerMask.NameToLayer("Picture");
            userPhoto3.SetActive(false);
        }
        else
        {
            userPhoto3.SetActive(true);
        }
    }
    
	// Update is called once per frame
	void Update () 
    {
        
	}

    /// <summary>
    /// 깃발 아이콘 클릭 ( 스테이지 해금 팝업 )
    /// </summary>
    public void FlagButton()
    {
        // Above GAME_DEFINE.MaxLevel, a tap only opens the stage-continue popup.
        if (DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level > GAME_DEFINE.MaxLevel)
        {
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_STAGECONTINUE);
        }
        else
        { 
            // 현재 스테이지의 1단계 레벨이 클리어 되었을 때 오픈해야 할 다음 스테이지 정보가 있으며 해금 설정이 되어있지 않다면
            // 해금을 설정 할 수 있는 Popup이 나오도록 코드를 작성.
            if (DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level == ((DorteRia.Global.GlobalVariable.c_gv.levelZone - 2) * 15) + 11
                && DorteRia.Networks.c_xml.tBoxInfoObj[DorteRia.Global.GlobalVariable.c_gv.levelZone - 2]["opened"] == "false")
            {
                // The unlock check runs only when the level equals (levelZone - 2) * 15 + 11,
                // which is 26 for levelZone 3. It also runs only on the panel with stageNum
                // levelZone - 1, here stage 2, whose sender list is entry levelZone - 2, the same
                // index Start uses.
                if (stageNum == DorteRia.Global.GlobalVariable.c_gv.levelZone - 1)
                {
                    // 세팅한 친구가 없을 경우 친구를 세팅한 뒤 이 버튼을 눌러 달라는 Popup 출력 
                    if (DorteRia.Networks.c_xml.keySenderInfoObj[DorteRia.Global.GlobalVariable.c_gv.levelZone - 2] == null)
                    {
                        POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                    }
                    // 필요한 턴 키를 모두 받은 경우 새 스테이지 오픈 Popup 출력
                    else if (DorteRia.Networks.c_xml.keySenderInfoObj[DorteRia.Global.GlobalVariable.c_gv.levelZone - 2].Count >= 3)
                    {
                        POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
                    }
                    // 요구하는 턴키만큼 받지 못한 경우 별 개수가 충족되면 서버에 해금 요청, 아니면 해금 Popup 출력
                    else
                    {
                        // star_requirement is stored as text and parsed here; a value that is not
                        // a number throws.
                        if (DorteRia.Global.GlobalVariable.c_gv.myInfo.star_point >= 
                            int.Parse(DorteRia.Networks.c_xml.tBoxInfoObj[DorteRia.Global.GlobalVariable.c_gv.levelZone - 2]["star_requirement"]))
                        {
                            // The request names this panel's stageNum as tid. The reply goes to
                            // c_network under TYPE_tbox_refesh, and this path opens no popup.
                            Dictionary<string, string> requestDic = new Dictionary<string, string>();
                            requestDic.Add("tid", stageNum.ToString());

                            // Logged-in players send their Facebook access token. Others send
                            // unique_id and ccid; with isFBLogin set they add uid and use
                            // UNLOCK_STAGE_KEY, otherwise they use UNLOCK_STAGE_KEY_NF.
                            if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
                            {
                                requestDic.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
                                DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.UNLOCK_STAGE_KEY, requestDic, DorteRia.Networks.c_network.TYPE_tbox_refesh, false);
                            }
                            else
                            {
                                requestDic.Add("unique_id", DorteRia.Global.GlobalVariable.c_gv.sUnique_id);
                                requestDic.Add("ccid", DorteRia.Global.GlobalVariable.c_gv.sCid);

                                if (DorteRia.Global.GlobalVariable.c_gv.isFBLogin)
                                {
                                    requestDic.Add("uid", DorteRia.Global.GlobalVariable.c_gv.sGuest_uid);
                                    DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.UNLOCK_STAGE_KEY, requestDic, DorteRia.Networks.c_network.TYPE_tbox_refesh, false);
                                }
                                else
                                {
                                    DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.UNLOCK_STAGE_KEY_NF, requestDic, DorteRia.Networks.c_network.TYPE_tbox_refesh, false);
                                }
                            }
                        }
                        else
                        {
                            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Open new Stage 시 배경을 바꾸는 함수
    /// </summary>
    public void ChangeBackGroundImage()
    {
        // Forces the after background. Only stages above 2 switch flags, as in Start.
        BeforBackImg.SetActive(false);
        AfterBackImg.SetActive(true);
        if (stageNum > 2)
        {
            AfterFlagAni.SetActive(true);
            DefaultFlagAni.SetActive(false);
        }
    }

    /// <summary>
    /// Hides both overlays, the state Start gives stages within levelZone.
    /// </summary>
    public void changeBackAlphaImage() {
        _blackBg.SetActive(false);
        _blackBgNow.SetActive(false);
    }

    /// <summary>
    /// Shows both overlays, the state Start gives the stage right after levelZone.
    /// </summary>
    public void changeBackAlphaImage1() {
        _blackBg.SetActive(true);
        _blackBgNow.SetActive(true);

    }


    /// <summary>
    /// 오픈한 친구를 세팅하였을 때 해당 친구의 상황에 따른 이미지로 다시 설정함.
    /// </summary>
    public void ChangeImage()
    {
        // Repeats Start's opened-box slot rules for the current sender list, then shows the
        // placeholder in slots that have no sender: with 2 senders slot 3, with 1 slots 2 and 3,
        // with 0 all three. Senders past the third match no slot. A null list at this index throws
        // on Count.
        int friendCount = DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1].Count;

        for (int i = 0; i < friendCount; i++)
        {
            if (DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-1"
                || DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"] == "-2")
            {
                if (i == 0)
                {
                    defaultPhoto1.SetActive(false);
                    userPhoto1.SetActive(true);
                }
                if (i == 1)
                {
                    defaultPhoto2.SetActive(false);
                    userPhoto2.SetActive(true);
                }
                if (i == 2)
                {
                    defaultPhoto3.SetActive(false);
                    userPhoto3.SetActive(true);
                }
            }
            else
            {
                if (i == 0)
                {
                    defaultPhoto1.SetActive(false);
                    WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg1);
                }
                if (i == 1)
                {
                    defaultPhoto2.SetActive(false);
                    WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg2);
                }
                if (i == 2)
                {
                    defaultPhoto3.SetActive(false);
                    WS_BufferManager.instance.GetImage(DorteRia.Networks.c_xml.keySenderInfoObj[stageNum - 1][i]["uid"], SetImg3);
                }
            }
        }
        if (friendCount == 2)
        {
            defaultPhoto3.SetActive(false);
            userPhoto3.SetActive(true);
        }
        if (friendCount == 1)
        {
            defaultPhoto3.SetActive(false);
            userPhoto3.SetActive(true);
            defaultPhoto2.SetActive(false);
            userPhoto2.SetActive(true);
        }
        if (friendCount == 0)
        {
            defaultPhoto1.SetActive(false);
            userPhoto1.SetActive(true);
            defaultPhoto3.SetActive(false);
            userPhoto3.SetActive(true);
            defaultPhoto2.SetActive(false);
            userPhoto2.SetActive(true);
        }
    }
}
