/*
 * Slides a tutorial popup in from above during play and back out, using isTween to ignore open or
 * close requests while a slide is running. Opening sets the global popup flags and shows the black
 * background. Closing clears them only if POPUP_MANAGER holds no other popup.
 */
using UnityEngine;
using Holoville.HOTween;
public class CandyTutorialPopUp : MonoBehaviour
{
    public GameObject Main;
    public GameObject Switch;
    public GameObject buttonRefresh;
    public Game _game;

    private bool isTween = false;

    public void ShowPopup()
    {
        if (isTween == true)
            return;
        DorteRia.Global.GlobalVariable.c_gv.bShowPopup = true;
        _game.BlackBg.SetActive(true);
        Switch.SetActive(true);
        isTween = true;

        // Starts at y 900, above the visible area, then slides to y 0; the two delayed scale
        // tweens give a short squash as it lands.
        Main.transform.localPosition = new Vector3(0, 900, -50.4f);

        GameDefine.INGAME_STATE = GameDefine.INGAME_POPUP;
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_CANDYINGAMETUTORIAL;

        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f)).Ease(EaseType.EaseOutCirc).Delay(0.3f));
        HOTween.To(Main.transform, 0.05f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInCirc).Delay(0.4f));

        HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -50.4f)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
    }

    public void TweenComp()
    {
        HOTween.To(buttonRefresh.transform, 0.7f, new TweenParms().Prop("localScale", buttonRefresh.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));
        isTween = false;
    }

    public void CloseButton()
    {
        if (isTween == true) {
            return;
        }
        isTween = true;
        HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -50.4f)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        // While other popups are still managed, the play state, popup flag and background stay as
        // they are; POPUP_STATE is reset either way.
        if (POPUP_DEFINE.POPUP_MANAGER.Count == 0)
        {
            GameDefine.INGAME_STATE = GameDefine.INGAME_PLAY;
            DorteRia.Global.GlobalVariable.c_gv.bShowPopup = false;
            _game.BlackBg.SetActive(false);
        }
        POPUP_DEFINE.POPUP_STATE = 0;
        isTween = false;
        Switch.SetActive(false);
    }
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
