/*
 * Keeps the main camera centred on the grid of blocks and widens its orthographic view as the grid
 * grows. Each frame it finds the cell bounds of all blocks, moves at a capped speed toward the
 * centre plus the start offset, and zooms out slowly when the bounds outgrow the view.
 */
using UnityEngine;

public class CameraUpdater : MonoBehaviour {

    private Vector3 cameraAnchor;
    private Vector3 currentTarget;
    private const float maxVelocityPerSecond = 0.3f;

	// Use this for initialization
	void Start () {
        // The starting camera position is kept as a fixed offset added to the world centre.
        cameraAnchor = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // Get the bounding box of the blocks
        WorldBlock[] allBlocks = GameObject.FindObjectsOfType<WorldBlock>();
        if (allBlocks.Length > 0)
        {
            // These starting values only work while every block's cells lie within -1000..1000.
            int minX = 1000, maxX = -1000, minZ = 1000, maxZ = -1000;
            foreach(WorldBlock b in allBlocks)
            {
                LogicalPosition lp = b.logicalPosition;
                if (lp.x < minX) minX = lp.x;
                if (lp.x > maxX) maxX = lp.x;
                if (lp.z < minZ) minZ = lp.z;
                if (lp.z > maxZ) maxZ = lp.z;
            }

            Vector3 boundsMin = WorldState.GetInstance().WorldPositionFromLogicalPosition(new LogicalPosition(minX, minZ));
            Vector3 boundsMax = WorldState.GetInstance().WorldPositionFromLogicalPosition(new LogicalPosition(maxX, maxZ));
            Vector3 center = (boundsMin + boundsMax) / 2.0f;

            currentTarget = cameraAnchor + center;
            float speed = maxVelocityPerSecond * Time.deltaTime;
            Vector3 offset = currentTarget - Camera.main.transform.position;
            // Squared lengths avoid a square root. Within one step of the target, the camera snaps
            // to it so it does not overshoot.
            if (offset.sqrMagnitude > speed*speed) {
                Camera.main.transform.position += offset.normalized * speed;
            }
            else {
                Camera.main.transform.position = currentTarget;
            }

            // Zoom too
            Vector3 diff = boundsMax - boundsMin;
            // Zoom only grows, by one unit per second. For example, a bounds diagonal of 10 gives
            // 4, so a size of 3 keeps growing until it passes 4.
            float minRadius = diff.magnitude / 2.0f - 1.0f;
            if (minRadius > Camera.main.orthographicSize)
            {
                Camera.main.orthographicSize += Time.deltaTime;
            }
        }
    }
}
