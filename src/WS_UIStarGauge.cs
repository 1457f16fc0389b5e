/*
 * Shows the star-reward gauge for one stage. setStageQuest hides the three reward stars and loads
 * the stage's three star thresholds and coin rewards from c_xml.starKeyInfoObj. It then sums the
 * player's stars over the stage's levels and uses that sum for the count text, the marker
 * positions, the gauge fill and the tooltip texts. MoveTween moves the panel to y -600, rebuilds
 * it for the new stage, then moves it back to y -480. Each showToolTip method shows one tooltip,
 * hides the other two, and hides its own after two seconds.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class WS_UIStarGauge : MonoBehaviour {

    public GameObject defaultStar1;
    public GameObject defaultStar2;
    public GameObject defaultStar3;

    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    public GameObject StarNum;
    public tk2dSlicedSprite Gauge;

    public GameObject tooltip1;
    public GameObject tooltip2;
    public GameObject tooltip3;

    public GameObject tStar1;
    public GameObject tRewardCoin1;
    public GameObject tStar2;
    public GameObject tRewardCoin2;
    public GameObject tStar3;
    public GameObject tRewardCoin3;

    public GameObject badgeImg;

    private int CurrentStageStarCount;
    /// <summary>
    /// Thresholds and rewards persist between calls. An entry whose kid does not match keeps the
    /// previous stage's value, or 0 before any stage was loaded.
    /// </summary>
    private int[] requireStar = new int[3];
    private int[] reWardCoin = new int[3];

   // 툴팁은 개별적으로

	// Use this for initialization
	void Start()
    {
        tooltip1.SetActive(false);
        tooltip2.SetActive(false);
        tooltip3.SetActive(false);
	}

    void Update()
    {

    }

    public void setStageQuest(int _stage)
    {
        Star1.SetActive(false);
        Star2.SetActive(false);
        Star3.SetActive(false);

        // The gauge starts empty; setCoinPosition sets the real fill afterwards.
        Gauge.scale = new Vector3(0, 1, 1);
        int _stageBadge=0;
        // Only the badge sprite name wraps above 55, by subtraction, so stage 57 uses sprite "2".
        // The data lookups below still use the raw stage.
        if (_stage > 55) {
            _stageBadge = _stage - 55;
        } else {
            _stageBadge = _stage;
        }

        badgeImg.GetComponent<tk2dSprite>().SetSprite(_stageBadge.ToString());
        for (int i = 0; i < 3; i++)
        {
            // An entry is used only when its kid equals i + 1 + (stage - 1) * 3, so stage 2
            // expects kids "4", "5" and "6" in that order.
            if (DorteRia.Networks.c_xml.starKeyInfoObj[_stage-1][i]["kid"] == ((i + 1) + (_stage - 1)*3).ToString())
            {
                requireStar[i] = int.Parse(DorteRia.Networks.c_xml.starKeyInfoObj[_stage-1][i]["star_requirement"]);
                reWardCoin[i] = int.Parse(DorteRia.Networks.c_xml.starKeyInfoObj[_stage-1][i]["amount"]);                        
            }
        }
        int _starCount = getCurrentStageStarCount(_stage);

        setGuageText(_starCount);

        setCoinPosition(_starCount);

        setTooltip(_starCount);
    }

    void setTooltip(int _totalStar)
    {
        tStar1.GetComponent<tk2dTextMesh>().text = _totalStar.ToString() + "/" + requireStar[0].ToString();
        tStar2.GetComponent<tk2dTextMesh>().text = _totalStar.ToString() + "/" + requireStar[1].ToString();
        tStar3.GetComponent<tk2dTextMesh>().text = _totalStar.ToString() + "/" + requireStar[2].ToString();
        
        tRewardCoin1.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(reWardCoin[0]);
        tRewardCoin2.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(reWardCoin[1]);
        tRewardCoin3.GetComponent<tk2dTextMesh>().text = DorteRia.Util.c_util.SetCommaText(reWardCoin[2]);        
    }

    /// <summary>
    /// Sums the star points of every gameInfoObj entry whose area_id equals the stage, using gid as
    /// the level. Entries without area_id are skipped.
    /// </summary>
    int getCurrentStageStarCount(int stage)
    {
        int getScore = 0;

        for (int i = 0; i < DorteRia.Networks.c_xml.gameInfoObj.Count; i++)
        {
            if (DorteRia.Networks.c_xml.gameInfoObj[i].ContainsKey("area_id") && DorteRia.Networks.c_xml.gameInfoObj[i]["area_id"] == stage.ToString())
            {
                int level = int.Parse(DorteRia.Networks.c_xml.gameInfoObj[i]["gid"]);
                getScore += DorteRia.Networks.c_xml.getUserLevelStarPoint(level);
            }
        }
        return getScore;
    }
    /// <summary>
    /// The text counts toward the next unmet threshold. With thresholds 10, 20 and 30, a count of
    /// 15 lights Star1 and shows "15/20", 25 lights two stars and shows "25/30", and 30 or more
    /// lights all three.
    /// </summary>
    void setGuageText(int starCount)
    {        
        if (starCount < requireStar[0])
        {
            StarNum.GetComponent<tk2dTextMesh>().text = starCount.ToString() + "/" + requireStar[0].ToString();
        }
        else if (starCount >= requireStar[0] && starCount < requireStar[1])
        {
            Star1.SetActive(true);
            StarNum.GetComponent<tk2dTextMesh>().text = starCount.ToString() + "/" + requireStar[1].ToString();

        }
        else
        {
            Star1.SetActive(true);
            Star2.SetActive(true);
            StarNum.GetComponent<tk2dTextMesh>().text = starCount.ToString() + "/" + requireStar[2].ToString();

        }

        if (starCount >= requireStar[2])
        {
            Star1.SetActive(true);
            Star2.SetActive(true);
            Star3.SetActive(true);
        }
    }

    void setCoinPosition(int starCount)
    {
        //최대 게이지 길이
        float StarPosition1 = 239 + 277 * ((float)requireStar[0] / (float)requireStar[2]);
        float StarPosition2 = 239 + 277 * ((float)requireStar[1] / (float)requireStar[2]);

        // Markers sit at 239 plus 277 times their share of the top threshold, so thresholds 10, 20
        // and 40 put them at x 308.25 and 377.5.
        defaultStar1.transform.localPosition = new Vector3(StarPosition1, defaultStar1.transform.localPosition.y, defaultStar1.transform.localPosition.z);
        defaultStar2.transform.localPosition = new Vector3(StarPosition2, defaultStar2.transform.localPosition.y, defaultStar2.transform.localPosition.z);

        float Guagescale = 0;
        // Integer division makes the gauge full once starCount reaches requireStar[2]. Below that
        // it fills by the fraction, so 30 of 40 gives 0.75.
        if (starCount / requireStar[2] >= 1)
        {
            Guagescale = 1;
        }
        else
        {
            Guagescale = ((float)starCount / (float)requireStar[2]);
        }
        Gauge.scale = new Vector3(Guagescale, 1, 1);        
    }
    /// <summary>
    /// 스탭 넘길 때 효과 넣어주기
    /// </summary>
    public void MoveTween(int stage)
    {
        // The stage rides along as an OnComplete parameter so TweenComp can rebuild the panel once
        // this 0.3-second move ends.
        HOTween.To(this.gameObject.transform, 0.3f, new TweenParms().
                   Prop("localPosition", new Vector3(0.0f, -600.0f, -0.001f)).
                   Ease(EaseType.EaseOutBack).
                   OnComplete(TweenComp, stage));
    }

    public void TweenComp(TweenEvent __data)
    {
        // parms[0] is the stage given to MoveTween. The panel is rebuilt before the return tween,
        // so it comes back already showing the new stage.
        int stage = (int)(__data.parms[0]);
        setStageQuest(stage);
        HOTween.To(this.gameObject.transform, 0.3f, new TweenParms().
          Prop("localPosition", new Vector3(0.0f, -480.0f, -0.001f)).
          Ease(EaseType.EaseOutBack).
          OnComplete(TweenComp1));
    }

    public void TweenComp1()
    {
    }
    
    public void showToolTip1()
    {
        tooltip1.SetActive(true);
        tooltip2.SetActive(false);
        tooltip3.SetActive(false);
        // Started by name. The tooltip hides two seconds later unless another showToolTip call has
        // already hidden it.
        StartCoroutine("tooltip1End");
    }

    IEnumerator tooltip1End()
    {
        yield return new WaitForSeconds(2f);
        tooltip1.SetActive(false);
    }

    public void showToolTip2()
    {
        tooltip1.SetActive(false);
        tooltip2.SetActive(true);
        tooltip3.SetActive(false);
        StartCoroutine("tooltip2End");
    }

    IEnumerator tooltip2End()
    {
        yield return new WaitForSeconds(2f);
        tooltip2.SetActive(false);
    }

    public void showToolTip3()
    {
        tooltip1.SetActive(false);
        tooltip2.SetActive(false);
        tooltip3.SetActive(true);
        StartCoroutine("tooltip3End");
    }

    IEnumerator tooltip3End()
    {
        yield return new WaitForSeconds(2f);
        tooltip3.SetActive(false);
    }
}
