/*
 * Shows an unlock popup for a stage's box: star progress, photos of key senders, the jewel price
 * of the missing keys and a countdown to a free key. ShowPopup sends the player straight to the
 * open-new-stage popup once three keys are in. Otherwise it localizes the texts, fills the box
 * through initTBox and slides the panel in. When the slide ends, TweenComp checks the star
 * requirement. A coroutine counts freeTime down every 0.1 s and calls FreeKeyCheck when it reaches
 * zero. Each button closes the popup and queues follow-up popups in POPUP_MANAGER, and the methods
 * share stage, RecvKeyCount, keyPrice, allKeyPrice, freeTime and isTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DorteRia.Data;
using DorteRia.Define;
using DorteRia.Global;
using DorteRia.Networks;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class WS_UnlockPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;
    public WSLobby _WSLobby;
    private bool isTween;
    public GameObject JewelPrice;
    public GameObject StarNum;
    public GameObject TimeText;
    public GameObject PhotoImg1;
    public GameObject PhotoImg2;
    public GameObject PhotoImg3;
    public GameObject andrew1;
    public GameObject andrew2;
    public GameObject ButtonText;
    /// <summary>
    /// Price of one key, parsed from the box entry's "key_price".
    /// </summary>
    private int keyPrice;
    private int stage;
    /// <summary>
    /// UTC ticks at which the free key is due; 0 makes the countdown coroutine fill it with a full
    /// waiting time.
    /// </summary>
    private long freeTime;
    /// <summary>
    /// Jewel cost of the keys still missing; for example, key_price 5 with one key received gives 5
    /// * 2 = 10.
    /// </summary>
    private int allKeyPrice;
    /// <summary>
    /// Only refreshed when the stage's keySenderInfoObj entry is non-null, so otherwise it keeps
    /// its previous value.
    /// </summary>
    private int RecvKeyCount;
    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tdes2;
    public GameObject tdes3;
    public GameObject tAsk;
    public GameObject tPass;
    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tdes2_kr;
    public GameObject tdes3_kr;
    public GameObject tAsk_kr;
    public GameObject tPass_kr;
    public GameObject buttonPass;
    /// <summary>
    /// Keeps the countdown loop running; cleared when the countdown reaches zero.
    /// </summary>
    private bool isSetFreeTimeTimer;
    /// <summary>
    /// Scratch fields reused by ConvertHMS on every tick of the countdown.
    /// </summary>
    private long ConvertHMS_Time;
    private long ConvertHMS_H;
    private long ConvertHMS_M;
    private long ConvertHMS_S;
    private string ConvertHMS_Str = string.Empty;

    //初期化	//
    private void initText()
    {
        // Exactly one of the two text sets is visible. Korean uses EasyFontTextMesh and the others
        // use tk2dTextMesh, but both read the same gameTextObj entries.
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")//韓国語の場合
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tdes2.SetActive(false);
            tdes3.SetActive(false);
            tAsk.SetActive(false);
            tPass.SetActive(false);
            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tdes2_kr.SetActive(true);
            tdes3_kr.SetActive(true);
            tAsk_kr.SetActive(true);
            tPass_kr.SetActive(true);
            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[96]["text"];
			tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[97]["text"];
			tdes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[98]["text"];
			tdes3_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[100]["text"];
			tAsk_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[99]["text"];
			tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[101]["text"];
        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tdes2.SetActive(true);
            tdes3.SetActive(true);
            tAsk.SetActive(true);
            tPass.SetActive(true);
            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tdes2_kr.SetActive(false);
            tdes3_kr.SetActive(false);
            tAsk_kr.SetActive(false);
            tPass_kr.SetActive(false);
            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[96]["text"];
			tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[97]["text"];
			tdes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[98]["text"];
			tdes3.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[100]["text"];
			tAsk.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[99]["text"];
			tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[101]["text"];
            // French and "Du" shrink the title and pass texts.
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr")
            {
                tPass.GetComponent<tk2dTextMesh>().scale = new Vector3(0.65f, 0.65f, 0.65f);
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            if (GlobalVariable.c_gv.APP_COUNTY == "Du")
            {
                tPass.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
                tTitle.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
    }

    //スタート	//

    private void Start()
    {
        // Runs only from level zone 3 up, past level 26, and when the player sits exactly on the
        // zone's gate level, (zone - 2) * 15 + 11; zone 3 gives 26, which > 26 excludes, so zone 4
        // (level 41) is the first that passes. The box for the zone must still be unopened.
        if ((((GlobalVariable.c_gv.levelZone >= 3) && (GlobalVariable.c_gv.myInfo.game_level > 26)) && (GlobalVariable.c_gv.myInfo.game_level == (((GlobalVariable.c_gv.levelZone - 2) * 15) + 11))) && (c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["opened"] == "false"))
        {
            // Defaults to the current instant, which is what freeTime keeps when logged in and the
            // entry has no free_key_waiting_time.
            long freeKeyTime = DateTime.UtcNow.Ticks;
            if (!GlobalVariable.c_gv.bLogin && !c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2].ContainsKey("free_key_waiting_time"))
            {
                // Waiting times are in seconds; a second is 10,000,000 ticks, so 3600 s
                // adds 36,000,000,000 ticks to the stored local start.
                freeKeyTime = c_data.getLocalFreeKeyWaitingTime() + (long.Parse(c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["key_waiting_time"]) * TimeSpan.TicksPerSecond);
            }
            this.freeTime = freeKeyTime;
            // A stored free_key_waiting_time of 0 restarts the full key_waiting_time from now.
            if (c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2].ContainsKey("free_key_waiting_time") && (long.Parse(c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["free_key_waiting_time"]) == 0L))
            {
                this.freeTime = this.SetUnlockTime();
            }
            // A nonzero value is the number of seconds remaining; for example, 120 gives now plus
            // 1,200,000,000 ticks.
            if (c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2].ContainsKey("free_key_waiting_time") && (long.Parse(c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["free_key_waiting_time"]) != 0L))
            {
                this.freeTime = (long.Parse(c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["free_key_waiting_time"]) * TimeSpan.TicksPerSecond) + DateTime.UtcNow.Ticks;
            }
        }
    }

    //TBOXを初期化します	//
    public void initTBox_re()
    {
        // Shows progress as "star_point/star_requirement", such as "12/30"; the box entry is
        // indexed by stage - 1.
        this.StarNum.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.myInfo.star_point.ToString() + "/" + c_xml.tBoxInfoObj[this.stage - 1]["star_requirement"];
        this.keyPrice = int.Parse(c_xml.tBoxInfoObj[this.stage - 1]["key_price"]);
        // Unlike initTBox, this always restarts freeTime with a full waiting time from now.
        this.freeTime = this.SetUnlockTime();
        if (c_xml.keySenderInfoObj[this.stage - 1] != null)
        {
            this.RecvKeyCount = c_xml.GetKeySenderCount(this.stage - 1);
        }
        this.andrew1.SetActive(false);
        this.andrew2.SetActive(false);
        // With one sender, slot 1 gets that sender's photo. A uid of "-1" or "-2" shows the
        // andrew1 object instead of requesting an image.
        if (this.RecvKeyCount == 1)
        {
            if ((c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-1") || (c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-2"))
            {
                this.PhotoImg1.SetActive(false);
                this.andrew1.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][0]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg1));
            }
            // Here the countdown starts only with one or two keys, while initTBox starts it in
            // every case.
            this.SetFreeTimeTimer();
        }
        else if (this.RecvKeyCount == 2)
        {
            if ((c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-1") || (c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-2"))
            {
                this.PhotoImg1.SetActive(false);
                this.andrew1.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][0]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg1));
            }
            if ((c_xml.keySenderInfoObj[this.stage - 1][1]["uid"] == "-1") || (c_xml.keySenderInfoObj[this.stage - 1][1]["uid"] == "-2"))
            {
                this.PhotoImg2.SetActive(false);
                this.andrew2.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][1]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg2));
            }
            this.SetFreeTimeTimer();
        }
        else if (this.RecvKeyCount >= 3)
        {
            this.Close();
            POPUP_DEFINE.POPUP_MANAGER.Clear();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
        }
        // For example, one key received with key_price 4 gives 4 * (3 - 1) = 8 jewels.
        this.allKeyPrice = this.keyPrice * (3 - this.RecvKeyCount);
        this.JewelPrice.GetComponent<tk2dTextMesh>().text = this.allKeyPrice.ToString();
    }

    //TBOXを初期化します	//
    public void initTBox()
    {
        this.StarNum.GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.myInfo.star_point + "/" + c_xml.tBoxInfoObj[this.stage - 1]["star_requirement"];
        this.keyPrice = int.Parse(c_xml.tBoxInfoObj[this.stage - 1]["key_price"]);
        // Reset and then incremented once for each sender whose photo is requested, meaning each
        // uid other than "-1" or "-2".
        GlobalVariable.c_gv.KeyCntForApp = 0;
        if (c_xml.keySenderInfoObj[this.stage - 1] != null)
        {
            this.RecvKeyCount = c_xml.GetKeySenderCount(this.stage - 1);
        }
        this.andrew1.SetActive(false);
        this.andrew2.SetActive(false);
        if (this.RecvKeyCount == 1)
        {
            if (c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-1" || c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-2")
            {
                this.PhotoImg1.SetActive(false);
                this.andrew1.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][0]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg1));
                GlobalVariable.c_gv.KeyCntForApp++;
            }
        }
        else if (this.RecvKeyCount == 2)
        {
            if (c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-1" || c_xml.keySenderInfoObj[this.stage - 1][0]["uid"] == "-2")
            {
                this.PhotoImg1.SetActive(false);
                this.andrew1.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][0]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg1));
                GlobalVariable.c_gv.KeyCntForApp++;
            }
            if ((c_xml.keySenderInfoObj[this.stage - 1][1]["uid"] == "-1") || (c_xml.keySenderInfoObj[this.stage - 1][1]["uid"] == "-2"))
            {
                this.PhotoImg2.SetActive(false);
                this.andrew2.SetActive(true);
            }
            else
            {
                WS_BufferManager.instance.GetImage(c_xml.keySenderInfoObj[this.stage - 1][1]["uid"], new WS_BufferManager.ResponseImgDelegate(this.SetImg2));
                GlobalVariable.c_gv.KeyCntForApp++;
            }
        }
        // With no keys received the full price of three keys is shown.
        this.allKeyPrice = this.keyPrice * (3 - this.RecvKeyCount);
        this.JewelPrice.GetComponent<tk2dTextMesh>().text = this.allKeyPrice.ToString();
        // Runs for every key count, using whatever freeTime already holds.
        this.SetFreeTimeTimer();
    }

    //写真1をロードします	//
    private void SetImg1(Texture2D img2D)
    {
        // A null texture leaves the placeholder PhotoImg1 showing.
        if (img2D != null)
        {
            // Drops the image if the game state no longer matches the target the buffer manager
            // recorded for the request.
            if (GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
            {
                return;
            }
            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;
            // Builds a sprite from the whole texture, anchored at its center and sized for the
            // tk2d camera.
            tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0f, 0f, (float) img2D.width, (float) img2D.height);
            Vector2 anchor = new Vector2(rect.width / 2f, rect.height / 2f);
            GameObject photoSprite = tk2dSprite.CreateFromTexture(img2D, size, rect, anchor);
            // Moves the generated sprite collection under this object.
            photoSprite.GetComponent<tk2dSprite>().Collection.transform.parent = base.gameObject.transform;
            // Places the sprite in the first photo slot under the object named "Popup_Unlock", on
            // the "Picture" layer.
            photoSprite.transform.parent = GameObject.Find("Popup_Unlock").transform;
            photoSprite.transform.localPosition = new Vector3(-108.4372f, 26.55939f, -0.1020016f);
            photoSprite.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            photoSprite.layer = LayerMask.NameToLayer("Picture");
            this.PhotoImg1.SetActive(false);
        }
        else
        {
            this.PhotoImg1.SetActive(true);
        }
    }

    //写真2をロードします	//
    private void SetImg2(Texture2D img2D)
    {
        // Same as SetImg1 but for the second slot: only the x position and the placeholder differ.
        if (img2D != null)
        {
            if (GlobalVariable.c_gv.iGameState != WS_BufferManager.instance.tmpTarget)
            {
                return;
            }
            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;
            tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0f, 0f, (float) img2D.width, (float) img2D.height);
            Vector2 anchor = new Vector2(rect.width / 2f, rect.height / 2f);
            GameObject photoSprite = tk2dSprite.CreateFromTexture(img2D, size, rect, anchor);
            photoSprite.GetComponent<tk2dSprite>().Collection.transform.parent = base.gameObject.transform;
            photoSprite.transform.parent = GameObject.Find("Popup_Unlock").transform;
            photoSprite.transform.localPosition = new Vector3(-0.8113708f, 26.55939f, -0.1020016f);
            photoSprite.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            photoSprite.layer = LayerMask.NameToLayer("Picture");
            this.PhotoImg2.SetActive(false);
        }
        else
        {
            this.PhotoImg2.SetActive(true);
        }
    }

    //ポップアップをショーする	//
    public void ShowPopup(int _stage)
    {
        // The key count is read before anything is shown, so a box that is already fully keyed
        // never animates in.
        if (c_xml.keySenderInfoObj[_stage - 1] != null)
        {
            this.RecvKeyCount = c_xml.GetKeySenderCount(_stage - 1);
        }
        if (this.RecvKeyCount >= 3)
        {
            // This Close only runs when no slide is in progress.
            this.Close();
            POPUP_DEFINE.POPUP_MANAGER.Clear();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
        }
        else
        {
            if (GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.ONPOPUPFADEIN);
            }
            this.initText();
            GlobalVariable.c_gv.bShowPopup = true;
            // Stored before initTBox, which indexes the box tables with stage - 1.
            this.stage = _stage;
            // During a slide the texts and flags are still set, but the box is not rebuilt and no
            // new slide starts.
            if (!this.isTween)
            {
                this.initTBox();
                // Logged-in players see the localized ask text on the button; others see a login
                // prompt.
                if (GlobalVariable.c_gv.bLogin)
                {
                    this.ButtonText.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[99]["text"];
                }
                else
                {
                    this.ButtonText.GetComponent<tk2dTextMesh>().text = "Facebook Login";
                }
                this._WSLobby.BlockAlpha.SetActive(true);
                POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_UNLOCK;
                this.isTween = true;
                // Starts above the screen at y 900 and slides to the center.
                this.Main.transform.localPosition = new Vector3(0f, 900f, -30.40f);
                this.Switch.SetActive(true);
                // The squash starts at 0.3 s and the restore at 0.4 s, each lasting 0.05 s, near
                // the end of the 0.5 s slide.
                HOTween.To(this.Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
                HOTween.To(this.Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
                HOTween.To(this.Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.40f)).Ease(EaseType.EaseOutBack).OnComplete(new TweenDelegate.TweenCallback(this.TweenComp)));
            }
        }
    }

    //Tween終了通知コンプリートハンドラ	//
    public void TweenComp()
    {
        // Cleared first so the Close below is not blocked by the isTween check.
        this.isTween = false;
        // If the stars already meet the box's requirement, the popup hands over to the
        // open-new-stage popup right after it finishes appearing.
        if (GlobalVariable.c_gv.myInfo.star_point >= int.Parse(c_xml.tBoxInfoObj[this.stage - 1]["star_requirement"]))
        {
            this.Close();
            POPUP_DEFINE.POPUP_MANAGER.Clear();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
        }
        // Starts the pulse only once, so opening the popup again does not stack another scale
        // tween on top of the growing scale.
        if (!HOTween.IsTweening(buttonPass.transform))
        {
            HOTween.To(buttonPass.transform, 0.7f, new TweenParms().Prop("localScale", buttonPass.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
        }
    }

    //ポップアップを閉じる	//
    public void Close()
    {
        // Close is a no-op while a slide is in progress.
        if (!this.isTween)
        {
            if (GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
            }
            this.isTween = true;
            HOTween.To(this.Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.40f)).Ease(EaseType.EaseInBack).OnComplete(new TweenDelegate.TweenCallback(this.TweenCompClose)));
        }
    }

    //ポップアップ削除通知コンプリートハンドラ	//
    public void TweenCompClose()
    {
        // The overlay and bShowPopup stay on while other popups are queued.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            this._WSLobby.BlockAlpha.SetActive(false);
            GlobalVariable.c_gv.bShowPopup = false;
        }
        POPUP_DEFINE.POPUP_STATE = 0;
        this.isTween = false;
        this.Switch.SetActive(false);
    }

    //フリー時間のタイマーを開始します...	//
    private void SetFreeTimeTimer()
    {
        // Clears the display, then restarts the coroutine. The string-based StopCoroutine matches
        // the string-based StartCoroutine, so any running countdown is replaced rather than
        // duplicated.
        this.TimeText.GetComponent<tk2dTextMesh>().text = "00:00:00";
        this.isSetFreeTimeTimer = false;
        base.StopCoroutine("SetFreeTimeTimer_Coroutine");
        this.isSetFreeTimeTimer = true;
        base.StartCoroutine("SetFreeTimeTimer_Coroutine");
    }

    //タイマーを作ります... [コルーチン]	//
    private IEnumerator SetFreeTimeTimer_Coroutine()
    {
        // A zero freeTime is filled with a full waiting time from now.
        if (this.freeTime == 0L)
        {
            this.freeTime = this.SetUnlockTime();
        }
        long calcTime = 0L;
        while (this.isSetFreeTimeTimer)
        {
            // Ticks left; for example, 90,000,000,000 ticks is 9000 s and shows as "02:30:00".
            calcTime = this.freeTime - DateTime.UtcNow.Ticks;
            // Once the time is reached the loop ends and FreeKeyCheck runs a single time.
            if (calcTime <= 0L)
            {
                this.isSetFreeTimeTimer = false;
                this.FreeKeyCheck();
                break;
            }
            this.TimeText.GetComponent<tk2dTextMesh>().text = this.ConvertHMS(calcTime);
            // Refreshes the display ten times a second.
            yield return new WaitForSeconds(0.1f);
        }
    }

    //フリー鍵開いています！//
    private void FreeKeyCheck()
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        // Logged-in players ask the server with CHECK_FREEKEY, and c_network.CompleteKey handles
        // the reply. Others go straight to the open-new-stage popup.
        if (GlobalVariable.c_gv.bLogin)
        {
            p.Add("access_token", c_facebook.s_userAccessToken);
            c_network.setPost(c_url.CHECK_FREEKEY, p, c_network.CompleteKey, false);
        }
        else
        {
            this.Close();
            POPUP_DEFINE.POPUP_MANAGER.Clear();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
        }
    }

    //フリーアンロック時間を登録します！//
    private long SetUnlockTime()
    {
        // The waiting time is read from the entry at levelZone - 2, not from stage; for example,
        // "60" gives now plus 600,000,000 ticks.
        return DateTime.UtcNow.Ticks + long.Parse(c_xml.tBoxInfoObj[GlobalVariable.c_gv.levelZone - 2]["key_waiting_time"]) * TimeSpan.TicksPerSecond;
    }

    //時間を表示文字列で変換します	//
    private string ConvertHMS(long tick)
    {
        // Truncates to whole seconds, then splits them into hours, minutes and seconds; for
        // example, 3725 s gives 1 h, 2 m, 5 s and "01:02:05".
        this.ConvertHMS_Time = tick / TimeSpan.TicksPerSecond;
        this.ConvertHMS_H = (int) (this.ConvertHMS_Time / 3600L);
        this.ConvertHMS_Time -= this.ConvertHMS_H * 3600L;
        this.ConvertHMS_M = (int) (this.ConvertHMS_Time / 60L);
        this.ConvertHMS_Time -= this.ConvertHMS_M * 60L;
        this.ConvertHMS_S = (int) this.ConvertHMS_Time;
        this.ConvertHMS_Str = string.Empty;
        // Each part below 10 gets a leading zero; hours above 99 print with more digits.
        if (this.ConvertHMS_H < 10L)
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + "0" + this.ConvertHMS_H;
        }
        else
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + this.ConvertHMS_H;
        }
        this.ConvertHMS_Str = this.ConvertHMS_Str + ":";
        if (this.ConvertHMS_M < 10L)
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + "0" + this.ConvertHMS_M;
        }
        else
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + this.ConvertHMS_M;
        }
        this.ConvertHMS_Str = this.ConvertHMS_Str + ":";
        if (this.ConvertHMS_S < 10L)
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + "0" + this.ConvertHMS_S;
        }
        else
        {
            this.ConvertHMS_Str = this.ConvertHMS_Str + this.ConvertHMS_S;
        }
        return this.ConvertHMS_Str;
    }

    //アスクボタンを押しました。。。	//
    public void askButton()
    {
        // When logged in, closes and queues POPUP_UNLOCK and then POPUP_ASKFORFLAGS in
        // POPUP_MANAGER.
        if (GlobalVariable.c_gv.bLogin)
        {
            this.Close();
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
            POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_ASKFORFLAGS);
        }
        else
        {
            // When not logged in, offline login or no reachable network queues the no-internet
            // popup after this one. If the network is reachable, the button does nothing.
            if (GlobalVariable.c_gv.isOfflineLogin)
            {
                this.Close();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
                return;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                this.Close();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
                return;
            }
        }
    }

    //バイアンドオープンボタンを押しました	//
    public void BuyAndOpenButton()
    {
        // Presses are ignored while isNetworking is set.
        if (GlobalVariable.c_gv.isNetworking)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on)
        {
            AudioController.Play(SoundCommon.ONBUTTONCLICK);
        }
        // Acts only while fewer than three keys are in.
        if (this.RecvKeyCount < 3)
        {
            if (GlobalVariable.c_gv.isOfflineLogin)
            {
                this.Close();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                this.Close();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_NOINTERNET);
            }
            else if (GlobalVariable.c_gv.myInfo.jewel >= this.allKeyPrice)
            {
                Dictionary<string, string> p = new Dictionary<string, string>
                {
                    { "target_item", "boxkey" },
                    { "target_id", this.stage.ToString() },
                    { "target_count", (3 - this.RecvKeyCount).ToString() },
                    { "gid", "0" },
                    { "device", "android" },
                    { "userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString() }
                };
                // Logged-in players send the access token to EXCHANGE. Guests send their unique
                // and ccid values, adding uid and using EXCHANGE when isFBLogin is set, and using
                // EXCHANGE_NF otherwise.
                if (GlobalVariable.c_gv.bLogin)
                {
                    p.Add("access_token", c_facebook.s_userAccessToken);
                    c_network.setPost(c_url.EXCHANGE, p, c_network.CompleteExchange, false);
                }
                else
                {
                    p.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
                    p.Add("ccid", GlobalVariable.c_gv.sCid);
                    if (GlobalVariable.c_gv.isFBLogin)
                    {
                        p.Add("uid", GlobalVariable.c_gv.sGuest_uid);
                        c_network.setPost(c_url.EXCHANGE, p, c_network.CompleteExchange, false);
                    }
                    else
                    {
                        c_network.setPost(c_url.EXCHANGE_NF, p, c_network.CompleteExchange, false);
                    }
                }
                // Subscribed after the post so the popup closes when the key event fires;
                // CompleteBuyKey removes the subscription again.
                c_network.onCompleteKeyEvent += new c_network.AppRequestOK(this.CompleteBuyKey);
            }
            else
            {
                // Too few jewels queues the jewel shop after this popup and sets the jewel path to
                // the key path.
                this.Close();
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_UNLOCK);
                POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_JEWLESHOP);
                GlobalVariable.c_gv.Jewel_path = GlobalVariable.c_gv.Jewel_path_key;
            }
        }
    }

    //キー購入ができました。。	//
    private void CompleteBuyKey()
    {
        // Removing the handler first means later key events no longer reach this popup. Delegates
        // compare by target and method, so the new delegate removes the one added earlier.
        c_network.onCompleteKeyEvent -= new c_network.AppRequestOK(this.CompleteBuyKey);
        this.Close();
        POPUP_DEFINE.POPUP_MANAGER.Clear();
        POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_OPENNEWSTAGE);
    }
}
