/*
 * Runs a cross-promotion popup in the lobby. On start it builds a sprite from CM_main's large icon
 * texture; it then animates the panel in and out and logs an impression when shown and a hit when
 * tapped, posting form fields with BestHTTP. Opening sets POPUP_STATE and raises BlockAlpha.
 * Closing clears POPUP_STATE, but lowers BlockAlpha and bShowPopup only when POPUP_MANAGER is
 * empty, so queued popups keep the lobby blocked. isTween prevents overlapping animations.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;
using BestHTTP;
using System;
using DorteRia.Global;

public class WS_XmotionPopUp : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Main;
   
    public WSLobby _WSLobby;

    bool isTween = false;
    public GameObject _mainBg;
    private string xmotionUrl = "https://xpromo.example/mobile_xpromo/log.php";

    void Start()
    {
        // Without a downloaded icon the background stays empty.
        if (CM_main.instance.CM_LageIconIcon != null)
        {
            Texture2D m_tex = CM_main.instance.CM_LageIconIcon;
            // No anisotropic filtering and clamped edges, so border pixels do not wrap around.
            m_tex.anisoLevel = 0 ;
            m_tex.wrapMode = TextureWrapMode.Clamp;

            tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0f, 0f, (float)m_tex.width, (float)m_tex.height);
            // The anchor sits at the texture's centre in pixels, so placing the sprite at the
            // local origin centres it on _mainBg.
            Vector2 anchor = new Vector2(rect.width / 2f, rect.height / 2f);

            GameObject go = tk2dSprite.CreateFromTexture(m_tex, size, rect, anchor);
            // Sprite Fix
            go.GetComponent<tk2dSprite>().Collection.transform.parent = _mainBg.transform;
            go.transform.parent = _mainBg.transform;
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.layer = LayerMask.NameToLayer("UI");
        }
    }

    void servercall(int _type)
    {
        Dictionary<string, string> objects = new Dictionary<string, string>();

        objects.Add("origin", "WS");
        objects.Add("target", GlobalVariable.c_gv.x_target);
        objects.Add("id", GlobalVariable.c_gv.x_id);

        objects.Add("platform", "android"); // android (for android)

        // Type 0 logs an impression; any other value logs a hit.
        if (_type == 0) // impression
        {
            objects.Add("action", "impression");
        }
        else
        {
            objects.Add("action", "hit");
        }

        objects.Add("action_source", "lobby");

        serverLog(objects);
    }

    void serverLog(Dictionary<string, string> _obj)
    {
        HTTPRequest request = new HTTPRequest(new Uri(xmotionUrl), OnRequestFinished);

        foreach (KeyValuePair<string, string> objPair in _obj)
        {
            // A null value, such as an unset x_target or x_id, is skipped with a warning instead
            // of being added as a field.
            if (objPair.Value == null)
            {
                Debug.LogWarning(objPair.Key + " value is null");
                continue;
            }
            request.AddField(objPair.Key, objPair.Value);
        }
        request.Send();

    }
    private void OnRequestFinished(HTTPRequest _request, HTTPResponse response)
    {
        int responseType = 0;
        // Success maps to 0, errors and non-success responses to -1, and timeouts to 1. Other
        // states leave 0 and log nothing.
        switch (_request.State)
        {
            case HTTPRequestStates.Finished:
                {
                    if (_request.Response.IsSuccess)
                    {
                        responseType = 0;
                    }
                    else
                    {
                        responseType = -1;
                    }
                    break;
                }
            case HTTPRequestStates.Error:
                {
                    responseType = -1;
                    break;
                }
            case HTTPRequestStates.ConnectionTimedOut:
                {
                    responseType = 1;
                    break;
                }
            case HTTPRequestStates.TimedOut:
                {
                    responseType = 1;
                    break;
                }
            default:
                break;
        }//switch End

        if (responseType != 0)
        {
            Debug.Log("error");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPopup()
    {
        // This is set before the isTween check, so a call during an animation still marks a popup
        // as shown.
        GlobalVariable.c_gv.bShowPopup = true;

        if (isTween)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEIN);


        _WSLobby.BlockAlpha.SetActive(true);
        servercall(0);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_XMOTION;
       
        isTween = true;
        Main.transform.localPosition = new Vector3(0, 900, -30.4f);
        Switch.SetActive(true);
        
        // While the panel slides from 900 above to the centre over 0.5 s, it squashes to 1.05 ×
        // 0.95 at 0.3 s and returns to scale 1 at 0.4 s.
        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInCirc).Delay(0.4f));
        HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
    }

    public void TweenComp()
    {
        isTween = false;
    }

    public void Close()
    {
        if (isTween)
        {
            return;
        }
        if (GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.ONPOPUPFADEOUT);

        isTween = true;
        HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            _WSLobby.BlockAlpha.SetActive(false);
            GlobalVariable.c_gv.bShowPopup = false;
        }
        POPUP_DEFINE.POPUP_STATE = 0;
        
        isTween = false;
        Switch.SetActive(false);
    }

    public void Clicktouch()
    {
        // The hit is logged before the target URL opens.
        servercall(1);
        Application.OpenURL(CM_main.instance.TargetAppUrl);
    }
}
