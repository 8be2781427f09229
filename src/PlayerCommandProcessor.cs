/*
 * Carries out queued player input on the world grid, taking at most one command per player per
 * frame from the front of its queue. The command's position is rounded to a grid cell. Placing on
 * a cell that has a surface interacts with that surface. Otherwise the selected item is placed as
 * a surface on a ground block or as a new ground block. Shoveling removes the surface first, then
 * the ground block, and grants the item each one breaks into.
 */
using UnityEngine;
using System.Collections;

public class PlayerCommandProcessor : MonoBehaviour {

	public AudioSource blockPlace = null;

	void Update() {
		IEnumerable players = FindObjectsOfType<PlayerState>();
		foreach(PlayerState ps in players) {
			// Commands run first in, first out, one per frame, so a backlog of three takes three
			// frames.
			if(ps.commandList.Count > 0) {
				InputCommand ic = ps.commandList[0];
				ps.commandList.RemoveAt(0);


				Vector3 fixedPos = ic.positionData;
				// Snaps to the nearest cell: for example x 2.6 and z -0.4 become 3 and 0, and
				// height is ignored.
				fixedPos.x = Mathf.Round(fixedPos.x);
				fixedPos.y = 0;
				fixedPos.z = Mathf.Round(fixedPos.z);
				LogicalPosition blockPos = WorldState.GetInstance().LogicalPositionFromWorldPosition(fixedPos);

				//Is there an object already at this position?
				WorldBlock existingSurface = WorldState.GetInstance().SurfaceAt(blockPos);
				WorldBlock existingBlock = WorldState.GetInstance().BlockAt(blockPos);

				if(ic.command == Command.PLACEBLOCK) {
					if(existingSurface != null) {
						switch(existingSurface.blockType) {
						case WorldBlockType.BAMBOO:
							existingSurface.GetComponent<Bamboo>().Activate = true;
							break;
						case WorldBlockType.PANDAPOO:
							ps.GrantItem(existingSurface.gameObject, WorldBlockDatabase.GetWorldBlockDataForBlock(existingSurface.blockType).breaksInto, 1);
							WorldState.GetInstance().DestroySurfaceAt(blockPos);
							break;
						default:
							if(existingSurface.GetComponent<Rotatable>() != null)
								existingSurface.GetComponent<Rotatable>().RotateRequested = true;
							break;
						}
					}
					else {

						// Placement is blocked while the tutorial index is 0; interacting with
						// existing surfaces above still works.
						if(GetComponent<TutorialManager>().CurrentTutorialIndex != 0) {
							// Slots stay in the inventory at count 0, so the count check is needed
							// as well as the null check.
							if(ps.GetCurrentlySelectedInventorySlot() != null && ps.GetCurrentlySelectedInventorySlot().Count > 0) {

								ItemData metadata = ItemDatabase.GetItemDataForItemType(ps.GetCurrentlySelectedInventorySlot().itemType);
								if(existingBlock != null) {

									//Can only put surfaces on things
									if(existingSurface == null && metadata.PlaceAsSurface && metadata.PlaceAs != WorldBlockType.NONE) {
										PlaceSurfaceBlock(ps, blockPos, metadata);
									}
								}
								else {
									if(metadata.PlaceAsGround && metadata.PlaceAs != WorldBlockType.NONE) {
										PlaceWorldBlock(ps, blockPos, metadata.PlaceAs, ic.bypassVerification);
									}
								}
							}
							
						}
					}
				}
				else if(ic.command == Command.SHOVELBLOCK) {
					// Each command removes only the top layer, so a cell with both a surface and a
					// ground block needs two shovel commands.
					if(existingSurface != null) {
						ps.GrantItem(existingSurface.gameObject, WorldBlockDatabase.GetWorldBlockDataForBlock(existingSurface.blockType).breaksInto, 1);
						WorldState.GetInstance().DestroySurfaceAt(blockPos);
					}
					else {
						if(existingBlock != null) {
							ps.GrantItem(existingBlock.gameObject, WorldBlockDatabase.GetWorldBlockDataForBlock(existingBlock.blockType).breaksInto, 1);
							WorldState.GetInstance().DestroyBlockAt(blockPos);
						}
					}
				}
				

			}
		}

	}

	void PlaceSurfaceBlock(PlayerState ps, LogicalPosition lp, ItemData metadata) {
		// The item is charged only when WorldState reports that the surface was placed.
		if(WorldState.GetInstance().PlaceSurfaceBlock(lp, metadata)) {
			ps.GetCurrentlySelectedInventorySlot().Count -= 1;
			blockPlace.Play();
		}
	}

	void PlaceWorldBlock(PlayerState ps, LogicalPosition lp, WorldBlockType blockType, bool skipNeighborCheck = false) {
		WorldBlock existingBlock = WorldState.GetInstance().BlockAt(lp);
		if(existingBlock == null) {

			// Without bypass, a new ground block must touch an existing one on a side: placing at
			// (3,4) needs one at (2,4), (4,4), (3,3) or (3,5), and diagonals do not count.
			if(skipNeighborCheck ||
				WorldState.GetInstance().BlockAt(lp.x-1, lp.z) != null ||
				WorldState.GetInstance().BlockAt(lp.x+1, lp.z) != null ||
				WorldState.GetInstance().BlockAt(lp.x, lp.z-1) != null ||
				WorldState.GetInstance().BlockAt(lp.x, lp.z+1) != null
				) {

				GameObject prefab = WorldBlockDatabase.GetWorldBlockDataForBlock(blockType).Prefab;
				GameObject newBlock = Instantiate(prefab, WorldState.GetInstance().WorldPositionFromLogicalPosition(lp), Quaternion.identity);

				WorldState.GetInstance().RegisterBlock(lp, newBlock.GetComponent<WorldBlock>()); 

				ps.GetCurrentlySelectedInventorySlot().Count -= 1;
				blockPlace.Play();
			}
		}
	}

}
