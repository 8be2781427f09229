/*
 * Loads item definitions from the Items XML resource into a static map keyed by item type during
 * Awake, and answers item lookups for other components.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ItemDatabase : MonoBehaviour {

	static Dictionary<ItemType, ItemData> dictionary;

	void Awake() {
		dictionary = new Dictionary<ItemType, ItemData>();

		TextAsset textAsset = Resources.Load<TextAsset>("Xml/Items");
		if(textAsset == null) {
			Debug.Log("Failed to load Items Data XML file!");
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);

		XmlNode world = doc["Items"];
		foreach(XmlNode node in world) {

			ItemData i = new ItemData(node);

			dictionary.Add(i.itemType, i);
		}

	}

	public static ItemData GetItemDataForItemType(ItemType it) {
		// Throws for a type with no XML entry; before Awake has run the map is still null.
		return dictionary[it];
	}

}
