/*
 * Parses XML text assets from Resources into static arrays of dictionaries, one dictionary per
 * matching element, each mapping a child element's name to its inner text. loadMap reads every
 * st_game element into gameObj. loadText picks a language element name from the app's country code
 * and reads those elements into gameTextObj. Each method loads only once: later calls return while
 * its array is non-null, so a later change of country has no effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class s_XMLData : MonoBehaviour {

	static public Dictionary<string, string>[] gameObj = null;
	static public Dictionary<string, string>[] gameTextObj;
	
	static public void loadMap(string fileName)
	{
		if (gameObj != null) 
            return;

        TextAsset textAsset = (TextAsset)Resources.Load(fileName);
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver stops the document from fetching external DTDs or entities.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(textAsset.text);		

		// xml
		XmlNodeList nodeList = xmlDoc.GetElementsByTagName("st_game");
		gameObj = new Dictionary<string, string>[nodeList.Count];
		int idx = 0;
		foreach (XmlNode node in nodeList)
		{
			XmlNodeList cNode;
			cNode = node .ChildNodes;
			
			gameObj[idx] = new Dictionary<string, string>();
			gameObj[idx].Clear();
			foreach (XmlNode node1 in cNode)
			{
				// Add throws if one element has two children with the same name.
				gameObj[idx].Add(node1.Name, node1.InnerText);
			}
			
			idx++;
		}		
	}
	
	static public void loadText(string fileName)
	{
		if (gameTextObj != null) 
            return;
		
		string language = string.Empty;
		// Any code not listed here, an empty one included, falls back to the English element.
		if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="Fr"){
			language = "ws_text_fr"; 
		}else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="Du"){
			language = "ws_text_nl"; 
		}else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="Ge"){
			language = "ws_text_de"; 
		}else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="It"){
			language = "ws_text_it"; 
		}else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="Nr"){
			language = "ws_text_nb";
		}else if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY =="Kr"){
			language = "ws_text_kr"; 
		}else{    
			language = "ws_text_english"; 
		}
		TextAsset textAsset = (TextAsset)Resources.Load(fileName);
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(textAsset.text);		
		
		// xml
		XmlNodeList nodeList = xmlDoc.GetElementsByTagName(language);
		gameTextObj = new Dictionary<string, string>[nodeList.Count];
		int idx = 0;
		foreach (XmlNode node in nodeList)
		{
			XmlNodeList cNode;
			cNode = node .ChildNodes;
			
			gameTextObj[idx] = new Dictionary<string, string>();
			gameTextObj[idx].Clear();
			foreach (XmlNode node1 in cNode)
			{
				gameTextObj[idx].Add(node1.Name, node1.InnerText);
			}
			
			idx++;
		}
	}
}
