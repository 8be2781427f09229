/*
 * Each frame, moves every Crafter through Idle, Starting, Crafting and Finished, and grants each
 * finished recipe's result to the PlayerState on this object. It also builds crafting buttons
 * inside the crafting panel.
 */
using UnityEngine;

public class CraftingProcessor : MonoBehaviour {
    public GameObject CraftingPanel = null;
    public GameObject CraftingButtonPrefab = null;

    // Update is called once per frame
    void Update () {
        PlayerState player = this.GetComponent<PlayerState>();
        foreach(Crafter c in GameObject.FindObjectsOfType<Crafter>()) {
            switch (c.state) {
                case Crafter.CraftState.Idle:
                    if (c.ActiveRecipes.Count>0) {
                        c.state = Crafter.CraftState.Starting;
                        // The timer is loaded from the recipe at the head of the queue, which
                        // stays queued until it is finished.
                        c.TimeRemaining = c.ActiveRecipes.Peek().CraftingTime;
                    }
                    break;

                // Starting lasts a single update, which gives the progress bar a step in which to
                // reset itself.
                case Crafter.CraftState.Starting:
                    c.state = Crafter.CraftState.Crafting;
                    break;

                case Crafter.CraftState.Crafting:
                    c.TimeRemaining -= Time.deltaTime;
                    // Done once the time left falls below Mathf.Epsilon, which covers zero and any
                    // overshoot below it.
                    if (c.TimeRemaining < Mathf.Epsilon) {
                        c.state = Crafter.CraftState.Finished;
                    }
                    break;

                case Crafter.CraftState.Finished:
                    Recipe r = c.ActiveRecipes.Dequeue();
                    // Null is passed as the source object, since the item does not come from a
                    // world object.
                    player.GrantItem(null, r.Result, 1);
                    c.state = Crafter.CraftState.Idle;
                    break;
            }
        }
    }

    public void AddCraftingRecipeToOpenList(Recipe r)
    {
        GameObject button = GameObject.Instantiate<GameObject>(CraftingButtonPrefab, CraftingPanel.transform);
        button.GetComponent<CraftingButton>().AssignRecipe(r);
        // New buttons queue onto the Crafter on the panel itself.
        button.GetComponent<CraftingButton>().AssignedCrafter = CraftingPanel.GetComponent<Crafter>();
    }
}
