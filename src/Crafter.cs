/*
 * Holds a queue of recipes and the state and timer of the recipe being made. QueueRecipe charges
 * the player's reagents when a recipe is queued, not when it finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Crafter : MonoBehaviour {
    public enum CraftState {
        Idle,
        Starting,
        Crafting,
        Finished
    }
    public CraftState state;
    /// <summary>
    /// Created in Start, so it is null before then.
    /// </summary>
    public Queue<Recipe> ActiveRecipes;
    public float TimeRemaining = 0.0f;

    public Recipe ActiveRecipe {
        // Peek throws when the queue is empty, so only read this while a recipe is active.
        get { return ActiveRecipes.Peek(); }
    }

    void Start() {
        ActiveRecipes = new Queue<Recipe>();
    }

    public void QueueRecipe(Recipe r) {
        PlayerState p = FindObjectOfType<PlayerState>();
        // With too few reagents the request is dropped silently.
        if (p.HasReagentsForRecipe(r))
        {
            p.ChargeReagentsForRecipe(r);
            ActiveRecipes.Enqueue(r);
        }

    }

}
