/*
 * Shows the lobby tutorial's description and skip labels in one of two sets and fills them from
 * text entries 155, 157, 194, 195, 196 and 150. When APP_COUNTY is "Kr", the _kr objects show on
 * EasyFontTextMesh and the others are hidden; otherwise the tk2dTextMesh set is used. Each set is
 * shown while the other is hidden.
 */
using UnityEngine;
using DorteRia.Global;

public class WS_LobbyTutorialManager : MonoBehaviour {

	public GameObject Tuto1_1;
	public GameObject Switch1_1;
	public GameObject Tuto1_2;

	public GameObject tDes1;
	public GameObject tDes2;
	public GameObject tDes3;
	public GameObject tDes4;
	public GameObject tDes5;

	public GameObject tDes1_kr;
	public GameObject tDes2_kr;
	public GameObject tDes3_kr;
	public GameObject tDes4_kr;
	public GameObject tDes5_kr;
	
	public GameObject tSkip;
	public GameObject tSkip_kr;

	// Use this for initialization
	void Start () {
	
		if( GlobalVariable.c_gv.APP_COUNTY == "Kr" )
		{
			tDes1.SetActive(false);
			tDes2.SetActive(false);
			tDes3.SetActive(false);
			tDes4.SetActive(false);
			tDes5.SetActive(false);
			
			tSkip.SetActive(false);
			
			tDes1_kr.SetActive(true);
			tDes2_kr.SetActive(true);
			tDes3_kr.SetActive(true);
			tDes4_kr.SetActive(true);
			tDes5_kr.SetActive(true);
			
			tSkip_kr.SetActive(true);
			
			tDes1_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 155 ]["text"];
			tDes2_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 157 ]["text"];
			tDes3_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 194 ]["text"];
			tDes4_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 195 ]["text"];
			tDes5_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 196 ]["text"];
			
			tSkip_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[ 150 ]["text"];
		}
		else
		{
			tDes1.SetActive(true);
			tDes2.SetActive(true);
			tDes3.SetActive(true);
			tDes4.SetActive(true);
			tDes5.SetActive(true);
			
			tSkip.SetActive(true);
			
			tDes1_kr.SetActive(false);
			tDes2_kr.SetActive(false);
			tDes3_kr.SetActive(false);
			tDes4_kr.SetActive(false);
			tDes5_kr.SetActive(false);
			
			tSkip_kr.SetActive(false);
			
			tDes1.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 155 ]["text"];
			tDes2.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 157 ]["text"];
			tDes3.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 194 ]["text"];
			tDes4.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 195 ]["text"];
			tDes5.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 196 ]["text"];
			
			tSkip.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[ 150 ]["text"];
			
			// For some APP_COUNTY values the skip label is scaled down. The "Kr" set is never
			// rescaled.
			if( GlobalVariable.c_gv.APP_COUNTY == "Ge" )	tSkip.GetComponent<tk2dTextMesh>().scale = new Vector3(0.4f, 0.4f, 0.4f);
			if( GlobalVariable.c_gv.APP_COUNTY == "Fr" )	tSkip.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 0.8f);
			if( GlobalVariable.c_gv.APP_COUNTY == "Du" )	tSkip.GetComponent<tk2dTextMesh>().scale = new Vector3(0.5f, 0.5f, 0.5f);
			if( GlobalVariable.c_gv.APP_COUNTY == "Nr" )	tSkip.GetComponent<tk2dTextMesh>().scale = new Vector3(0.55f, 0.55f, 0.55f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
