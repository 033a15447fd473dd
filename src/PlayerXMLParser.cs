/*
 * Builds PlayerData records from a server payload of card elements. OnStartParsing wraps the text
 * in prefix and suffix constants, loads it as XML, copies each card's actualCard children into a
 * record and appends it to playerCardsList. The level field comes from the card's position in the
 * list, not from the XML.
 */
using System.Xml;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Schema;

public class PlayerData
{
	public int id;
	public string name;
	public string imageName;
	public int combatCapacity;
	public int ranking;
	public int evolution;
	public int grade;
	public int maxEvolution;
	public int level;
	public string description;
	public int xp;
	public int salvageXp;
	public int mastery;
	public int skillId;
}

public class PlayerXMLParser : IXmlParser
{

	public List<PlayerData> playerCardsList; 

	public PlayerXMLParser (){

		if (playerCardsList != null) {
			playerCardsList.Clear ();
		}

		playerCardsList = new List<PlayerData> ();
	}

	public void OnStartParsing(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		StringBuilder xmlString = new StringBuilder ();
		xmlString.Append (Constants.LIVE_XML_USER_CARDS_SOURCE);
		xmlString.Append (data);
		xmlString.Append (Constants.LIVE_XML_USER_CARDS_LAST_NODE);
		
		if (xmlString != null) {
			xmlDoc.LoadXml (xmlString.ToString ());
		} else {
			Debug.LogError (" ** ** PlayerXMLParser.CheckKeys DATA IS NULL ** **");
			return;
		}		
		XmlNodeList parentList = xmlDoc.SelectNodes ("//card");
		
		int xmlCounter = 0;
		PlayerData result;
		foreach (XmlNode node in parentList) {
			// Every card node advances the counter, including empty ones, so the 1st card gets 1,
			// the 14th gets 14, the 15th wraps to 0 and the 16th gets 1 again.
			xmlCounter = (xmlCounter + 1) % 15; // Total Level.
			if (node.HasChildNodes) {
				result = new PlayerData ();
				
				foreach (XmlNode child in node.ChildNodes) {
					
					switch(child.Name){
					case "actualCard":
						// Only children directly under actualCard are read; any other tag on the
						// card, apart from hierarchy, is ignored.
						foreach (XmlNode child2 in child.ChildNodes){	
							switch(child2.Name){
							case "id":
								result.id = int.Parse(child2.InnerText);
								break;
							case "name":
								result.name = child2.InnerText;
								break;
							case "imageName":
								result.imageName = child2.InnerText;
								break;
							case "combatCapacity":
								result.combatCapacity = int.Parse(child2.InnerText);
								break;
							case "ranking":
								result.ranking = int.Parse(child2.InnerText);
								break;
							case "evolution":
								result.evolution = int.Parse(child2.InnerText);
								break;
							case "grade":
								result.grade = int.Parse(child2.InnerText);
								break;
							case "maxEvolutionStage":
								result.maxEvolution = int.Parse(child2.InnerText);
								break;
							case "xp":
								result.xp = int.Parse(child2.InnerText);
								break;
							case "mastery":
								result.mastery = int.Parse(child2.InnerText);
								break;
							case "description":
								result.description = child2.InnerText;
								break;
							case "salvageItemXP":
								result.salvageXp = int.Parse(child2.InnerText);
								break;
							case "skill":
								// The text of the skill element goes into skillId and must parse
								// as an int.
								result.skillId = int.Parse(child2.InnerText);
								break;
							}
						}
						break;
					case "hierarchy":
						// Only cards with a hierarchy child get a level. The content of the
						// hierarchy element is never read, and cards without one keep 0.
						result.level = xmlCounter;
						break;
					}
				}
				playerCardsList.Add(result);
			}
		}
	}
}
