/*
 * Loads crafting recipes from the CraftingRecipes XML resource into a static map keyed by the item
 * each recipe produces. Each recipe element gives its result in an ItemType attribute and has
 * Context, QuestUnlockState, CraftingTime and Reagents children. Each Reagent element gives
 * ItemType and Quantity attributes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class Reagent {
	public ItemType itemType;
	public int Quantity;

	public Reagent(XmlNode node) {
		// Enum.Parse here is case-sensitive and throws on a name that is not in ItemType.
		itemType = (ItemType)System.Enum.Parse(typeof(ItemType), node.Attributes["ItemType"].Value);
		Quantity = int.Parse(node.Attributes["Quantity"].Value);
	}

}

public class Recipe {
	public ItemType Result;
	public string Context;
	public List<Reagent> Reagents = new List<Reagent>();
	public int QuestUnlockState;
	public float CraftingTime;

	public Recipe(XmlNode node) {
		Result = (ItemType)System.Enum.Parse(typeof(ItemType), node.Attributes["ItemType"].Value);
		Context = node["Context"].InnerText;
		QuestUnlockState = int.Parse(node["QuestUnlockState"].InnerText);
		// Invariant culture parses "1.5" the same way on locales that use a decimal comma.
		CraftingTime = float.Parse(node["CraftingTime"].InnerText, System.Globalization.CultureInfo.InvariantCulture);

		XmlNode reagentsNode = node["Reagents"];
		XmlNodeList xnl = reagentsNode.SelectNodes("Reagent");
		foreach(XmlNode n in xnl) {
			Reagent r = new Reagent(n);

			Reagents.Add(r);
		}

	}
}

public class RecipeDatabase : MonoBehaviour {

	static Dictionary<ItemType, Recipe> dictionary;

	void Awake() {
		dictionary = new Dictionary<ItemType, Recipe>();

		TextAsset textAsset = Resources.Load<TextAsset>("Xml/CraftingRecipes");
		if(textAsset == null) {
			Debug.Log("Failed to load CraftingRecipes Data XML file!");
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);

		XmlNode recipes = doc["Recipes"];
		foreach(XmlNode node in recipes) {

			Recipe r = new Recipe(node);

			// Keyed by result, so there is at most one recipe per item; a duplicate result throws.
			dictionary.Add(r.Result, r);
		}

	}

	public static Recipe GetRecipeForItemType(ItemType it) {
		return dictionary[it];
	}

	/// <summary>
	/// Uses an exact, case-sensitive match and returns a new, possibly empty list on each call.
	/// </summary>
	public static IEnumerable<Recipe> GetAllRecipesForContext(string context) {
		List<Recipe> recipes = new List<Recipe>();
		foreach(Recipe r in dictionary.Values) {
			if(r.Context == context) {
				recipes.Add(r);
			}
		}

		return recipes;
	}
}
