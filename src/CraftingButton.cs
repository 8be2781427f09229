/*
 * UI button that shows one recipe's result and, while the pointer is over it, a tooltip with its
 * cost. Craft passes the recipe to its assigned Crafter. AssignRecipe must run before hover or
 * Craft, because both read the stored recipe.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CraftingButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    private Recipe myRecipe = null;
    public Crafter AssignedCrafter = null;

    public Recipe GetAssignedRecipe()
    {
        return myRecipe;
    }

    public void AssignRecipe(Recipe r)
    {
        myRecipe = r;
        ItemData resultData = ItemDatabase.GetItemDataForItemType(r.Result);
        // The sprite name is "Inventory" plus the item's InternalName, loaded from Resources; a
        // missing sprite leaves the image empty.
        string imagePath = "Inventory" + resultData.InternalName;
        transform.FindChild("ResultName").GetComponent<Text>().text = resultData.Name;
        transform.FindChild("ResultImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(imagePath);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        ItemData itemData = ItemDatabase.GetItemDataForItemType(myRecipe.Result);
        // Tooltip text is the result name, one line per reagent as quantity and name, then the
        // description.
        string s = itemData.Name + "\nCost:\n";

        foreach (Reagent r in myRecipe.Reagents)
        {
            ItemData rData = ItemDatabase.GetItemDataForItemType(r.itemType);
            s += r.Quantity + " " + rData.Name + "\n";
        }

        s += "\n" + itemData.Description;        

        TooltipHelper.DisplayTooltip(s);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TooltipHelper.HideTooltip();
    }

    public void Craft()
    {
        if (AssignedCrafter != null) {
            AssignedCrafter.QueueRecipe(myRecipe);
        }
        // The "NewText" child is hidden on every press, even when no crafter is assigned or the
        // recipe was not queued.
        transform.Find("NewText").gameObject.SetActive(false);
    }
}
