/*
 * Turns a server payload of card records into CardData objects. OnStartParsing puts two fixed XML
 * constants before and after the text, loads the result and appends one CardData per itemDetail
 * element to cardList, which callers read afterwards.
 */
using System.Xml;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Schema;

public class CardData
{

	public int id;
	public string name;
	public string imageName;
	public int combatCapacity;
	public int ranking;
	public int evolution;
	public int grade;
	public int maxEvolution;
	public string description;
	public int salvageXp;
}

public class CardXMLParser : IXmlParser
{

	public List<CardData> cardList; 

	public CardXMLParser (){

		if (cardList != null) {
			cardList.Clear ();
		}

		cardList = new List<CardData> ();
	}
	public void OnStartParsing(string data){

		XmlDocument xmlDoc = new XmlDocument();
		// Without a resolver, LoadXml does not fetch external DTDs or entities named in the
		// payload.
		xmlDoc.XmlResolver = null;
		StringBuilder xmlString = new StringBuilder ();
		xmlString.Append (Constants.LIVE_XML_CARD_SOURCE);
		xmlString.Append (data);
		xmlString.Append (Constants.LIVE_XML_CARD_LAST_NODE);

		if (xmlString != null) {	
			// If the combined text is not well-formed XML, LoadXml throws XmlException, and
			// nothing in this method catches it.
			xmlDoc.LoadXml (xmlString.ToString ());
		} else {
			Debug.LogError (" ** ** CardXMLParser.CheckKeys DATA IS NULL ** **");
			return;
		}
		
		XmlNodeList parentList = xmlDoc.SelectNodes ("//itemDetail");

		CardData result;
		foreach (XmlNode node in parentList) {
			
			// A text-only itemDetail still passes this check because its text counts as a child
			// node; it adds a CardData with every field at its default.
			if (node.HasChildNodes) {
				result = new CardData ();
				
				foreach (XmlNode child in node.ChildNodes) {

					switch(child.Name){
					case "id":
						// int.Parse throws on empty or non-numeric text. Unknown child names are
						// ignored, and a repeated child overwrites the earlier value.
						result.id = int.Parse(child.InnerText);
						break;
					case "name":
						result.name = child.InnerText;
						break;
					case "imageName":
						result.imageName = child.InnerText;
						break;
					case "combatCapacity":
						result.combatCapacity = int.Parse(child.InnerText);
						break;
					case "ranking":
						result.ranking = int.Parse(child.InnerText);
						break;
					case "evolution":
						result.evolution = int.Parse(child.InnerText);
						break;
					case "grade":
						result.grade = int.Parse(child.InnerText);
						break;
					case "maxEvolutionStage":
						result.maxEvolution = int.Parse(child.InnerText);
						break;
					case "description":
						result.description = child.InnerText;
						break;
					case "salvageItemXP":
						result.salvageXp = int.Parse(child.InnerText);
						break;
					}
				}
				
				cardList.Add(result);
			}
		}
	}

}
