/*
 * Runs each koala as a two-step crafter, checked once per second per koala. A Watching koala
 * switches to Crafting when the cell in front has a ground block but no surface and the player
 * holds the bamboo bundle reagents. Three seconds later it checks again: on success it charges the
 * reagents and places a bamboo bundle surface in front, and otherwise it shows a frown. Reagents
 * come from the PlayerState on this processor's own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KoalaProcessor : MonoBehaviour {

	Recipe bambooBundleRecipe = null;

	void Update() {

		// Looked up on the first Update, after RecipeDatabase has filled its map in Awake.
		if(bambooBundleRecipe == null) {
			bambooBundleRecipe = RecipeDatabase.GetRecipeForItemType(ItemType.BAMBOO_BUNDLE);
		}

		IEnumerable<Koala> koalas = FindObjectsOfType<Koala>();
		foreach(Koala k in koalas) {
			k.TimeToNextCheck -= Time.deltaTime;
			if(k.TimeToNextCheck < 0) {
				k.TimeToNextCheck = 1f;
				LogicalPosition inFront = LogicalPosition.NextLogicalPosition(k.GetComponent<WorldBlock>().logicalPosition, k.GetComponent<Rotatable>().currentFacing);
				PlayerState ps = GetComponent<PlayerState>();

				if(k.currentState == Koala.KoalaState.Watching) {
					if(WorldState.GetInstance().BlockAt(inFront) != null && WorldState.GetInstance().SurfaceAt(inFront) == null && ps.HasReagentsForRecipe(bambooBundleRecipe)) {
						FloatingText ft = k.gameObject.FloatText("!!");
						ft.transform.position += new Vector3(0, 1.5f, 0);
						ft.Drift = Vector3.zero;
						k.currentState = Koala.KoalaState.Crafting;
						// Replaces the 1 second reset above, so the craft resolves 3 seconds
						// later; after the Crafting branch the koala waits 1 second.
						k.TimeToNextCheck = 3f;
					}
				}
				else if(k.currentState == Koala.KoalaState.Crafting){
					if(WorldState.GetInstance().BlockAt(inFront) != null && WorldState.GetInstance().SurfaceAt(inFront) == null && ps.HasReagentsForRecipe(bambooBundleRecipe)) {
						ps.ChargeReagentsForRecipe(bambooBundleRecipe);

						// The cost text shows only the first reagent.
						FloatingText ft = k.gameObject.FloatText("-" + bambooBundleRecipe.Reagents[0].Quantity + " " +
							ItemDatabase.GetItemDataForItemType(bambooBundleRecipe.Reagents[0].itemType).Name);
						ft.TextSize = 16;
						ft.transform.position += new Vector3(1.5f, 1.5f, 0);
						ft.Drift = Vector3.zero;

						FloatingText ft2 = k.gameObject.FloatText(":)");
						ft2.TextColor = Color.green;
						ft2.transform.position += new Vector3(0, 1.5f, 0);
						ft2.Drift = Vector3.zero;

						WorldState.GetInstance().PlaceSurfaceBlock(inFront, ItemDatabase.GetItemDataForItemType(bambooBundleRecipe.Result));
					}
					else {
						FloatingText ft = k.gameObject.FloatText(":(");
						ft.transform.position += new Vector3(0, 1.5f, 0);
						ft.Drift = Vector3.zero;
					}
					k.currentState = Koala.KoalaState.Watching;
				}
			}
		}
	}
}
