/*
 * Mirrors the player's inventory and crafting availability into the UI every frame. Each slot is
 * looked up in ItemDatabase: resource items get a label under resourcesParent, and other items get
 * a button under inventoryParent. Widgets are created the first time an item type appears and
 * cached by type, and after that only their amount text is rewritten. The selection frame is then
 * moved onto the selected slot's button, and each CraftingButton is enabled or dimmed according to
 * the player's reagents.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIInventoryProcessor : MonoBehaviour {
    public GameObject inventoryParent = null;
    public GameObject inventoryButtonPrefab = null;

    public GameObject inventorySelectionFrame = null;

    public GameObject resourcesParent = null;
    public GameObject resourcesPrefab = null;

    /// <summary>
    /// One widget per item type; these dictionaries stop duplicates from being made when the same
    /// type is seen on later frames.
    /// </summary>
    Dictionary<ItemType, GameObject> ResourceLabels = new Dictionary<ItemType, GameObject>();
    Dictionary<ItemType, GameObject> InventoryButtons = new Dictionary<ItemType, GameObject>();
    
	// Update is called once per frame
	void Update () {
        var ps = UnityEngine.Object.FindObjectOfType<PlayerState>();

        var inventory = ps.GetFullInventory();
        foreach (var slot in inventory)
        {
            var item = ItemDatabase.GetItemDataForItemType(slot.itemType);
            if (item.Resource)
            {
                if (!ResourceLabels.ContainsKey(slot.itemType))
                {
                    var res = UnityEngine.Object.Instantiate(resourcesPrefab, resourcesParent.transform);
                    // Icons come from Resources at "Inventory" plus the item's InternalName.
                    var path = "Inventory" + item.InternalName;
                    res.transform.FindChild("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
                    res.transform.FindChild("Name").GetComponent<Text>().text = item.Name;
                    ResourceLabels.Add(slot.itemType, res);
                }
                var obj = ResourceLabels[slot.itemType];
                obj.transform.FindChild("Amount").GetComponent<Text>().text = slot.Count.ToString();
            }
            else
            {
                if (!InventoryButtons.ContainsKey(slot.itemType))
                {
                    var button = UnityEngine.Object.Instantiate(inventoryButtonPrefab, inventoryParent.transform);
                    // For now, just read the sprite
                    var path = "Inventory" + ItemDatabase.GetItemDataForItemType(slot.itemType).InternalName;
                    button.transform.FindChild("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
                    button.GetComponent<InventoryButton>().itemType = slot.itemType;
                    InventoryButtons.Add(slot.itemType, button);
                }

                var inventoryButton = InventoryButtons[slot.itemType];
                inventoryButton.transform.FindChild("Amount").GetComponent<Text>().text = slot.Count.ToString();
            }
        }

        // Move selection frame
        if (ps.GetCurrentlySelectedInventorySlot() != null)
        {
            // Looks up the button for the selected type, so the selected item must be a
            // non-resource item that already has a button.
            var selectedButton = InventoryButtons[ps.GetCurrentlySelectedInventorySlot().itemType];
            inventorySelectionFrame.transform.position = selectedButton.transform.position;
            inventorySelectionFrame.SetActive(true);
        }
        else
        {
            inventorySelectionFrame.SetActive(false);
        }

        foreach (var craftingButton in UnityEngine.Object.FindObjectsOfType<CraftingButton>())
        {
            // Button states are reapplied from reagent availability every frame: usable buttons
            // are white, and the others are disabled and tinted a dim, semi-transparent red.
            if (ps.HasReagentsForRecipe(craftingButton.GetAssignedRecipe()))
            {
                craftingButton.GetComponent<Button>().interactable = true;
                craftingButton.transform.Find("ResultImage").GetComponent<Image>().color = Color.white;
            }
            else
            {
                craftingButton.GetComponent<Button>().interactable = false;
                craftingButton.transform.Find("ResultImage").GetComponent<Image>().color = new Color(0.5f, 0.3f, 0.3f, 0.6f);
            }
        }
    }
}
