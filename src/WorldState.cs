/*
 * Maps world coordinates onto a fixed 100 by 100 grid and keeps two layers per cell: ground blocks
 * and the surface blocks placed on them. LogicalPosition converts a world position by rounding it
 * and subtracting the negative offsets. WorldState stores each layer in a flat array indexed z *
 * xSize + x. One lazily created WorldState is shared through GetInstance. Surface placement checks
 * the ground layer, instantiates the prefab from WorldBlockDatabase and registers it.
 */
using UnityEngine;
using System;

public struct LogicalPosition
{
    public LogicalPosition(int _x, int _z)
    {
        this.x = _x;
        this.z = _z;
    }

    /// <summary>
    /// For example, world x -50 gives logical 0, and world x 49.6 rounds to 50, giving 100;
    /// out-of-range values are only logged, not clamped.
    /// </summary>
    public LogicalPosition(Vector3 pos): this()
    { 
        this.x = Mathf.RoundToInt(pos.x) - WorldState.xOffset;
        this.z = Mathf.RoundToInt(pos.z) - WorldState.zOffset;
        if (this.x < 0 || this.x >= WorldState.xSize)
        {
            Debug.Log("x co-ordinate " + pos.x + " is outside the expected range");
        }
        if (this.z < 0 || this.z >= WorldState.zSize)
        {
            Debug.Log("z co-ordinate " + pos.z + " is outside the expected range");
        }
    }

    public int x;
    public int z;

    public override string ToString () {
        return "{ lp.x=" + this.x +", lp.z=" + this.z + "}";
    }

    /// <summary>
    /// Works on a copy of the struct: North and South step along x, West and East along z, and any
    /// other Direction returns the position unchanged.
    /// </summary>
    public static LogicalPosition NextLogicalPosition(LogicalPosition lp, Direction d)
    {
        LogicalPosition newlp = lp;
        switch (d)
        {
            case Direction.North:
                newlp.x = newlp.x + 1;
                break;
            case Direction.West:
                newlp.z = newlp.z + 1;
                break;
            case Direction.South:
                newlp.x = newlp.x - 1;
                break;
            case Direction.East:
                newlp.z = newlp.z - 1;
                break;
        }
        return newlp;
    }
}

public class WorldState {
    public static int xSize = 100;
    public static int xOffset = -50;
    public static int zSize = 100;
    public static int zOffset = -50;

    WorldBlock[] blocks = null;
    WorldBlock[] surface = null;

    static WorldState _instance = null;
    WorldState()
    {
        blocks = new WorldBlock[xSize * zSize];
        surface = new WorldBlock[xSize * zSize];
    }

    public static WorldState GetInstance()
    {
        // Created on first request; both arrays are allocated once at xSize * zSize, so changing
        // the static sizes later does not resize them.
        if (_instance == null) {
            _instance = new WorldState();
        }
        return _instance;
    }

    public Vector3 WorldPositionFromLogicalPosition (LogicalPosition lp) {
        var v = new Vector3();
        v.x = lp.x + WorldState.xOffset;
        v.y = 0;
        v.z = lp.z + WorldState.zOffset;
        return v;
    }

    public LogicalPosition LogicalPositionFromWorldPosition(Vector3 pos) {
        return new LogicalPosition(pos);
    }
    
    public void RegisterBlock(LogicalPosition pos, WorldBlock block)
    {
        // Writes the cell and stores the position back on the block so the block knows its own
        // cell.
        blocks[(pos.z*xSize)+pos.x] = block;
        block.logicalPosition = pos;
    }

    public void RegisterBlock(Vector3 position, WorldBlock block)
    {
        LogicalPosition pos = new LogicalPosition(position);
        RegisterBlock(pos, block);
    }

    public bool PlaceSurfaceBlock(LogicalPosition lp, ItemData metadata)
    {
        WorldBlock targetBlock = this.BlockAt(lp);
        if (targetBlock != null) { 
            // PlaceOnOnly NONE allows any ground block, otherwise the ground type must match; an
            // empty ground cell always fails.
            if (metadata.PlaceOnOnly == WorldBlockType.NONE || targetBlock.blockType == metadata.PlaceOnOnly)
            {
                this.PlaceSurfaceBlock(lp, metadata.PlaceAs);
                return true;
            }
        }
        return false;
    }
    
    public bool PlaceSurfaceBlock(LogicalPosition lp, WorldBlockType wbt)
    {
        // Instantiates at y 0 and always returns true; the prefab's WorldBlock component is what
        // gets registered on the surface layer.
        GameObject prefab = WorldBlockDatabase.GetWorldBlockDataForBlock(wbt).Prefab;
        var newBlock = GameObject.Instantiate(prefab, WorldPositionFromLogicalPosition(lp), Quaternion.identity);
        this.RegisterSurface(lp, newBlock.GetComponent<WorldBlock>());
        return true;
    }

    public WorldBlock BlockAt(int x, int z)
    {
        return BlockAt(new LogicalPosition(x, z));
    }
    
    /// <summary>
    /// Works on a logical position
    /// </summary>
    public WorldBlock BlockAt(LogicalPosition pos)
    {
        return blocks[pos.z * xSize + pos.x];
    }

    public WorldBlock BlockAtWorldPosition(Vector3 position)
    {
        return this.BlockAt(new LogicalPosition(position));
    }

    public void RegisterSurface(LogicalPosition pos, WorldBlock block)
    {
        surface[pos.z * xSize + pos.x] = block;
        block.logicalPosition = pos;
    }

    public WorldBlock SurfaceAt(LogicalPosition pos)
    {
        return surface[pos.z * xSize + pos.x];
    }

    public WorldBlock SurfaceAt(int x, int z)
    {
        return surface[z*xSize + x];
    }

    public void DestroySurfaceAt(LogicalPosition pos)
    {
        // The cell must hold a block; the array slot is cleared at once, while Unity removes the
        // object at the end of the frame.
        int index = pos.z * xSize + pos.x;
        WorldBlock block = surface[index];
        UnityEngine.Object.Destroy(block.gameObject);
        surface[index] = null;
    }

    public void DestroyBlockAt(LogicalPosition pos)
    {
        int index = pos.z * xSize + pos.x;
        WorldBlock block = blocks[index];
        UnityEngine.Object.Destroy(block.gameObject);
        blocks[index] = null;
    }
}
