/*
 * Shows a slide-in lost-connection popup and, once it has slid back out, decides the next step. It
 * can re-run the title's asset bundle setup, move to MainScene when isHack is set, or resend the
 * request stored in the Temp* globals. isTween blocks overlapping open and close animations, and
 * the popup flags in GlobalVariable.c_gv stay raised from opening until the close tween completes.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;

public class ConnetLostPopup : MonoBehaviour
{
    bool isCheck = false;
    public bool isHack = false;
    //eng
    public GameObject tTitle;
    public GameObject tdes1;
    public GameObject tPass;

    //kr
    public GameObject tTitle_kr;
    public GameObject tdes1_kr;
    public GameObject tPass_kr;

    public GameObject Main;
    public GameObject Switch;
    bool isTween = false;

    int _isAssetBundle;

    /// <summary>
    /// Korean builds show the _kr objects through EasyFontTextMesh, and all others show the plain
    /// objects through tk2dTextMesh. Both read entries 206–208 of the game text table.
    /// </summary>
    void initText()
    {
        if (GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            tTitle.SetActive(false);
            tdes1.SetActive(false);
            tPass.SetActive(false);

            tTitle_kr.SetActive(true);
            tdes1_kr.SetActive(true);
            tPass_kr.SetActive(true);

            tTitle_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[206]["text"];
            tdes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[207]["text"];
            tPass_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[208]["text"];


        }
        else
        {
            tTitle.SetActive(true);
            tdes1.SetActive(true);
            tPass.SetActive(true);

            tTitle_kr.SetActive(false);
            tdes1_kr.SetActive(false);
            tPass_kr.SetActive(false);
            tTitle.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[206]["text"];
            tdes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[207]["text"];
            tPass.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[208]["text"];
        }
    }

    void Start()
    {

    }

    void Update()
    {
        if (isCheck)
        {

        }
    }

    public void ShowPopUp( int isAssetBundle = 0 )
    {
        // The mode and bShowPopup are set before the isTween check, so a call during an animation
        // still updates them without restarting the tween.
        _isAssetBundle = isAssetBundle;
        GlobalVariable.c_gv.bShowPopup = true;
        if (isTween)
        {
            return;
        }

        initText();

        GlobalVariable.c_gv.isConnetLostPopup = true;
        isTween = true;
        // The panel starts 900 units above and eases to the centre over 0.5 s with overshoot;
        // TweenComp then releases isTween.
        Main.transform.localPosition = new Vector3(0, 900, -40);

        Switch.SetActive(true);

        HOTween.To(Main.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -40)).Ease(EaseType.EaseOutBack).OnComplete(TweenComp));
    }
    public void TweenComp()
    {
        isTween = false;
        isCheck = true;
    }
    
    public void ClosePopUp()
    {
        if (isTween)
        {
            return;
        }
        isTween = true;
        HOTween.To(Main.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 900, -40)).Ease(EaseType.EaseInBack).OnComplete(TweenCompClose));
    }

    public void TweenCompClose()
    {
        GlobalVariable.c_gv.bShowPopup = false;
        isTween = false;
        Switch.SetActive(false);

        GlobalVariable.c_gv.isConnetLostPopup = false;
		    
        if (_isAssetBundle == 1)
        {
            // Mode 1 is consumed here, so a later close falls through to the other branches.
            _isAssetBundle = 0;
            GameObject.Find("Title").GetComponent<MainTitle>().initAssetBundle();
        }
        else
        {
	        if(isHack)
            {
                isHack = false;
                GlobalVariable.c_gv.bMoveToMain = true;
                c_scenemanager.instance.MoveToScene("MainScene", 1);
            }
	        else
	        {
	            // Resends the last request using the URL, parameters, type and zip flag stored in
	            // the globals.
	            c_network.setPost(GlobalVariable.c_gv.TempURL, GlobalVariable.c_gv.Temppost, GlobalVariable.c_gv.TempType, GlobalVariable.c_gv.TempbZip);
	        }
	    }
    }

    public void RefreshButton()
    {

        // While a request is in flight the button does nothing, so the resend in TweenCompClose
        // cannot overlap it.
        if (GlobalVariable.c_gv.isNetworking == true)
        {
            return;
        }

        ClosePopUp();
    }




}
