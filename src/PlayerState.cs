/*
 * Holds a player's pending input commands and inventory. PlayerCommandProcessor takes commands
 * from the front of commandList. The inventory keeps at most one slot per item type; a slot is
 * created on the first grant and kept even at zero. One slot can be selected for placement. Recipe
 * checks read these slots and recipe charges deduct from them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputCommand {
	public Command command;
	public Vector3 positionData;
	public bool bypassVerification = false;
}

public class InventorySlot {
	public ItemType itemType;
	public int Count;

	public InventorySlot(ItemType it, int c) {
		this.itemType = it;
		this.Count = c;
	}

}

public class PlayerState : MonoBehaviour {

	public List<InputCommand> commandList = new List<InputCommand>();

	List<InventorySlot> inventoryList = new List<InventorySlot>();
	InventorySlot CurrentlySelectedInventorySlot = null;

	public InventorySlot GetCurrentlySelectedInventorySlot() {
		return CurrentlySelectedInventorySlot;
	}

	public IEnumerable<InventorySlot> GetFullInventory() {
		return inventoryList;
	}

	public void SelectItemType(ItemType it) {

		// For Resource types this only logs; the slot is still selected if present.
		if(ItemDatabase.GetItemDataForItemType(it).Resource) {
			Debug.Log("Tried to select a item type that is a Resource, this is not allowed");
		}

		// If no slot holds this type, the previous selection stays.
		foreach(InventorySlot inv in inventoryList) {
			if(inv.itemType == it) {
				CurrentlySelectedInventorySlot = inv;
				break;
			}
		}

	}

	public int GetAmountOfItem(ItemType it) {

		for(int i = 0; i < inventoryList.Count; i++) {
			if(inventoryList[i].itemType == it) {
				return inventoryList[i].Count;
			}
		}

		return 0;
	}

	public void DeductItemIfExists(ItemType it, int amount) {
		for(int i = 0; i < inventoryList.Count; i++) {
			if(inventoryList[i].itemType == it) {
				// No floor at zero; a type with no slot is ignored.
				inventoryList[i].Count -= amount;
				break;
			}
		}
	}

	public void GrantItem(GameObject grantor, ItemType it, int amount) {
		ItemData metadata = ItemDatabase.GetItemDataForItemType(it);

		if(grantor != null) {
			string message = "+" + amount + " " + metadata.Name;

			FloatingText ft = grantor.FloatText(message);
			ft.FadeTime = 1f;
			ft.transform.position += new Vector3(0, 1, 0);
			ft.Drift = Vector3.zero;

			// Bamboo text is green; seed text is yellow and moved one unit right and half a unit
			// up.
			if(it == ItemType.BAMBOO) {
				ft.TextColor = Color.green;
			}
			else if(it == ItemType.BAMBOO_SEED) {
				ft.transform.position += new Vector3(1, 0.5f, 0);
				ft.TextColor = Color.yellow;
			}

		}

		foreach(InventorySlot inv in inventoryList) {
			if(inv.itemType == it) {
				inv.Count += amount;
				return;
			}
		}

		inventoryList.Add(new InventorySlot(it, amount));
	}

	public bool HasReagentsForRecipe(Recipe recipe) {
		// An empty reagent list passes.
		foreach(Reagent re in recipe.Reagents) {
			if(GetAmountOfItem(re.itemType) < re.Quantity)
				return false;
		}
		return true;
	}

	public void ChargeReagentsForRecipe(Recipe recipe) {
		foreach(Reagent re in recipe.Reagents) {
			DeductItemIfExists(re.itemType, re.Quantity);
		}
	}

}
