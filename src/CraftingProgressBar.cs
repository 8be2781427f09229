/*
 * Shows the progress of a Crafter's current recipe on a Slider. Its children start hidden and
 * appear when the crafter enters Starting. It then fills while Crafting and hides again at
 * Finished.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class CraftingProgressBar : MonoBehaviour {
    public Crafter Crafter = null;

    private GameObject Background = null;
    private GameObject FillArea = null;
    private GameObject RecipeName = null;

	// Use this for initialization
	void Start () {
        // These child names must match the slider hierarchy exactly.
        this.Background = transform.FindChild("Background").gameObject;
        this.FillArea = transform.FindChild("Fill Area").gameObject;
        this.RecipeName = transform.FindChild("RecipeName").gameObject;

        this.Background.SetActive(false);
        this.FillArea.SetActive(false);
        this.RecipeName.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (Crafter != null) {
            // Setup happens only while the crafter is in its one-update Starting state.
            if (Crafter.state == Crafter.CraftState.Starting) {
                Background.SetActive(true);
                FillArea.SetActive(true);
                RecipeName.SetActive(true);
                RecipeName.GetComponent<Text>().text = ItemDatabase.GetItemDataForItemType(Crafter.ActiveRecipe.Result).Name;
                GetComponent<Slider>().maxValue = Crafter.ActiveRecipe.CraftingTime;
                GetComponent<Slider>().value = 0.0f;
            }
            else if (Crafter.state == Crafter.CraftState.Crafting) {
                // The slider shows elapsed time: a 5 s recipe with 2 s left shows 3 of 5.
                GetComponent<Slider>().value = Crafter.ActiveRecipe.CraftingTime - Crafter.TimeRemaining;
            }
            else if (Crafter.state == Crafter.CraftState.Finished) {
                Background.SetActive(false);
                FillArea.SetActive(false);
                RecipeName.SetActive(false);
            }
        }
	}
}
