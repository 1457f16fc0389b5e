/*
 * Fills one badge slot for a stage: its label, the stage image, the player's star count against
 * the stage's third star requirement, and a quick-move button enabled only up to the player's
 * zone. Clicking it asks WS_BackGroundScroll to move the map to the slot's stage and tells
 * WS_BadgeBookPopUp that a badge was clicked.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Global;
using DorteRia.Networks;
using System.Collections.Generic;

public class WS_BadgeSlot : MonoBehaviour {
	
	public GameObject stageText, stageText_kr;
	public GameObject stageImg;
	public GameObject starText;
	public GameObject unlockIconImg;
	
	Sprite _spr;
	
	/// <summary>
	/// Stage last passed to setStage; clickButton moves to it.
	/// </summary>
	int _Tmpstage = 0;
	
	/// <summary>
	/// Star requirements for the stage's three keys; only the third is displayed and compared.
	/// </summary>
	int[] requireStar = new int[3];
		
	void Start()
	{
	
	}
	
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	public void clickButton()
	{
		// Both objects are found by name on each click, so scene objects named BGScroll and
		// BadgeBookPopUp must exist.
		GameObject.Find("BGScroll").GetComponent<WS_BackGroundScroll>().moveStage(_Tmpstage);
		GameObject.Find("BadgeBookPopUp").GetComponent<WS_BadgeBookPopUp>().ClickBadge();
	}
	
	IEnumerator closeBadgePopup()
	{
		yield return new WaitForSeconds(1f);	
	}
	
	public void setStage(int _stage)
	{
		_Tmpstage = _stage;
		
		if(GlobalVariable.c_gv.APP_COUNTY == "Kr")
		{
			stageText.SetActive(false);
			stageText_kr.SetActive(true);
			stageText_kr.GetComponent<EasyFontTextMesh>().Text = _stage.ToString()+" "+s_XMLData.gameTextObj[107]["text"];
			stageText_kr.GetComponent<EasyFontTextMesh>().RefreshMeshEditor();
			
		}
		else
		{
			stageText.SetActive(true);
			stageText_kr.SetActive(false);
			stageText.GetComponent<tk2dTextMesh>().text = _stage.ToString()+" "+s_XMLData.gameTextObj[107]["text"];
		}
			
		
		int _Imagenum = 0;
		
		// Images repeat after 55, so stage 60 uses sprite 5.
		if(_stage > 55)
		{
			_Imagenum = _stage - 55;
		}
		else
		{
			_Imagenum = _stage;
		}

		stageImg.GetComponent<tk2dSprite>().SetSprite(_Imagenum.ToString());
		
		for(int i = 0 ; i < 3 ; i++)
		{
			// Keys are numbered three per stage, so stage 2 expects kids 4, 5 and 6; a key that
			// does not match leaves that requirement at its previous value.
			if(c_xml.starKeyInfoObj[_stage-1][i]["kid"] == ((i+1)+3*(_stage-1)).ToString())
			{
				requireStar[i] = int.Parse(c_xml.starKeyInfoObj[_stage-1][i]["star_requirement"]);
			}
		}
		
		int tmpStar = getCurrentStageStarCount(_stage);
		
		starText.GetComponent<tk2dTextMesh>().text = tmpStar.ToString() + "/" + requireStar[2].ToString();
		
		// The stage image appears only once the star count reaches the third requirement.
		if(tmpStar < requireStar[2])
		{
			stageImg.SetActive(false);
		}
		else
		{
			stageImg.SetActive(true);
		}
		
		
		tk2dSprite tmpSprite = transform.FindChild("Bt_Share").GetComponent<tk2dSprite>();
		
		// Stages beyond the player's zone get the second sprite and a disabled button.
		if( _stage > GlobalVariable.c_gv.myInfo.level_zone)
		{
			tmpSprite.SetSprite("Bt_QuickMove2");
			tmpSprite.GetComponent<tk2dUIItem>().enabled = false;
		}
		else
		{
			tmpSprite.SetSprite("Bt_QuickMove");
			tmpSprite.GetComponent<tk2dUIItem>().enabled = true;
		}
		
	}
	
	/// <summary>
	/// Sums star_point over the ranking rows of every game entry whose area_id is this stage;
	/// rankInfoObj is read with the same index as gameInfoObj, so the two lists must line up.
	/// </summary>
	private int getCurrentStageStarCount(int stage)
	{
		int starCount = 0;
		
		// When signed in by either route, only rows with the player's uid count; otherwise every
		// non-empty row counts.
		if (GlobalVariable.c_gv.bLogin)
		{
			for(int i = 0; i< c_xml.gameInfoObj.Count; ++i)
			{
				if(c_xml.gameInfoObj[i]["area_id"] == stage.ToString())
				{
					for(int j = 0; j<c_xml.rankInfoObj[i].Count; ++j)
					{
						if(c_xml.rankInfoObj[i][j].Count > 0)
						{
							if(c_xml.rankInfoObj[i][j]["uid"] == GlobalVariable.c_gv.myInfo.uid)
							{
								starCount += int.Parse(c_xml.rankInfoObj[i][j]["star_point"]);				
							}				
						}		
					}
				}
			}
		}
		else if(GlobalVariable.c_gv.isFBLogin)
		{
			for(int i = 0; i< c_xml.gameInfoObj.Count; ++i)
			{
				if(c_xml.gameInfoObj[i]["area_id"] == stage.ToString())
				{
					for(int j = 0; j<c_xml.rankInfoObj[i].Count; ++j)
					{
						if(c_xml.rankInfoObj[i][j].Count > 0)
						{
							if(c_xml.rankInfoObj[i][j]["uid"] == GlobalVariable.c_gv.myInfo.uid)
							{
								starCount += int.Parse(c_xml.rankInfoObj[i][j]["star_point"]);				
							}				
						}		
					}
				}
			}
		}
		else
		{
			for(int i = 0; i< c_xml.gameInfoObj.Count; ++i)
			{
				if(c_xml.gameInfoObj[i]["area_id"] == stage.ToString())
				{
					for(int j = 0; j<c_xml.rankInfoObj[i].Count; ++j)
					{
						if(c_xml.rankInfoObj[i][j].Count > 0)
						{
							starCount += int.Parse(c_xml.rankInfoObj[i][j]["star_point"]);
						}		
					}
				}
			}
		}
		
		
		return starCount;

}
}
