/*
 * Marks a scene object with its block type and grid cell.
 */
using UnityEngine;

public class WorldBlock : MonoBehaviour {
    public WorldBlockType blockType;
    public LogicalPosition logicalPosition;
}
