/*
 * Every frame, counts down each vacuum's timer and, when it runs out, harvests the four cells in a
 * line in front of the vacuum. Unlike clicking, it skips the harvest delay and grants items
 * through the PlayerState on this object.
 */
using UnityEngine;

public class BlowgunVacuumProcessor : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        foreach (BlowgunVacuum vac in GameObject.FindObjectsOfType<BlowgunVacuum>())
        {
            vac.timeToNextHarvest -= Time.deltaTime;
            // With the default timer the first sweep comes after one second, and later sweeps
            // every 0.2 s.
            if (vac.timeToNextHarvest < 0.0f)
            {
                vac.timeToNextHarvest = 0.2f;
                LogicalPosition lp = vac.GetComponent<WorldBlock>().logicalPosition;
                Direction d = vac.GetComponent<Rotatable>().currentFacing;
                // The sweep starts at the cell next to the vacuum, not its own cell, and steps out
                // one cell at a time in its facing direction.
                lp = LogicalPosition.NextLogicalPosition(lp, d);
                HarvestLocation(lp);
                lp = LogicalPosition.NextLogicalPosition(lp, d);
                HarvestLocation(lp);
                lp = LogicalPosition.NextLogicalPosition(lp, d);
                HarvestLocation(lp);
                lp = LogicalPosition.NextLogicalPosition(lp, d);
                HarvestLocation(lp);
            }
        }
	}

    // Look for bamboo at the transmitted position. If bamboo is fully grown, harvest it.
    private void HarvestLocation(LogicalPosition lp)
    {
        WorldBlock wb = WorldState.GetInstance().SurfaceAt(lp);
        // Cells with no surface block, or a surface without Bamboo, are skipped.
        if (wb != null)
        {
            Bamboo b = wb.GetComponent<Bamboo>();
            if (b != null)
            {
                if (b.Growth >= 1.0f)
                {
                    // Harvest it. Reset growth, inform the player
                    b.Growth = 0.0f;
                    this.GetComponent<PlayerState>().GrantItem(b.gameObject, ItemType.BAMBOO, 1);
                    // A flat 4% seed chance per harvested stalk, with no harvest counter.
                    if (UnityEngine.Random.value < 0.04f)
                        this.GetComponent<PlayerState>().GrantItem(b.gameObject, ItemType.BAMBOO_SEED, 1);
                }
            }
        }
    }
}
