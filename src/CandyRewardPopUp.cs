/*
 * Shows the reward popup for the candy goal that matches myCandyCount. showPopup opens the popup
 * and marks the current step of a four-step track by toggling the mask and check objects, then
 * starts showResult. After a fixed delay, showResult reveals the result panel and starts a looping
 * pulse on the continue button. It then shows one reward icon with a localized label chosen from
 * rewardType, rewardCount and GlobalVariable.c_gv.APP_COUNTY. showPopup copies the type and count
 * into fields, so the coroutine uses the values read at open time.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using DorteRia.Networks;
using DorteRia.Global;

public class CandyRewardPopUp : MonoBehaviour
{
    /// <summary>
    /// Root object of the whole popup; showPopup turns it on and Close turns it off.
    /// </summary>
    public GameObject Switch;
    /// <summary>
    /// Result panel, hidden on open and shown only after the showResult delay.
    /// </summary>
    public GameObject Result;

    /// <summary>
    /// Step markers: for a non-negative step, exactly one of check1 to check4 is left active by
    /// showPopup, chosen by step % 4.
    /// </summary>
    public GameObject check1;
    public GameObject check2;
    public GameObject check3;
    public GameObject check4;

    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;

    /// <summary>
    /// Masks for steps 1 to 3; when step % 4 is 0, all three stay hidden.
    /// </summary>
    public GameObject mask1;
    public GameObject mask2;
    public GameObject mask3;

    /// <summary>
    /// Reward icons; showResult activates the one for rewardType (1 to 7) and hides the rest.
    /// </summary>
    public GameObject heratImg;
    public GameObject CoinImg;
    public GameObject MoveImg;
    public GameObject DartImg;
    public GameObject SapImg;
    public GameObject WildImg;
    public GameObject DuckImg;

    public GameObject ItemName;

    public GameObject buttonContinue;

    /// <summary>
    /// Copied from GlobalVariable.c_gv in showPopup and read later by showResult; a value outside 1
    /// to 7 leaves every icon and the label untouched.
    /// </summary>
    int rewardType;
    int rewardCount;

    /// <summary>
    /// Resets the popup to its first phase (Switch on, Result off) and plays the sound only when
    /// effects are enabled. It then finds the current goal step, marks it, and schedules the result
    /// reveal.
    /// </summary>
    public void showPopup()
    {
        Switch.SetActive(true);
        Result.SetActive(false);

        if (GlobalVariable.c_gv.bEff_on)        {
            AudioController.Play(SoundCommon.CANDY_REWARD);
        }

        //보상타입, 보상갯수를 받아서 출력

        rewardType = GlobalVariable.c_gv.CandyRewardType;   //보상타입

        rewardCount = GlobalVariable.c_gv.CandyRewardCount; //보상갯수

        // playCount stays 0 when no goal entry matches, which falls into the playCount % 4 == 0
        // branch below and shows check4.
        int playCount = 0;
        int indexCount = 0;
        // Scans goal entries in order and stops at the first whose goal_count equals myCandyCount
        // exactly; both fields go through int.Parse, so a non-numeric value throws.
        for (int j = 0; j < c_xml.CandyGoalInfoObj.Count; j++)
        {
            if (GlobalVariable.c_gv.myCandyCount == int.Parse(c_xml.CandyGoalInfoObj[j]["goal_count"]))
            {
                playCount = int.Parse(c_xml.CandyGoalInfoObj[j]["step"]);
                indexCount = j;
                break;
            }
        }

        text1.SetActive(false);
        text2.SetActive(false);
        text3.SetActive(false);
        text4.SetActive(false);

        // The step maps to a marker by remainder: step 6 gives 6 % 4 = 2, so mask2 and check2
        // show; step 4 or 8 gives 0 and shows check4 with all masks hidden.
        if (playCount%4==1)  {
            mask1.SetActive(true);
            mask2.SetActive(false);
            mask3.SetActive(false);

            check1.SetActive(true);
            check2.SetActive(false);
            check3.SetActive(false);
            check4.SetActive(false);
        }   

        if (playCount % 4 == 2) {
            mask1.SetActive(false);
            mask2.SetActive(true);
            mask3.SetActive(false);

            check1.SetActive(false);
            check2.SetActive(true);
            check3.SetActive(false);
            check4.SetActive(false);
        }   

        if (playCount % 4 == 3) {
            mask1.SetActive(false);
            mask2.SetActive(false);
            mask3.SetActive(true);

            check1.SetActive(false);
            check2.SetActive(false);
            check3.SetActive(true);
            check4.SetActive(false);
        }   

        if (playCount % 4 == 0) {
            mask1.SetActive(false);
            mask2.SetActive(false);
            mask3.SetActive(false);

            check1.SetActive(false);
            check2.SetActive(false);
            check3.SetActive(false);
            check4.SetActive(true);
        }   

        // Started by its string name, so renaming showResult means changing this string too.
        StartCoroutine("showResult");
    }

    /// <summary>
    /// Runs after showPopup: waits, reveals Result, then fills the icon and label for rewardType.
    /// Of the types handled here, only the life reward (type 2) changes saved state; the others
    /// only change what is displayed.
    /// </summary>
    IEnumerator showResult()
    {
        // WaitForSeconds uses scaled time, so this pause stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(6.017f);
        Result.SetActive(true);

        // Pulses the continue button between its current scale and 1.07 times it; int.MaxValue
        // loops with Yoyo keep it swinging back and forth indefinitely.
        HOTween.To(buttonContinue.transform, 0.7f, new TweenParms().Prop("localScale", buttonContinue.transform.localScale * 1.07f).Ease(EaseType.EaseInBack).Loops(int.MaxValue, LoopType.Yoyo));

        if (rewardType == 1) {
            heratImg.SetActive(false);
            CoinImg.SetActive(true);
            MoveImg.SetActive(false);
            DartImg.SetActive(false);
            SapImg.SetActive(false);
            WildImg.SetActive(false);
            DuckImg.SetActive(false);
            // The label language follows APP_COUNTY: "Fr", "Du", "Ge" and "It" get their own text,
            // and any other value, null included, falls back to English. The same chain repeats
            // for each reward type except 3.
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr")      {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Pièces";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Munten";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Münzen";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Monete";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Coins";
            }
        }

        if (rewardType == 2) {
            heratImg.SetActive(true);
            CoinImg.SetActive(false);
            MoveImg.SetActive(false);
            DartImg.SetActive(false);
            SapImg.SetActive(false);
            WildImg.SetActive(false);
            DuckImg.SetActive(false);
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Vies";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Levens";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Leben";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Vite";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Lives";
            }
            // Adds one life per reward and saves after each increment: with iLifeCnt 2 and
            // rewardCount 3, it saves 3, 4, then 5. A count of 0 or less adds nothing.
            for (int i = 0; i < rewardCount; i++)  {
                GlobalVariable.c_gv.iLifeCnt++;
                DorteRia.Data.c_data.saveLifeData(GlobalVariable.c_gv.iLifeCnt);
            }
        }

        if (rewardType == 3) {
            heratImg.SetActive(false);
            CoinImg.SetActive(false);
            MoveImg.SetActive(true);
            DartImg.SetActive(false);
            SapImg.SetActive(false);
            WildImg.SetActive(false);
            DuckImg.SetActive(false);
            // The move reward label is a fixed "+3" followed by game text entry 5; rewardCount is
            // not used for this type.
            ItemName.GetComponent<tk2dTextMesh>().text = "+3 " + s_XMLData.gameTextObj[5]["text"];
        }

        if (rewardType == 4) {
            heratImg.SetActive(false);
            CoinImg.SetActive(false);
            MoveImg.SetActive(false);
            DartImg.SetActive(true);
            SapImg.SetActive(false);
            WildImg.SetActive(false);
            DuckImg.SetActive(false);
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Fléchette";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Dartpijltje";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Pfeil";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Freccetta";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Dart";
            }
        }

        if (rewardType == 5) {
            heratImg.SetActive(false);
            CoinImg.SetActive(false);
            MoveImg.SetActive(false);
            DartImg.SetActive(false);
            SapImg.SetActive(true);
            WildImg.SetActive(false);
            DuckImg.SetActive(false);
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Pelle";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Speelgoedschep";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Schaufel";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Pala giocattolo";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Toy Shovel";
            }
        }

        if (rewardType == 6) {
            heratImg.SetActive(false);
            CoinImg.SetActive(false);
            MoveImg.SetActive(false);
            DartImg.SetActive(false);
            SapImg.SetActive(false);
            WildImg.SetActive(true);
            DuckImg.SetActive(false);
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Ballon chromatique";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Kleurballon";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Farbbombe";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Palloncino cangiante";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Color Ballon";
            }
        }

        if (rewardType == 7) {
            heratImg.SetActive(false);
            CoinImg.SetActive(false);
            MoveImg.SetActive(false);
            DartImg.SetActive(false);
            SapImg.SetActive(false);
            WildImg.SetActive(false);
            DuckImg.SetActive(true);
            if (GlobalVariable.c_gv.APP_COUNTY == "Fr") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Marteau canard";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Du") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Eendenhamer";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "Ge") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Entenhammer";
            }
            else if (GlobalVariable.c_gv.APP_COUNTY == "It") {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Martello papera";
            }
            else
            {
                ItemName.GetComponent<tk2dTextMesh>().text = rewardCount.ToString() + " Duck Hammer";
            }
        }
    }

    /// <summary>
    /// Hides the popup root only; Result and the markers keep their state until the next showPopup
    /// resets them.
    /// </summary>
    public void Close()
    {
        Switch.SetActive(false);
    }
}
