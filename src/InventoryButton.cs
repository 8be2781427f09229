/*
 * Inventory slot button. A click selects its item type on the player, and hovering shows the
 * item's name and description as a tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    public ItemType itemType;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InventoryButtonClicked()
    {
        // The player is looked up on every click rather than stored.
        PlayerState player = GameObject.FindObjectOfType<PlayerState>();
        player.SelectItemType(itemType);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ItemData itemData = ItemDatabase.GetItemDataForItemType(itemType);
        string s = itemData.Name + "\n\n" + itemData.Description;
        TooltipHelper.DisplayTooltip(s);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TooltipHelper.HideTooltip();
    }



}
