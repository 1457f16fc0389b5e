/*
 * Animates a version-update popup in from above the screen and back out with HOTween, setting
 * shared popup flags while it is open. isTween blocks a second open or a close while a tween runs
 * and is cleared by the completion callbacks. A forced update hides the close button.
 */
using Holoville.HOTween;
using UnityEngine;

public class UpdatePopup : MonoBehaviour
    {
        public GameObject Switch;
        public GameObject Main; 

        public GameObject BlackBg;
        public GameObject closeBtn;
        public GameObject buttonUpdate;

        bool isTween = false;

        public tk2dTextMesh tTile;		// 타이틀
        public tk2dTextMesh tDes;		// 간단 설명.
        public tk2dTextMesh tButton;       // 관련 상점 버튼 텍스트.

        void initText()
        {
        }


        public void ShowPopup()
        {
            // The shown flag is set before the isTween check, so even a call made mid-animation
            // marks the popup as shown.
            DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
            if (isTween) return;

            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
                AudioController.Play(SoundCommon.ONPOPUPFADEIN);
            }

            initText();

            BlackBg.SetActive(true);

            // A force_update of "1" hides the close button; any other value shows it.
            if (DorteRia.Global.GlobalVariable.c_gv.force_update == "1")            
                closeBtn.SetActive(false);            
            else            
                closeBtn.SetActive(true);            

            POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_VERSIONUPDATE;

            isTween = true;
            // Starts at y 900; the 0.5 s slide to y 0 runs alongside a squash to 1.05 by 0.95 from
            // 0.3 s to 0.35 s and a return to 1 from 0.4 s to 0.45 s.
            Main.transform.localPosition = new Vector3(0f, 900f, -30.4f);
            
            Switch.SetActive(true);
            HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
            HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));
            HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -30.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
        }

        public void TweenComp()
        {
            // Pulses the button between its current scale and 1.07 times it, looping yo-yo style
            // for int.MaxValue loops.
            HOTween.To(buttonUpdate.transform, 0.7f, new TweenParms().Prop("localScale", buttonUpdate.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
            isTween = false;
        }

        public void Close()
        {
            if (isTween) return;
         
            if (DorteRia.Global.GlobalVariable.c_gv.bEff_on)
            {
            	AudioController.Play(SoundCommon.ONPOPUPFADEOUT);
            }
            
            isTween = true;

            // Slides back up to y 900 in 0.3 s; state is only reset in TweenCompClose.
            HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 900f, -30.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
        }

        public void TweenCompClose()
        {
            BlackBg.SetActive(false);
            DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
            // Clears the popup state and shown flag that ShowPopup set.
            POPUP_DEFINE.POPUP_STATE = 0;
            isTween = false;
            Switch.SetActive(false);
        }

        public void UpdateButton()
        {
                        
            // Opens the app's store listing.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorteria.watersplash");
        }
    }
