/*
 * Reads name/value pairs from a server payload. OnStartParsing wraps the text in fixed prefix and
 * suffix constants, loads it as XML and appends one MiscData for every item element to miscList.
 */
using System.Xml;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Schema;

public class MiscData
{
	public string keyName;
	public int value;
}

public class MiscXMLParser : IXmlParser
{

	public List<MiscData> miscList; 

	public MiscXMLParser (){

		if (miscList != null) {
			miscList.Clear ();
		}

		miscList = new List<MiscData> ();
	}
	public void OnStartParsing(string data){

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		StringBuilder xmlString = new StringBuilder ();
		xmlString.Append (Constants.LIVE_XML_MISC_SOURCE);
		xmlString.Append (data);
		xmlString.Append (Constants.LIVE_XML_MISC_LAST_NODE);

		if (xmlString != null) {	
			xmlDoc.LoadXml (xmlString.ToString ());
		} else {
			Debug.LogError (" ** ** MiscXMLParser.CheckKeys DATA IS NULL ** **");
			return;
		}
		
		// The //item path matches item elements at any depth, in document order.
		XmlNodeList parentList = xmlDoc.SelectNodes ("//item");

		MiscData result;
		foreach (XmlNode node in parentList) {
			
			if (node.HasChildNodes) {
				result = new MiscData ();
				
				foreach (XmlNode child in node.ChildNodes) {

					switch(child.Name){
					case "name":
						result.keyName = child.InnerText;
						break;
					case "value":
						result.value = int.Parse(child.InnerText);
						break;
					}
				}
				
				// Each call appends, so parsing twice leaves both batches in miscList; an item
				// with no value child keeps 0.
				miscList.Add(result);
			}
		}
	}

}
