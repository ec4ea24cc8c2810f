/*
 * Saves and restores the player's health, shields and points in an XML file under the data path.
 * WriteToXml reads current values from Player, Attributes and HUD, replaces the root's contents
 * with one Player element, and saves. LoadFromXml reads each child of every Player element by name
 * back into Player and Attributes, then pushes shields and points to the HUD.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class SaveData : MonoBehaviour 
{
	public static SaveData instance;
	
	string playerHealthStr = string.Empty;
	string playerMaxHealthStr = string.Empty;
	string playerShieldsStr = string.Empty;
	string playerMaxShieldsStr = string.Empty;
	string playerPointsStr = string.Empty;
	
	void Awake()
	{
		instance = this;
	}
	
	public void WriteToXml()
	{
		string file = Application.dataPath + "/XML/gamedata.xml";
	  	XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs or entities referenced by the file are not fetched.
		xmlDoc.XmlResolver = null;
		
		// Only an existing file is overwritten; if there is none, nothing is created or saved.
		if(File.Exists(file))
		{
			playerHealthStr = Player.instance.health.ToString();
			playerMaxHealthStr = Attributes.instance.playerMaxHealth.ToString();
			playerShieldsStr = HUD.instance.GetShields().ToString();
			playerMaxShieldsStr = Attributes.instance.maxShields.ToString();
			playerPointsStr = HUD.instance.GetPoints().ToString();
			
			xmlDoc.Load(file);
			XmlElement root = xmlDoc.DocumentElement;
			// RemoveAll clears the root's children and attributes, so each save holds just one
			// Player element.
			root.RemoveAll();

			XmlElement parentnode = xmlDoc.CreateElement("Player");
			XmlElement child1 = xmlDoc.CreateElement("currentHealth");
			child1.InnerText = playerHealthStr;
			XmlElement child2 = xmlDoc.CreateElement("maxHealth");
			child2.InnerText = playerMaxHealthStr;
			XmlElement child3 = xmlDoc.CreateElement("currentShields");
			child3.InnerText = playerShieldsStr;
			XmlElement child4 = xmlDoc.CreateElement("maxShields");
			child4.InnerText = playerMaxShieldsStr;
			XmlElement child5 = xmlDoc.CreateElement("points");
			child5.InnerText = playerPointsStr;

			parentnode.AppendChild(child1);
			parentnode.AppendChild(child2);
			parentnode.AppendChild(child3);
			parentnode.AppendChild(child4);
			parentnode.AppendChild(child5);
			root.AppendChild(parentnode);
			xmlDoc.Save(file);
		}
	}
	
	public void LoadFromXml()
	{
		string file = Application.dataPath + "/XML/gamedata.xml";
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		//create temp vars
		int tempShields = 0;
		// Both temps stay 0 when the file or an element is missing, and are applied to the HUD
		// regardless, so loading without a file sets shields and points to 0 but leaves health as
		// it was.
		int tempPoints = 0;
		
		if(File.Exists(file))
		{
			xmlDoc.Load(file);
			XmlNodeList nodelist = xmlDoc.GetElementsByTagName("Player");
			// With several Player elements, later values overwrite earlier ones.
			foreach (XmlNode node in nodelist)
			{
				// Parsing uses the current culture, as ToString did on save; text that does not
				// parse throws, ending the load before the HUD is updated.
				XmlNodeList nodelist2 = node.ChildNodes;
				foreach (XmlNode node2 in nodelist2)
				{ 
					//set player and attribute values
					if (node2.Name == "currentHealth")
						Player.instance.health = float.Parse(node2.InnerText);
					if (node2.Name == "maxHealth")
						Attributes.instance.playerMaxHealth = float.Parse(node2.InnerText);
					if (node2.Name == "currentShields")
						tempShields = int.Parse(node2.InnerText);
					if (node2.Name == "maxShields")
						Attributes.instance.maxShields = int.Parse(node2.InnerText);
					if (node2.Name == "points")
						tempPoints = int.Parse(node2.InnerText);
				}
			}
		}
		//set Hud points and shields values
		HUD.instance.SetShields(tempShields);
		HUD.instance.SetPoints(tempPoints);
	}
}
